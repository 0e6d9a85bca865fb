// Stand-in for Microsoft Visio (a host program): not a rebuild of it.
using OfficeStandIn;

namespace Microsoft.Office.Interop.Visio
{
    public class Document : HostDocument
    {
        public bool Saved { get { return IsSaved; } }
    }

    public class Documents
    {
        private readonly IVApplication application;

        internal Documents(IVApplication application)
        {
            this.application = application;
        }

        /// <summary>
        /// Bits of Flags other than the one read as read-only are ignored here, unlike Visio, which
        /// applies them.
        /// </summary>
        public Document OpenEx(string FileName, short Flags)
        {
            return (Document)application.OpenFile(FileName, (Flags & 2) != 0);
        }
    }

    public class IVApplication : HostApplication
    {
        public IVApplication()
        {
            Documents = new Documents(this);
        }

        public event HostDocumentEventHandler DocumentOpened { add { Opened += value; } remove { Opened -= value; } }

        public event HostDocumentCancelEventHandler BeforeDocumentSave { add { BeforeSave += value; } remove { BeforeSave -= value; } }

        public event HostDocumentCancelEventHandler BeforeDocumentClose { add { BeforeClose += value; } remove { BeforeClose -= value; } }

        public Documents Documents { get; private set; }

        public Document ActiveDocument { get { return ActiveOrThrow<Document>(); } }

        protected override HostDocument NewDocument()
        {
            return new Document();
        }
    }

    public class Application : IVApplication
    {
    }
}
