// Replaces the SolviVo document server for trying and testing DorneVo.
using System;
using System.Collections.Generic;
using System.Threading;

namespace SolviVoServer
{
    public static class Program
    {
        /// <summary>
        /// SolviVoServer --port N --data FOLDER --user NAME:PASSWORD [--user ...] [--languages en,de,...]
        /// </summary>
        public static int Main(string[] args)
        {
            int port = 0;
            string data = null;
            var users = new Dictionary<string, string>();
            string[] languages = { "en" };
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[i + 1]); break;
                    case "--data": data = args[i + 1]; break;
                    case "--user":
                        string[] pair = args[i + 1].Split(new[] { ':' }, 2);
                        users[pair[0]] = pair.Length > 1 ? pair[1] : "";
                        break;
                    case "--languages": languages = args[i + 1].Split(','); break;
                }
            }
            if (port == 0 || data == null || users.Count == 0)
            {
                Console.Error.WriteLine("usage: SolviVoServer --port N --data FOLDER --user NAME:PASSWORD [--user ...] [--languages en,de]");
                return 2;
            }
            var server = new Server(data, port, users, languages);
            server.Start();
            Console.WriteLine("SolviVo server replacement on http://127.0.0.1:{0}/ with data in {1}", port, data);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
