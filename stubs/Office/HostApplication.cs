// Stand-in for the Microsoft Office applications (host programs): not a rebuild of Office.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace OfficeStandIn
{
    public delegate void HostDocumentEventHandler(HostDocument document);

    public delegate void HostDocumentCancelEventHandler(HostDocument document, ref bool cancel);

    /// <summary>
    /// What every stand-in Office application shares: its open documents, the active one, and the
    /// open, before-save and before-close events that each application names in its own way.
    /// </summary>
    public abstract class HostApplication
    {
        private readonly List<HostDocument> documents = new List<HostDocument>();

        public event HostDocumentEventHandler Opened;

        public event HostDocumentCancelEventHandler BeforeSave;

        public event HostDocumentCancelEventHandler BeforeClose;

        /// <summary>The open documents, oldest first.</summary>
        public IList<HostDocument> OpenDocuments { get { return documents.AsReadOnly(); } }

        /// <summary>The active document, or null when none is open.</summary>
        public HostDocument Active { get; set; }

        protected abstract HostDocument NewDocument();

        /// <summary>
        /// Opens a local file and raises the open event; a file already open is made active instead.
        /// </summary>
        public HostDocument OpenFile(string path, bool readOnly)
        {
            string fullPath = Path.GetFullPath(path);
            HostDocument open = documents.FirstOrDefault(d => d.FullName == fullPath);
            if (open != null)
            {
                Active = open;
                return open;
            }
            HostDocument document = NewDocument();
            document.Load(fullPath, readOnly);
            AddDocument(document);
            Opened?.Invoke(document);
            return document;
        }

        /// <summary>Makes a new document that has no file yet.</summary>
        internal HostDocument NewUnsavedDocument(string name, string text)
        {
            HostDocument document = NewDocument();
            document.Load(Path.Combine(Path.GetTempPath(), name), false);
            document.Text = text;
            AddDocument(document);
            return document;
        }

        private void AddDocument(HostDocument document)
        {
            document.Host = this;
            documents.Add(document);
            Active = document;
        }

        internal void SaveDocument(HostDocument document)
        {
            bool cancel = false;
            BeforeSave?.Invoke(document, ref cancel);
            if (!cancel)
            {
                document.Write();
            }
        }

        /// <summary>
        /// The close the user asks for: raises the before-close event and closes unless cancelled.
        /// </summary>
        public bool CloseByUser(HostDocument document)
        {
            bool cancel = false;
            BeforeClose?.Invoke(document, ref cancel);
            if (!cancel)
            {
                document.Close();
            }
            return !cancel;
        }

        internal void RemoveDocument(HostDocument document)
        {
            documents.Remove(document);
            if (Active == document)
            {
                Active = documents.LastOrDefault();
            }
        }

        internal T ActiveOrThrow<T>() where T : HostDocument
        {
            if (Active == null)
            {
                throw new System.InvalidOperationException("This command is not available because no document is open.");
            }
            return (T)Active;
        }
    }
}
