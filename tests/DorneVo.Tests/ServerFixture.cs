/*
 * Stands up the test server once for every class in the server collection: a temp data folder with
 * repository files and a template list, a free loopback port, two users and two languages. The
 * constructor also points the ConfigXML singleton at this server as alice, so forms that read
 * their settings reach it. Logic hands out a DocumentLogic client per user, and Dispose shuts the
 * sessions down before stopping the server.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using LDOfficeCore.bean;
using LDOfficeCore.config;
using LDOfficeCore.logic;
using Xunit;

namespace DorneVo.Tests
{
    /// <summary>The server replacement on a free loopback port, with a fresh data folder holding two documents.</summary>
    public class ServerFixture : IDisposable
    {
        public ServerFixture()
        {
            DataFolder = Path.Combine(Path.GetTempPath(), "solvivo-test-" + Guid.NewGuid().ToString("N"));
            // Reports holds plan.docx, logo.png and the subfolder 2026 with deep.docx, which the
            // open and picture tests rely on.
            string reports = Directory.CreateDirectory(Path.Combine(DataFolder, "repository", "Reports")).FullName;
            File.WriteAllText(Path.Combine(reports, "plan.docx"), "first line\nsecond line\n");
            File.WriteAllText(Path.Combine(reports, "logo.png"), "picture");
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(reports, "2026")).FullName, "deep.docx"), "deep");
            File.WriteAllText(Path.Combine(DataFolder, "templates.json"),
                "[{\"id\":7,\"name\":\"Invoice\",\"attributes\":[{\"name\":\"amount\",\"type\":\"double\",\"mandatory\":true},{\"name\":\"items\",\"type\":\"integer\",\"mandatory\":false}]}]");
            // Binding to port 0 lets the system pick a free port, which is read back and released
            // so the server can take it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port + "/";
            Server = new SolviVoServer.Server(DataFolder, port,
                new Dictionary<string, string> { { "alice", "secret" }, { "bob", "hidden" } }, new[] { "en", "de" });
            Server.Start();
            ConfigXML config = ConfigXML.Instance;
            config.ServerUrl = Url;
            config.User = "alice";
            config.Password = "secret";
        }

        public SolviVoServer.Server Server { get; private set; }

        public string DataFolder { get; private set; }

        public string Url { get; private set; }

        /// <summary>
        /// Without a password, alice gets secret and any other user gets hidden, so Logic("bob")
        /// logs in as bob.
        /// </summary>
        public DocumentLogic Logic(string user = "alice", string password = null)
        {
            return new DocumentLogic(new Account(Url, user, password ?? (user == "alice" ? "secret" : "hidden")));
        }

        /// <summary>The ID of the repository's Reports folder.</summary>
        public long ReportsFolderId
        {
            get { return Logic().GetFolders(1).Single(f => f.Name == "Reports").ID; }
        }

        public void Dispose()
        {
            // Sessions are shut down first, then the server is stopped.
            SessionManager.ShutDown();
            Server.Stop();
        }
    }

    /// <summary>
    /// xUnit creates one ServerFixture for all classes marked with this collection and disposes it
    /// after the last of them has run.
    /// </summary>
    [CollectionDefinition("server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
