using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LDOfficeCore.bean;
using LDOfficeCore.config;
using LDOfficeCore;
using LDOfficeCore.Document;
using LDOfficeCore.util;
using Microsoft.Office.Core;
using Xunit;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Word = Microsoft.Office.Interop.Word;

namespace DorneVo.Tests
{
    /// <summary>
    /// xUnit's named collection keeps these tests from running in parallel with other classes in
    /// the "server" collection and hands them the same ServerFixture.
    /// </summary>
    [Collection("server")]
    public class AddinTests
    {
        private readonly ServerFixture server;
        private readonly AddinHost host;

        public AddinTests(ServerFixture server)
        {
            this.server = server;
            host = new AddinHost(server);
        }

        /// <summary>
        /// The cache, keyed by local file path, gives the repository id, and the server's current
        /// record for that id is fetched, so this only works for documents the add-in has cached.
        /// </summary>
        private WSDocument OnServer(Word.Document document)
        {
            return server.Logic().GetWSDocument(DocumentMemCache.GetInstance().GetByLocalFilename(document.FullName).ID);
        }

        private string ServerText(WSDocument record)
        {
            // A new empty LDDocument is passed in, and the LocalFilename of the returned object
            // names the downloaded file of that version, which is read as text.
            return File.ReadAllText(server.Logic().GetVersionContent(new LDDocument(), record.docId, record.version, record.fileName).LocalFilename);
        }

        [Fact]
        public void EditNowDocumentOpenedIsCached()
        {
            Word.Document document = host.OpenEditNow("editnow.docx", "text");
            LDDocument cached = DocumentMemCache.GetInstance().GetByLocalFilename(document.FullName);
            // Opening the file beside its .solvivo descriptor is enough for the add-in to cache it
            // as an Edit Now document.
            Assert.Equal("EditNowDocument", cached.Type);
            Assert.Equal("editnow.docx", cached.FileName);
        }

        [Fact]
        public void SaveCommitsTheEditedTextWithTheTypedComment()
        {
            Word.Document document = host.OpenEditNow("save.docx", "old text");
            document.Text = "new text";
            // ConfigXML.Instance is shared by every test, so the setting is switched back off in
            // the finally block even if the save throws.
            ConfigXML.Instance.AddCommentBeforeSave = true;
            try
            {
                // The handler fills the comment box and confirms the prompt that the Save click
                // raises.
                using (new Dialogs(f => { Dialogs.Find<TextBox>(f).Text = "my comment"; Dialogs.Click(f, "OK"); }))
                {
                    host.Click("Save");
                }
            }
            finally
            {
                ConfigXML.Instance.AddCommentBeforeSave = false;
            }
            WSDocument record = OnServer(document);
            // The Edit Now upload is version 1.0, so one minor save gives 1.1.
            Assert.Equal("1.1", record.version);
            Assert.Equal("my comment", record.comment);
            Assert.Equal("new text", ServerText(record));
            // Word's copy is also left marked as saved after the commit.
            Assert.True(document.Saved);
        }

        [Fact]
        public void SaveMajorVersionCommitsTheNextMajorVersion()
        {
            Word.Document document = host.OpenEditNow("major.docx", "text");
            document.Text = "more text";
            host.Click("Save Major Version");
            // A major save from 1.0 gives 2.0, and the next minor save counts from there, giving
            // 2.1.
            Assert.Equal("2.0", OnServer(document).version);
            host.Click("Save");
            Assert.Equal("2.1", OnServer(document).version);
        }

        [Fact]
        public void OfficesOwnSaveOfARepositoryDocumentCommits()
        {
            Word.Document document = host.OpenEditNow("ctrl-s.docx", "text");
            document.Text = "saved by Office";
            // Save is Office's own save path, not the ribbon, yet the add-in still commits it as a
            // minor version.
            document.Save();
            WSDocument record = OnServer(document);
            Assert.Equal("1.1", record.version);
            Assert.Equal("saved by Office", ServerText(record));
        }

