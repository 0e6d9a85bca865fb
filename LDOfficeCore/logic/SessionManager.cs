using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using LDOfficeCore.bean;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;

namespace LDOfficeCore.logic
{
    /// <summary>A call the server refused: its HTTP status, its error code and message.</summary>
    public class ServerException : Exception
    {
        public const string DUPLICATE_CUSTOM_ID = "duplicate_customid";
        public const string LOCKED = "locked";

        public ServerException(int status, string code, string message) : base(message)
        {
            Status = status;
            Code = code;
        }

        public int Status { get; private set; }

        public string Code { get; private set; }
    }

    /// <summary>Logs each account in once and keeps its session for the later calls.</summary>
    public static class SessionManager
    {
        private static Logger log = LogManager.GetCurrentClassLogger();

        private static readonly Dictionary<string, KeyValuePair<string, string>> sessions = new Dictionary<string, KeyValuePair<string, string>>();

        /// <summary>The account's session, logging it in when it has none.</summary>
        public static string GetSession(Account account)
        {
            string key = account.Url + "\n" + account.User + "\n" + account.Password;
            lock (sessions)
            {
                KeyValuePair<string, string> session;
                if (!sessions.TryGetValue(key, out session))
                {
                    byte[] login = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { user = account.User, password = account.Password }));
                    string sid = (string)JObject.Parse(Encoding.UTF8.GetString(Send(account.Url, "POST", "auth/login", login)))["sid"];
                    session = new KeyValuePair<string, string>(account.Url, sid);
                    sessions[key] = session;
                    log.Debug("Logged in {0} at {1}", account.User, account.Url);
                }
                return session.Value;
            }
        }

        /// <summary>Logs every session out; the next call logs in anew.</summary>
        public static void ShutDown()
        {
            lock (sessions)
            {
                foreach (KeyValuePair<string, string> session in sessions.Values)
                {
                    try
                    {
                        Send(session.Key, "POST", "auth/logout", null, "sid", session.Value);
                    }
                    catch (Exception e)
                    {
                        log.Warn(e, "Logout failed at {0}", session.Key);
                    }
                }
                sessions.Clear();
            }
        }

        /// <summary>Sends one call to the server; a refusal becomes a ServerException.</summary>
        /// <param name="query">query parameter names and values, in pairs</param>
        internal static byte[] Send(string url, string method, string call, byte[] body, params string[] query)
        {
            var parameters = new StringBuilder();
            for (int i = 0; i + 1 < query.Length; i += 2)
            {
                parameters.Append(i == 0 ? "?" : "&").Append(query[i]).Append('=').Append(Uri.EscapeDataString(query[i + 1] ?? ""));
            }
            var request = (HttpWebRequest)WebRequest.Create(url.TrimEnd('/') + "/" + call + parameters);
            request.Method = method;
            if (method == "POST")
            {
                body = body ?? new byte[0];
                request.ContentLength = body.Length;
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(body, 0, body.Length);
                }
            }
            try
            {
                using (WebResponse response = request.GetResponse())
                {
                    return ReadAll(response);
                }
            }
            catch (WebException e)
            {
                var response = e.Response as HttpWebResponse;
                if (response == null) throw;
                string text = Encoding.UTF8.GetString(ReadAll(response));
                JObject error;
                try
                {
                    error = JObject.Parse(text);
                }
                catch (JsonException)
                {
                    error = new JObject(new JProperty("message", text));
                }
                throw new ServerException((int)response.StatusCode, (string)error["error"], (string)error["message"]);
            }
        }

        private static byte[] ReadAll(WebResponse response)
        {
            using (Stream stream = response.GetResponseStream())
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }
    }
}
