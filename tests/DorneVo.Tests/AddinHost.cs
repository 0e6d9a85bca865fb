using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using AddinExpress.MSO;
using LDOfficeCore.bean;
using Word = Microsoft.Office.Interop.Word;

namespace DorneVo.Tests
{
    /// <summary>A Word stand-in with DorneVo's AddinModule connected to it, as Office loads the add-in.</summary>
    public class AddinHost
    {
        private static readonly ResourceManager messages = new ResourceManager("DorneVo.Resources.Messages", typeof(AddinModule).Assembly);

        private readonly ServerFixture server;

        public AddinHost(ServerFixture server)
        {
            this.server = server;
            Word = new Word.Application();
            Module = new AddinModule();
            Module.ConnectToHost(Word, "Microsoft Word", 16);
        }

        public Word.Application Word { get; private set; }

        public AddinModule Module { get; private set; }

        public static string Message(string key)
        {
            return messages.GetString(key);
        }

        /// <summary>Clicks the ribbon control with that caption.</summary>
        public void Click(string caption)
        {
            Module.GetContainer().Components.OfType<ADXRibbonComponent>().First(c => c.Caption == caption).Click();
        }

        /// <summary>Starts behind the licence check, as an entitled account would.</summary>
        public void PassFeatureCheck()
        {
            object addIn = typeof(AddinModule).GetField("solvivoAddIn", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Module);
            addIn.GetType().GetField("featureCheckPerformed", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(addIn, true);
            addIn.GetType().GetField("featureEnabled", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(addIn, true);
        }

        /// <summary>Makes a repository document with that text and opens a copy in Word as Edit Now downloads it.</summary>
        public Word.Document OpenEditNow(string name, string text)
        {
            return Word.Documents.Open(EditNowFile(name, text), false, false);
        }

        /// <summary>Makes a repository document with that text and a local copy with its Edit Now descriptor beside it.</summary>
        public string EditNowFile(string name, string text)
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "editnow-" + System.Guid.NewGuid().ToString("N"))).FullName;
            string local = Path.Combine(folder, name);
            File.WriteAllText(local, text);
            long reports = server.ReportsFolderId;
            LDDocument created = server.Logic().CreateDocument(reports, name, local);
            File.WriteAllText(local + ".solvivo", "{\"document\":{\"docId\":" + created.ID + ",\"fileName\":\"" + name
                + "\",\"fileExtension\":\"" + Path.GetExtension(name).TrimStart('.') + "\",\"lang\":\"en\",\"folderId\":" + reports + "}}");
            return local;
        }
    }
}