        [Fact]
        public void EditPropertiesCommitsTagsAndCustomId()
        {
            Word.Document document = host.OpenEditNow("props.docx", "text");
            using (new Dialogs(f =>
            {
                // Text boxes are found by their control Name.
                Dialogs.Find<TextBox>(f, t => t.Name == "textBoxTags").Text = "blue,green";
                Dialogs.Find<TextBox>(f, t => t.Name == "textBoxCustomId").Text = "PROPS-1";
                Dialogs.Find<TextBox>(f, t => t.Name == "textBoxTitle").Text = "A title";
                Dialogs.Click(f, "OK");
            }))
            {
                host.Click(AddinHost.Message("editProperties"));
            }
            WSDocument record = OnServer(document);
            Assert.Equal("blue,green", record.tags);
            Assert.Equal("PROPS-1", record.customId);
            // The title is written into the Word document's own properties, read back through
            // OfficeDocument.
            Assert.Equal("A title", new OfficeDocument(document).Title);

            // A second pass opens the dialog only to read the ReadOnly flags and cancel,
            // committing nothing; the title box is expected read-only and the subject box
            // editable.
            bool[] readOnly = null;
            using (new Dialogs(f =>
            {
                readOnly = new[] { "textBoxTitle", "textBoxSubject" }.Select(name => Dialogs.Find<TextBox>(f, t => t.Name == name).ReadOnly).ToArray();
                Dialogs.Click(f, AddinHost.Message("cancel"));
            }))
            {
                host.Click(AddinHost.Message("editProperties"));
            }
            Assert.Equal(new[] { true, false }, readOnly);
        }

        [Fact]
        public void EditPropertiesRefusesAMissingMandatoryAttributeAndADuplicateCustomId()
        {
            // A first document takes custom id TAKEN-1 on the server, so the second document's
            // attempt to reuse it must be refused.
            Word.Document other = host.OpenEditNow("taken.docx", "text");
            LDDocument taken = DocumentMemCache.GetInstance().GetByLocalFilename(other.FullName);
            taken.CustomID = "TAKEN-1";
            server.Logic().UpdateProperties(taken);
            Word.Document document = host.OpenEditNow("mandatory.docx", "text");
            // Five dialogs are expected in turn: the properties dialog choosing the template at
            // index 1 and confirming; the mandatory-attribute error; the dialog again with 12.5 in
            // the first attribute row and the taken id; the duplicate-id error; and the dialog
            // once more, cancelled.
            var shown = new Dialogs(
                f => { Dialogs.Find<ComboBox>(f, c => c.Name == "comboBoxTemplate").SelectedIndex = 1; Dialogs.Click(f, "OK"); },
                f => Dialogs.Click(f, "OK"),
                f =>
                {
                    Dialogs.Find<DataGridView>(f).Rows[0].Cells[1].Value = "12.5";
                    Dialogs.Find<TextBox>(f, t => t.Name == "textBoxCustomId").Text = "TAKEN-1";
                    Dialogs.Click(f, "OK");
                },
                f => Dialogs.Click(f, "OK"),
                f => Dialogs.Click(f, AddinHost.Message("cancel")));
            using (shown)
            {
                host.Click(AddinHost.Message("editProperties"));
            }
            // The error text starts with the mandatory message followed by the attribute name,
            // amount, left empty in the first attempt.
            Assert.StartsWith(AddinHost.Message("error_property_mandatory") + " amount", shown.Shown[1]);
            Assert.Equal(AddinHost.Message("error_customerid_unique"), shown.Shown[3]);
            // The last dialog was cancelled, so neither attempt reached the server.
            Assert.Null(OnServer(document).customId);
        }

        [Fact]
        public void CompareVersionsOpensTheComparisonAndRefusesTheSameVersion()
        {
            // Version 1.0 holds "kept\nremoved"; the save makes 1.1 holding "kept\nadded".
            Word.Document document = host.OpenEditNow("compare.docx", "kept\nremoved");
            document.Text = "kept\nadded";
            host.Click("Save");
            using (new Dialogs(f => CompareWith(f, "1.0")))
            {
                host.Click(AddinHost.Message("compare_version"));
            }
            // The comparison opens as the new active document, listing the removed line with "- "
            // and the added one with "+ ".
            Assert.Equal("- removed\n+ added", host.Word.ActiveDocument.Text);

            // The comparison took focus, so the edited document is made active again before the
            // second compare.
            host.Word.Active = document;
            // Choosing 1.1, the document's own current version, gives an info message instead of a
            // comparison.
            var dialogs = new Dialogs(f => CompareWith(f, "1.1"), f => Dialogs.Click(f, "OK"));
            using (dialogs)
            {
                host.Click(AddinHost.Message("compare_version"));
            }
            Assert.Equal(AddinHost.Message("info_version_same"), dialogs.Shown[1]);
        }

