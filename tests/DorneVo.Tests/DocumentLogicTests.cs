/*
 * Exercises document locking and login against the shared test server, and the in-memory document
 * and folder caches without any server. The server tests create documents as alice through
 * NewDocument, then act as bob through a second DocumentLogic, so the lock checks compare two
 * accounts on one server.
 */
using System.IO;
using System.Linq;
using LDOfficeCore.bean;
using LDOfficeCore.logic;
using LDOfficeCore.util;
using Xunit;

namespace DorneVo.Tests
{
    /// <summary>
    /// Shares the single ServerFixture with the other classes in the server collection, and xUnit
    /// runs those classes one after another rather than in parallel.
    /// </summary>
    [Collection("server")]
    public class DocumentLogicTests
    {
        private readonly ServerFixture server;

        public DocumentLogicTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// Writes the text to a temp file of the given name and uploads it into Reports as alice;
        /// the returned document is what the test later locks and unlocks.
        /// </summary>
        private LDDocument NewDocument(string name, string text)
        {
            string file = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllText(file, text);
            return server.Logic().CreateDocument(server.ReportsFolderId, name, file);
        }

        [Fact]
        public void LockRefusesAnotherUserUntilUnlocked()
        {
            LDDocument document = NewDocument("locked.docx", "text");
            DocumentLogic bob = server.Logic("bob");
            // A document alice has just created is held by her, so bob's commit fails with the
            // LOCKED code and his checkout fails too.
            Assert.Equal(ServerException.LOCKED, Assert.Throws<ServerException>(() => bob.commitNewVersion(document, false)).Code);
            Assert.Throws<ServerException>(() => bob.CheckOutAndDownload(document.ID, Path.GetTempPath()));

            // Once alice releases it, bob's checkout succeeds into his own folder and the roles
            // swap, so alice's commit is now refused.
            server.Logic().unlock(document);
            LDDocument checkedOut = bob.CheckOutAndDownload(document.ID, Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "bob")).FullName);
            Assert.Equal("text", File.ReadAllText(checkedOut.LocalFilename));
            Assert.Throws<ServerException>(() => server.Logic().commitNewVersion(document, false));
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            // The explicit password replaces bob's default, and the refusal surfaces as a
            // ServerException carrying HTTP status 401.
            var refused = Assert.Throws<ServerException>(() => server.Logic("bob", "wrong").GetLanguages());
            Assert.Equal(401, refused.Status);
        }
    }

    /// <summary>
    /// Not in the server collection, so these tests need no server, but DocumentMemCache is one
    /// process-wide instance that the form tests also fill.
    /// </summary>
    public class CacheTests
    {
        [Fact]
        public void DocumentCacheFindsByLocalFileAndUpdatesById()
        {
            IDocumentCache cache = DocumentMemCache.GetInstance();
            cache.Add(new LDDocument { ID = 901, LocalFilename = "/tmp/cache-a.docx", Version = "1.0" });
            Assert.Same(cache, DocumentMemCache.GetInstance());
            Assert.True(cache.ContainsLocalFilename("/tmp/cache-a.docx"));
            Assert.False(cache.ContainsLocalFilename("/tmp/cache-b.docx"));

            // Update replaces the entry with ID 901, so the lookup by local file sees version 1.1;
            // removing it afterwards leaves the shared cache without this entry.
            cache.Update(901, new LDDocument { ID = 901, LocalFilename = "/tmp/cache-a.docx", Version = "1.1" });
            Assert.Equal("1.1", cache.GetByLocalFilename("/tmp/cache-a.docx").Version);
            cache.RemoveByLocalFilename("/tmp/cache-a.docx");
            Assert.Null(cache.GetByLocalFilename("/tmp/cache-a.docx"));
        }

        [Fact]
        public void FolderCacheKeepsNewestFirstUpToCapacity()
        {
            // With capacity 2 the IDs run [1], [2,1], [1,2] when folder 1 is re-added and moves to
            // the front, then [3,1] as adding 3 pushes 2 out.
            IFolderCache cache = FolderCache.GetInstance(2);
            cache.Add(new LDFolder { ID = 1, Name = "a" });
            cache.Add(new LDFolder { ID = 2, Name = "b" });
            cache.Add(new LDFolder { ID = 1, Name = "a" });
            cache.Add(new LDFolder { ID = 3, Name = "c" });
            Assert.Equal(new long[] { 3, 1 }, cache.GetFolders().Select(f => f.ID));
        }
    }
}
