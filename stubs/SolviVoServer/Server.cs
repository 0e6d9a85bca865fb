// Replaces the SolviVo document server for trying and testing DorneVo: a small working server on
// 127.0.0.1 that keeps folders, documents, versions, locks, previews and metadata in a data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace SolviVoServer
{
    /// <summary>A refusal the client is told about: an HTTP status and an error code.</summary>
    public class Refusal : Exception
    {
        public Refusal(int status, string code, string message) : base(message)
        {
            Status = status;
            Code = code;
        }

        public int Status { get; private set; }

        public string Code { get; private set; }
    }

    public class Server
    {
        private readonly string dataFolder;
        private readonly Dictionary<string, string> users;
        private readonly string[] languages;
        private readonly Dictionary<string, string> sessions = new Dictionary<string, string>();
        private readonly HttpListener listener = new HttpListener();
        private readonly object sync = new object();
        private Db db;
        private Thread thread;

        /// <param name="users">user name to password</param>
        public Server(string dataFolder, int port, Dictionary<string, string> users, string[] languages)
        {
            this.dataFolder = Path.GetFullPath(dataFolder);
            this.users = users;
            this.languages = languages;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        public void Start()
        {
            Directory.CreateDirectory(dataFolder);
            string dbFile = Path.Combine(dataFolder, "db.json");
            if (File.Exists(dbFile))
            {
                db = JsonConvert.DeserializeObject<Db>(File.ReadAllText(dbFile));
            }
            else
            {
                db = new Db();
                db.folders.Add(new Folder { id = 1, parentId = 0, name = "/" });
                ImportRepository(Path.Combine(dataFolder, "repository"), 1);
                Save();
            }
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void ImportRepository(string folder, long folderId)
        {
            if (!Directory.Exists(folder)) return;
            foreach (string sub in Directory.GetDirectories(folder).OrderBy(d => d))
            {
                var child = new Folder { id = db.nextId++, parentId = folderId, name = Path.GetFileName(sub) };
                db.folders.Add(child);
                ImportRepository(sub, child.id);
            }
            foreach (string file in Directory.GetFiles(folder).OrderBy(f => f))
            {
                AddDocument(folderId, Path.GetFileName(file), File.ReadAllBytes(file), null);
            }
        }

        private void Save()
        {
            File.WriteAllText(Path.Combine(dataFolder, "db.json"), JsonConvert.SerializeObject(db, Formatting.Indented));
        }

        private string VersionFile(long docId, string version)
        {
            return Path.Combine(dataFolder, "store", docId.ToString(), version);
        }

        private static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss zz", CultureInfo.InvariantCulture);
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                int status = 200;
                byte[] answer;
                try
                {
                    object result;
                    lock (sync)
                    {
                        result = Handle(context.Request);
                    }
                    answer = result as byte[] ?? Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(result));
                }
                catch (Refusal refusal)
                {
                    status = refusal.Status;
                    answer = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { error = refusal.Code, message = refusal.Message }));
                }
                catch (Exception e)
                {
                    status = 500;
                    answer = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(new { error = "internal", message = e.Message }));
                }
                try
                {
                    context.Response.StatusCode = status;
                    context.Response.ContentLength64 = answer.Length;
                    context.Response.OutputStream.Write(answer, 0, answer.Length);
                    context.Response.Close();
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("answer failed: " + e.Message);
                }
            }
        }

        private object Handle(HttpListenerRequest request)
        {
            var q = request.QueryString;
            byte[] body;
            using (var memory = new MemoryStream())
            {
                request.InputStream.CopyTo(memory);
                body = memory.ToArray();
            }
            string path = request.Url.AbsolutePath.TrimEnd('/');
            Console.WriteLine("{0} {1}", request.HttpMethod, path);
            if (path == "/auth/login")
            {
                var login = JsonConvert.DeserializeObject<Dictionary<string, string>>(Encoding.UTF8.GetString(body));
                string password;
                if (login == null || login["user"] == null || !users.TryGetValue(login["user"], out password) || password != login["password"])
                {
                    throw new Refusal(401, "login_failed", "Wrong user or password");
                }
                string sid = Guid.NewGuid().ToString("N");
                sessions[sid] = login["user"];
                return new { sid };
            }
            string user;
            if (q["sid"] == null || !sessions.TryGetValue(q["sid"], out user))
            {
                throw new Refusal(401, "no_session", "Not logged in");
            }
            switch (path)
            {
                case "/auth/logout":
                    sessions.Remove(q["sid"]);
                    return new { ok = true };
                case "/feature/officeaddin":
                    // The licence check: the account is never entitled to the Office add-in here.
                    return new { enabled = false };
                case "/languages":
                    return languages;
                case "/folders":
                    long parent = long.Parse(q["parent"]);
                    return db.folders.Where(f => f.parentId == parent).OrderBy(f => f.name).ToList();
                case "/documents":
                    long folder = long.Parse(q["folder"]);
                    return db.documents.Where(d => d.folderId == folder).OrderBy(d => d.fileName).ToList();
                case "/search":
                    return db.documents.Where(d => d.fileName.IndexOf(q["name"], StringComparison.OrdinalIgnoreCase) >= 0)
                        .OrderBy(d => d.fileName).ToList();
                case "/document":
                    return Find(q);
                case "/versions":
                    Doc document = Find(q);
                    return db.versions.Where(v => v.docId == document.docId).Reverse().ToList();
                case "/content":
                    Doc source = Find(q);
                    string file = VersionFile(source.docId, q["version"] ?? source.version);
                    if (!File.Exists(file)) throw new Refusal(404, "not_found", "No such version");
                    return File.ReadAllBytes(file);
                case "/checkout":
                    return Checkout(Find(q), user);
                case "/unlock":
                    Doc locked = Find(q);
                    CheckLock(locked, user);
                    locked.lockUser = null;
                    Save();
                    return locked;
                case "/checkin":
                    return Checkin(Find(q), user, q["major"] == "true", q["comment"], body);
                case "/create":
                    return Create(long.Parse(q["folder"]), q["name"], body, user);
                case "/resource":
                    Doc previewed = Find(q);
                    Directory.CreateDirectory(Path.Combine(dataFolder, "resources"));
                    File.WriteAllBytes(Path.Combine(dataFolder, "resources", previewed.docId + ".pdf"), body);
                    return new { ok = true };
                case "/templates":
                    return Templates();
                case "/update":
                    return Update(Find(q), user, JsonConvert.DeserializeObject<Doc>(Encoding.UTF8.GetString(body)));
            }
            throw new Refusal(404, "not_found", "No such call: " + path);
        }

        private Doc Find(System.Collections.Specialized.NameValueCollection q)
        {
            long id;
            Doc document = long.TryParse(q["id"], out id) ? db.documents.FirstOrDefault(d => d.docId == id) : null;
            if (document == null) throw new Refusal(404, "not_found", "No such document: " + q["id"]);
            return document;
        }

        private static void CheckLock(Doc document, string user)
        {
            if (document.lockUser != null && document.lockUser != user)
            {
                throw new Refusal(409, "locked", document.fileName + " is checked out by " + document.lockUser);
            }
        }

        private Doc Checkout(Doc document, string user)
        {
            CheckLock(document, user);
            document.lockUser = user;
            Save();
            return document;
        }

        private Doc AddDocument(long folderId, string name, byte[] content, string user)
        {
            var document = new Doc
            {
                docId = db.nextId++,
                folderId = folderId,
                fileName = name,
                fileExtension = Path.GetExtension(name).TrimStart('.').ToLowerInvariant(),
                lang = languages.FirstOrDefault() ?? "en",
                lockUser = user
            };
            document.type = document.fileExtension;
            db.documents.Add(document);
            AddVersion(document, "1.0", user, null, content);
            return document;
        }

        private void AddVersion(Doc document, string version, string user, string comment, byte[] content)
        {
            string file = VersionFile(document.docId, version);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, content);
            document.version = document.fileVersion = document.revision = version;
            document.date = Now();
            document.fileSize = content.Length;
            document.comment = comment;
            db.versions.Add(new Ver
            {
                docId = document.docId,
                version = version,
                fileVersion = version,
                fileName = document.fileName,
                date = document.date,
                fileSize = content.Length,
                comment = comment,
                user = user
            });
        }

        private Doc Checkin(Doc document, string user, bool major, string comment, byte[] content)
        {
            CheckLock(document, user);
            string[] parts = document.version.Split('.');
            int majorNumber = int.Parse(parts[0]);
            int minorNumber = int.Parse(parts[1]);
            string version = major ? (majorNumber + 1) + ".0" : majorNumber + "." + (minorNumber + 1);
            AddVersion(document, version, user, comment, content);
            Save();
            return document;
        }

        private Doc Create(long folderId, string name, byte[] content, string user)
        {
            if (!db.folders.Any(f => f.id == folderId)) throw new Refusal(404, "not_found", "No such folder");
            if (string.IsNullOrWhiteSpace(name)) throw new Refusal(400, "no_name", "A document needs a name");
            if (db.documents.Any(d => d.folderId == folderId && string.Equals(d.fileName, name, StringComparison.OrdinalIgnoreCase)))
            {
                throw new Refusal(409, "exists", name + " already exists in this folder");
            }
            Doc document = AddDocument(folderId, name, content, user);
            Save();
            return document;
        }

        private List<Template> Templates()
        {
            string file = Path.Combine(dataFolder, "templates.json");
            return File.Exists(file) ? JsonConvert.DeserializeObject<List<Template>>(File.ReadAllText(file)) : new List<Template>();
        }

        private Doc Update(Doc document, string user, Doc changes)
        {
            CheckLock(document, user);
            string customId = string.IsNullOrWhiteSpace(changes.customId) ? null : changes.customId.Trim();
            if (customId != null && db.documents.Any(d => d.docId != document.docId && d.customId == customId))
            {
                throw new Refusal(409, "duplicate_customid", "The custom ID " + customId + " is already used");
            }
            if (changes.templateId != 0 && !Templates().Any(t => t.id == changes.templateId))
            {
                throw new Refusal(404, "not_found", "No such template");
            }
            document.customId = customId;
            document.lang = changes.lang ?? document.lang;
            document.tags = changes.tags;
            document.templateId = changes.templateId;
            document.attributes = changes.attributes ?? new Dictionary<string, string>();
            Save();
            return document;
        }
    }
}