        /// <summary>Clicks the version's row in the version list, then Compare.</summary>
        private static void CompareWith(Form form, string version)
        {
            var grid = Dialogs.Find<DataGridView>(form);
            // Column 1 of the version grid holds the version string, and exactly one row may
            // match.
            int row = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[1].Value == version).Index;
            // OnCellMouseClick is protected, so it is invoked by reflection to raise the
            // CellMouseClick event as a left click on that row's column 1 would.
            typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(1, row, 1, 1, new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0)) });
            Dialogs.Click(form, AddinHost.Message("compare"));
        }

        /// <summary>
        /// Yes commits 1.1 and closes; No closes leaving 1.0; Cancel keeps the document open,
        /// cached and locked with no new version.
        /// </summary>
        [Theory]
        [InlineData("Yes", "1.1", false)]
        [InlineData("No", "1.0", false)]
        [InlineData("Cancel", "1.0", true)]
        public void CloseAsksThenCommitsDiscardsOrKeepsItOpen(string answer, string version, bool keptOpen)
        {
            Word.Document document = host.OpenEditNow("close-" + answer + ".docx", "text");
            // Path and id are taken before closing, since the document and its cache entry may be
            // gone afterwards.
            string path = document.FullName;
            long id = DocumentMemCache.GetInstance().GetByLocalFilename(path).ID;
            document.Text = "edited";
            var dialogs = new Dialogs(f => Dialogs.Click(f, answer));
            using (dialogs)
            {
                // CloseByUser stands for the user closing the window, so the add-in's close
                // handling runs with its prompt.
                host.Word.CloseByUser(document);
            }
            Assert.Equal(string.Format(AddinHost.Message("question_savebeforeclose"), "close-" + answer + ".docx"), dialogs.Shown[0]);
            WSDocument record = server.Logic().GetWSDocument(id);
            Assert.Equal(version, record.version);
            Assert.Equal(keptOpen, host.Word.OpenDocuments.Contains(document));
            Assert.Equal(keptOpen, DocumentMemCache.GetInstance().ContainsLocalFilename(path));
            // The lock stays with the default account only when the document stayed open; closing
            // releases it.
            Assert.Equal(keptOpen ? "alice" : null, record.lockUser);
        }

        [Fact]
        public void CloseKeepsTheDocumentOpenWhenItsSaveFails()
        {
            Word.Document document = host.OpenEditNow("close-failing.docx", "text");
            LDDocument cached = DocumentMemCache.GetInstance().GetByLocalFilename(document.FullName);
            // The default account gives up its lock and a second account checks the document out,
            // so the later commit from the default account fails.
            server.Logic().unlock(cached);
            server.Logic("bob").CheckOutAndDownload(cached.ID, Path.GetTempPath());
            document.Text = "edited";
            var dialogs = new Dialogs(f => Dialogs.Click(f, "Yes"), f => Dialogs.Click(f, "OK"));
            using (dialogs)
            {
                host.Word.CloseByUser(document);
            }
            Assert.StartsWith(AddinHost.Message("error_duringsave"), dialogs.Shown[1]);
            // Exactly two dialogs, the prompt and the save error, and nothing more is asked before
            // the document is left open.
            Assert.Equal(2, dialogs.Shown.Count);
            Assert.Contains(document, host.Word.OpenDocuments);
            Assert.True(DocumentMemCache.GetInstance().ContainsLocalFilename(document.FullName));
        }

        /// <summary>
        /// A second AddinModule, connected to a PowerPoint stand-in, with an Edit Now presentation open;
        /// the Office glue is told that Word is gone, as one Office application runs per process.
        /// </summary>
        private PowerPoint.Presentation OpenInPowerPoint(string name)
        {
            OfficeDocumentHelper.SetWordApp(null);
            var powerPoint = new PowerPoint.Application();
            new AddinModule().ConnectToHost(powerPoint, "Microsoft PowerPoint", 16);
            // EditNowFile gives the presentation a repository record and descriptor just as Word's
            // Edit Now documents get.
            PowerPoint.Presentation presentation = powerPoint.Presentations.Open(host.EditNowFile(name, "text"), MsoTriState.msoFalse);
            // The edit gives the close prompt unsaved changes to deal with.
            presentation.Text = "edited";
            return presentation;
        }

        /// <summary>
        /// Whether the prompt is answered No or Cancel, the presentation ends up closed, unedited
        /// and unlocked.
        /// </summary>
        [Theory]
        [InlineData("No")]
        [InlineData("Cancel")]
        public void PowerPointsCloseCannotBeCancelledSoItDiscardsTheEditsAndUnlocks(string answer)
        {
            PowerPoint.Presentation presentation = OpenInPowerPoint("close-" + answer + ".pptx");
            string path = presentation.FullName;
            long id = DocumentMemCache.GetInstance().GetByLocalFilename(path).ID;
            using (new Dialogs(f => Dialogs.Click(f, answer)))
            {
                presentation.Application.CloseByUser(presentation);
            }
            // The local file still holds the original text, so the edits were not written.
            Assert.Equal("text", File.ReadAllText(path));
            Assert.Empty(presentation.Application.OpenDocuments);
            Assert.False(DocumentMemCache.GetInstance().ContainsLocalFilename(path));
            Assert.Null(server.Logic().GetWSDocument(id).lockUser);
        }

        /// <summary>
        /// PowerPoint's own save commits from a timer once PowerPoint is free again; Mono has no
        /// Marshal.GetActiveObject, so here that commit fails and its error is shown.
        /// </summary>
        [Fact]
        public void PowerPointsOwnSavesRunOneCommitThatShowsItsFailure()
        {
            PowerPoint.Presentation presentation = OpenInPowerPoint("own-save.pptx");
            Exception escaped = null;
            // An exception escaping a callback on the UI thread goes to
            // Application.ThreadException; recording it lets the test assert that none escaped.
            ThreadExceptionEventHandler record = (s, e) => escaped = e.Exception;
            Application.ThreadException += record;
            var dialogs = new Dialogs(f => Dialogs.Click(f, "OK"));
            try
            {
                using (dialogs)
                {
                    // Two saves in a row; the single message asserted below shows they run one
                    // commit, not two.
                    presentation.Save();
                    presentation.Save();
                    // Messages are pumped for one second so the timer can fire while the Dialogs
                    // scope is still open to answer the error.
                    for (DateTime end = DateTime.Now.AddSeconds(1); DateTime.Now < end; Thread.Sleep(10))
                    {
                        Application.DoEvents();
                    }
                }
            }
            finally
            {
                // Application.ThreadException is a static event, so the handler is removed even if
                // the test fails.
                Application.ThreadException -= record;
            }
            Assert.Null(escaped);
            // Assert.Single checks that exactly one dialog was shown and returns its text.
            Assert.StartsWith(AddinHost.Message("error_duringsave"), Assert.Single(dialogs.Shown));
        }

        [Fact]
        public void SaveAndSaveAsWithNoDocumentOpenDoNothing()
        {
            // The test passes as long as neither click throws with no document open.
            host.Click("Save");
            host.Click(AddinHost.Message("saveAs"));
        }

        [Fact]
        public void OpenStopsAtTheLicenceCheck()
        {
            // PassFeatureCheck is not called, so the feature flags are unset and Open stops at a
            // warning.
            var dialogs = new Dialogs(f => Dialogs.Click(f, "OK"));
            using (dialogs)
            {
                host.Click(AddinHost.Message("open"));
            }
            Assert.Equal(AddinHost.Message("warn_operationnotallowed"), dialogs.Shown[0]);
        }

        [Fact]
        public void OpenBehindTheLicenceCheckOpensTheDocumentInWordAndCachesIt()
        {
            host.PassFeatureCheck();
            // plan.docx must already be in the Reports folder on the server.
            using (new Dialogs(f => { Dialogs.Choose(f, "Reports", "plan.docx"); Dialogs.Click(f, "Open"); }))
            {
                host.Click(AddinHost.Message("open"));
            }
            Word.Document opened = host.Word.ActiveDocument;
            Assert.Equal("first line\nsecond line\n", opened.Text);
            LDDocument cached = DocumentMemCache.GetInstance().GetByLocalFilename(opened.FullName);
            Assert.Equal("plan.docx", cached.FileName);
            // The document is unlocked and dropped from the shared cache so later tests do not see
            // it.
            server.Logic().unlock(cached);
            DocumentMemCache.GetInstance().RemoveByLocalFilename(opened.FullName);
        }

        [Fact]
        public void AddPictureBehindTheLicenceCheckPutsThePictureIntoTheDocument()
        {
            Word.Document document = host.OpenEditNow("pictured.docx", "text");
            host.PassFeatureCheck();
            using (new Dialogs(f => { Dialogs.Choose(f, "Reports", "logo.png"); Dialogs.Click(f, "Open"); }))
            {
                host.Click(AddinHost.Message("addPicture"));
            }
            // The picture is downloaded into the add-in's temp folder under its own name and
            // inserted from there.
            Assert.Equal(new[] { TempFileHandler.GetTempFilePathWithFileName("logo.png") }, document.PictureFiles);
        }

        [Fact]
        public void SaveAsBehindTheLicenceCheckCreatesTheDocumentAndCachesIt()
        {
            // The file sits in a local folder outside the repository, so Save As must upload it as
            // a new document.
            string local = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "local")).FullName, "letter.docx");
            File.WriteAllText(local, "a letter");
            Word.Document document = host.Word.Documents.Open(local, false, false);
            host.PassFeatureCheck();
            using (new Dialogs(f => { Dialogs.Choose(f, "Reports"); Dialogs.Click(f, "Save"); }))
            {
                host.Click(AddinHost.Message("saveAs"));
            }
            // After Save As, Word's copy lives in the document cache folder under the same name.
            Assert.Equal(Path.Combine(new FileUtil().getDocumentCacheFolderPath(), "letter.docx"), document.FullName);
            WSDocument record = OnServer(document);
            Assert.Equal("letter.docx", record.fileName);
            Assert.Equal("a letter", ServerText(record));
            // The new document stays locked by the default account after Save As, so the lock is
            // released here.
            server.Logic().unlock(DocumentMemCache.GetInstance().GetByLocalFilename(document.FullName));
        }

        [Fact]
        public void ADocumentNotFromTheRepositoryGetsTheInfoMessage()
        {
            // This file has no descriptor and was never uploaded, so the add-in has no cache entry
            // for it.
            string local = Path.Combine(Path.GetTempPath(), "plain.docx");
            File.WriteAllText(local, "plain");
            host.Word.Documents.Open(local, false, false);
            var dialogs = new Dialogs(f => Dialogs.Click(f, "OK"));
            using (dialogs)
            {
                host.Click(AddinHost.Message("editProperties"));
            }
            Assert.Equal(AddinHost.Message("info_docnotfromld"), dialogs.Shown[0]);
        }

        [Fact]
        public void ShutdownEmptiesTheDocumentCacheAndTempFolders()
        {
            string cached = Path.Combine(new FileUtil().getDocumentCacheFolderPath(), "left.docx");
            File.WriteAllText(cached, "x");
            File.WriteAllText(TempFileHandler.GetTempFilePathWithFileName("left.pdf"), "x");
            // Files are left in both the cache folder and the temp folder, and disconnecting the
            // module as Office does on unload must delete them.
            host.Module.DisconnectFromHost();
            Assert.Empty(Directory.GetFiles(new FileUtil().getDocumentCacheFolderPath()));
            // The temp folder is found as the directory of a temp path built for the name "x".
            Assert.Empty(Directory.GetFiles(Path.GetDirectoryName(TempFileHandler.GetTempFilePathWithFileName("x"))));
        }

        [Fact]
        public void CultureSwitchSetsAndRestoresTheThreadsCulture()
        {
            // The culture is captured first and compared by equality once the switch is disposed.
            CultureInfo before = Thread.CurrentThread.CurrentCulture;
            using (new CultureSwitch("de-DE"))
            {
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentCulture.Name);
            }
            Assert.Equal(before, Thread.CurrentThread.CurrentCulture);
        }
    }
}
