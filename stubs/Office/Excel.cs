// Stand-in for Microsoft Excel (a host program): not a rebuild of it.
using OfficeStandIn;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode { xlExclusive = 3, xlNoChange = 1, xlShared = 2 }

    public enum XlFixedFormatType { xlTypePDF = 0, xlTypeXPS = 1 }

    public class Workbook : HostDocument
    {
        public Workbook()
        {
            ActiveSheet = new Worksheet(this);
        }

        public bool Saved { get { return IsSaved; } }

        public DocumentProperties BuiltinDocumentProperties { get { return BuiltInDocumentProperties; } }

        /// <summary>The workbook's one sheet.</summary>
        public object ActiveSheet { get; private set; }

        /// <summary>
        /// Only Filename is used here. FileFormat, the passwords, AccessMode and the other
        /// arguments are ignored, unlike Excel, which applies them.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution,
            object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        {
            SaveAs((string)Filename);
        }

        /// <summary>
        /// Closes without saving whatever SaveChanges says and raises no WorkbookBeforeClose event,
        /// unlike Excel.
        /// </summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            Close();
        }

        /// <summary>
        /// Always writes a text-only PDF, even for xlTypeXPS, where Excel would write an XPS file.
        /// </summary>
        public void ExportAsFixedFormat(XlFixedFormatType Type, object Filename)
        {
            ExportPdf((string)Filename);
        }
    }

    public class Worksheet
    {
        private readonly Workbook workbook;

        internal Worksheet(Workbook workbook)
        {
            this.workbook = workbook;
            Shapes = new Shapes(workbook);
        }

        public Application Application { get { return (Application)workbook.Host; } }

        public Shapes Shapes { get; private set; }

        public object Pictures(object Index)
        {
            return new Pictures(workbook);
        }
    }

    public class Shapes : PictureShapes
    {
        internal Shapes(HostDocument document) : base(document)
        {
        }
    }

    public class Pictures
    {
        private readonly Workbook workbook;

        internal Pictures(Workbook workbook)
        {
            this.workbook = workbook;
        }

        /// <summary>Embeds the picture file; Width and Height are its size in points.</summary>
        public Picture Insert(string Filename, object Converter)
        {
            workbook.AddPictureFile(Filename);
            return new Picture(workbook, Filename);
        }
    }

    public class Picture
    {
        private readonly Workbook workbook;
        private readonly string file;

        internal Picture(Workbook workbook, string file)
        {
            this.workbook = workbook;
            this.file = file;
        }

        /// <summary>
        /// Always 100 here, unlike Excel, which gives the inserted picture's real size.
        /// </summary>
        public double Width { get { return 100; } }

        public double Height { get { return 100; } }

        public void Delete()
        {
            workbook.RemovePictureFile(file);
        }
    }

    /// <summary>A cell: its position in points.</summary>
    public class Range
    {
        public object Left { get; internal set; }

        public object Top { get; internal set; }
    }

    public class Workbooks
    {
        private readonly _Application application;

        internal Workbooks(_Application application)
        {
            this.application = application;
        }

        /// <summary>
        /// A path with no file behind it opens here as an empty workbook, where Excel fails.
        /// UpdateLinks is ignored.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly)
        {
            return (Workbook)application.OpenFile(Filename, ReadOnly is bool && (bool)ReadOnly);
        }
    }

    public class _Application : HostApplication
    {
        public _Application()
        {
            Workbooks = new Workbooks(this);
        }

        public event HostDocumentEventHandler WorkbookOpen { add { Opened += value; } remove { Opened -= value; } }

        public event HostDocumentCancelEventHandler WorkbookBeforeSave { add { BeforeSave += value; } remove { BeforeSave -= value; } }

        public event HostDocumentCancelEventHandler WorkbookBeforeClose { add { BeforeClose += value; } remove { BeforeClose -= value; } }

        public Workbooks Workbooks { get; private set; }

        public Workbook ActiveWorkbook { get { return ActiveOrThrow<Workbook>(); } }

        public Range ActiveCell { get; } = new Range { Left = 48.0, Top = 15.0 };

        protected override HostDocument NewDocument()
        {
            return new Workbook();
        }
    }

    public class Application : _Application
    {
    }
}
