/*
 * Drives the open, save-as and settings dialogs end to end against the shared test server,
 * answering each modal dialog through Dialogs as a user would. The forms log in as alice, and the
 * folders and files they pick are the ones ServerFixture writes. ShowDialog blocks until the
 * queued actions close the dialog, so assertions on what was shown run after it returns. Each test
 * then releases the locks or cache entries it made, so later tests start from unlocked documents.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using LDOfficeCore;
using LDOfficeCore.bean;
using LDOfficeCore.config;
using LDOfficeCore.form;
using LDOfficeCore.util;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace DorneVo.Tests
{
    [Collection("server")]
    public class FormTests
    {
        private readonly ServerFixture server;

        public FormTests(ServerFixture server)
        {
            this.server = server;
        }

        /// <summary>
        /// Built anew on each read from the fixture's URL and alice's credentials.
        /// </summary>
        private Account Alice
        {
            get { return new Account(server.Url, "alice", "secret"); }
        }

        [Fact]
        public void OpenRefusesNoChoiceThenChecksOutIntoTheCacheFolder()
        {
            var form = new OpenForm(Alice, null, null, false);
            // Three actions: clicking Open with nothing chosen raises a message box, OK closes it,
            // and then a real choice is opened.
            using (var dialogs = new Dialogs(
                f => Dialogs.Click(f, "Open"),
                f => Dialogs.Click(f, "OK"),
                f => { Dialogs.Choose(f, "Reports", "plan.docx"); Dialogs.Click(f, "Open"); }))
            {
                Assert.Equal(DialogResult.OK, form.ShowDialog());
                // Shown[0] is the open form's own title, so the second entry is the message box's
                // text.
                Assert.Equal("Choose a document to open.", dialogs.Shown[1]);
            }
            LDDocument opened = form.OpenedSolviVoFile;
            // Checking out writes the file into the document cache folder with the content the
            // fixture gave plan.docx, and leaves alice holding the lock.
            Assert.Equal(new FileUtil().getDocumentCacheFolderPath(), Path.GetDirectoryName(opened.LocalFilename));
            Assert.Equal("first line\nsecond line\n", File.ReadAllText(opened.LocalFilename));
            Assert.Equal("alice", server.Logic().GetWSDocument(opened.ID).lockUser);
            // Releases the lock so later tests can check the document out again.
            server.Logic().unlock(opened);
        }

        [Fact]
        public void ANestedFolderChosenBeforeItsParentListsItsDocuments()
        {
            var form = new OpenForm(Alice, null, null, false);
            // Choose expands Reports but selects only 2026, so the nested folder's documents must
            // load although its parent was never selected.
            using (new Dialogs(f => { Dialogs.Choose(f, "Reports/2026", "deep.docx"); Dialogs.Click(f, "Open"); }))
            {
                Assert.Equal(DialogResult.OK, form.ShowDialog());
            }
            Assert.Equal("/Reports/2026", form.OpenedSolviVoFile.Path);
            server.Logic().unlock(form.OpenedSolviVoFile);
        }

        [Fact]
        public void AddingAPictureListsOnlyPicturesAndTakesACopyWithoutALock()
        {
            // With the picture extensions passed in and the last argument true, only logo.png
            // should be listed, though Reports also holds plan.docx.
            var form = new OpenForm(Alice, null, ".gif,.jpg,.jpeg,.png,.bmp,.eps", true);
            string[] listed = null;
            // Reports is chosen once without a document so the list can be read, then again to
            // select logo.png.
            using (new Dialogs(f => { Dialogs.Choose(f, "Reports"); listed = Dialogs.Listed(f).ToArray(); Dialogs.Choose(f, "Reports", "logo.png"); Dialogs.Click(f, "Open"); }))
            {
                Assert.Equal(DialogResult.OK, form.ShowDialog());
            }
            Assert.Equal(new[] { "logo.png" }, listed);
            // The picture comes down as a copy into the temp folder rather than the cache folder,
            // and the server records no lock holder for it.
            Assert.Equal(TempFileHandler.GetTempFilePathWithFileName("logo.png"), form.OpenedSolviVoFile.LocalFilename);
            Assert.Null(server.Logic().GetWSDocument(form.OpenedSolviVoFile.ID).lockUser);
        }

        [Fact]
        public void SaveAsCreatesTheDocumentFromTheRenamedLocalFileOrOffersToOverwrite()
        {
            // Starts Word through interop and hands it to the helper, so the save form has an open
            // Word document to save.
            var word = new Word.Application();
            OfficeDocumentHelper.SetWordApp(word);
            string draft = Path.Combine(Path.GetTempPath(), "draft.docx");
            File.WriteAllText(draft, "draft text");
            Word.Document document = word.Documents.Open(draft, false, false);

            var form = new SaveForm(Alice, "draft", null);
            // The name box is found by its control name and set to renamed, so the saved file
            // should be renamed.docx, not draft.docx.
            using (new Dialogs(f => { Dialogs.Choose(f, "Reports"); Dialogs.Find<TextBox>(f, t => t.Name == "textBoxName").Text = "renamed"; Dialogs.Click(f, "Save"); }))
            {
                Assert.Equal(DialogResult.OK, form.ShowDialog());
            }
            string local = Path.Combine(new FileUtil().getDocumentCacheFolderPath(), "renamed.docx");
            // Word's document now points at the renamed file in the cache folder, while a fresh
            // download shows the server holds the draft's text.
            Assert.Equal(local, document.FullName);
            Assert.Equal("renamed.docx", form.FileMetaData.FileName);
            Assert.Equal("Reports", form.SelectedFolder.Name);
            LDDocument copy = server.Logic().Download(form.FileMetaData.ID, Path.GetTempPath());
            Assert.Equal("draft text", File.ReadAllText(copy.LocalFilename));

            // Putting the saved document in the memory cache under its local path, and passing the
            // first form's browser, sets up a second save of the same name into the same folder.
            form.FileMetaData.LocalFilename = local;
            DocumentMemCache.GetInstance().Add(form.FileMetaData);
            var again = new SaveForm(Alice, "renamed", form.FileBrowser);
            using (var dialogs = new Dialogs(f => { Dialogs.Choose(f, "Reports"); Dialogs.Click(f, "Save"); }, f => Dialogs.Click(f, "Yes")))
            {
                Assert.Equal(DialogResult.OK, again.ShowDialog());
                // The second dialog is the overwrite question; answering Yes leaves
                // OverwriteOpenedFile set and no new metadata.
                Assert.Contains("renamed.docx is already in this folder", dialogs.Shown[1]);
            }
            Assert.True(again.OverwriteOpenedFile);
            Assert.Null(again.FileMetaData);
            // Cleanup drops the cache entry, releases the lock the save left, then closes Word's
            // document.
            DocumentMemCache.GetInstance().RemoveByLocalFilename(local);
            server.Logic().unlock(form.FileMetaData);
            document.Close();
        }

        [Fact]
        public void SettingsAreSavedAndReadBackWithoutAnUnkeptPassword()
        {
            ConfigXML config = ConfigXML.Instance;
            string url = config.ServerUrl, user = config.User, password = config.Password;
            var form = new ConfigurationForm();
            using (new Dialogs(f =>
            {
                // Password boxes get pw and every other text box gets the URL; only direct
                // children of the form are touched.
                f.Controls.OfType<TextBox>().ToList().ForEach(t => t.Text = t.UseSystemPasswordChar ? "pw" : "http://127.0.0.1:1/");
                f.Controls.OfType<CheckBox>().Single(c => c.Text.StartsWith("Add a comment")).Checked = true;
                Dialogs.Click(f, "OK");
            }))
            {
                Assert.Equal(DialogResult.OK, form.ShowDialog());
            }
            ConfigXML saved;
            // Reads the file the form wrote straight from disk instead of through the Instance
            // singleton.
            using (var reader = new StreamReader(ConfigXML.FilePath))
            {
                saved = (ConfigXML)new XmlSerializer(typeof(ConfigXML)).Deserialize(reader);
            }
            Assert.Equal("http://127.0.0.1:1/", saved.ServerUrl);
            Assert.True(saved.AddCommentBeforeSave);
            // The file holds an empty password while the in-memory instance still has pw, so the
            // password is not written to disk.
            Assert.Equal("", saved.Password);
            Assert.Equal("pw", ConfigXML.Instance.Password);
            // Puts back the values the fixture set, so later tests in the collection still reach
            // the test server as alice.
            config.ServerUrl = url;
            config.User = user;
            config.Password = password;
            config.AddCommentBeforeSave = false;
        }
    }
}
