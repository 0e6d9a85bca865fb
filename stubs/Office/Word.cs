// Stand-in for Microsoft Word (a host program): not a rebuild of it.
using System.Collections.Generic;
using System.Linq;
using OfficeStandIn;

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveOptions { wdDoNotSaveChanges = 0, wdPromptToSaveChanges = -2, wdSaveChanges = -1 }

    public enum WdOriginalFormat { wdWordDocument = 0, wdOriginalDocumentFormat = 1 }

    public enum WdExportFormat { wdExportFormatPDF = 17, wdExportFormatXPS = 18 }

    public enum WdCompareDestination { wdCompareDestinationOriginal = 0, wdCompareDestinationRevised = 1, wdCompareDestinationNew = 2 }

    public enum WdGranularity { wdGranularityCharLevel = 0, wdGranularityWordLevel = 1 }

    public class _Document : HostDocument
    {
        /// <summary>
        /// Ignores SaveChanges and closes without saving, where Word saves or prompts as
        /// SaveChanges asks.
        /// </summary>
        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            Close();
        }
    }

    public class Document : _Document
    {
        public Document()
        {
            Shapes = new Shapes(this);
        }

        public bool Saved { get { return IsSaved; } }

        public Shapes Shapes { get; private set; }

        /// <summary>
        /// Only FileName is used here. FileFormat, the passwords and the other arguments are
        /// ignored, unlike Word.
        /// </summary>
        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks)
        {
            SaveAs((string)FileName);
        }

        /// <summary>
        /// Writes a text-only PDF even for wdExportFormatXPS.
        /// </summary>
        public void ExportAsFixedFormat(string OutputFileName, WdExportFormat ExportFormat)
        {
            ExportPdf(OutputFileName);
        }
    }

    public class Shapes
    {
        private readonly Document document;

        internal Shapes(Document document)
        {
            this.document = document;
        }

        /// <summary>
        /// Returns the file name, not a Shape as Word does. Position, size and anchor are ignored.
        /// </summary>
        public object AddPicture(string FileName, object LinkToFile, object SaveWithDocument, object Left, object Top,
            object Width, object Height, object Anchor)
        {
            document.AddPictureFile(FileName);
            return FileName;
        }
    }

    public class Documents
    {
        private readonly _Application application;

        internal Documents(_Application application)
        {
            this.application = application;
        }

        /// <summary>
        /// A path with no file opens here as an empty document, where Word fails.
        /// </summary>
        public Document Open(object FileName, object ConfirmConversions, object ReadOnly)
        {
            return (Document)application.OpenFile((string)FileName, ReadOnly is bool && (bool)ReadOnly);
        }
    }

    public class _Application : HostApplication
    {
        public _Application()
        {
            Documents = new Documents(this);
        }

        public Documents Documents { get; private set; }

        public event HostDocumentEventHandler DocumentOpen { add { Opened += value; } remove { Opened -= value; } }

        public event HostDocumentCancelEventHandler DocumentBeforeSave { add { BeforeSave += value; } remove { BeforeSave -= value; } }

        public event HostDocumentCancelEventHandler DocumentBeforeClose { add { BeforeClose += value; } remove { BeforeClose -= value; } }

        public Document ActiveDocument { get { return ActiveOrThrow<Document>(); } }

        protected override HostDocument NewDocument()
        {
            return new Document();
        }

        /// <summary>
        /// A new document listing the lines found only in the original ("- ") and only in the
        /// revised document ("+ ").
        /// </summary>
        public Document CompareDocuments(Document OriginalDocument, Document RevisedDocument, WdCompareDestination Destination,
            WdGranularity Granularity, bool CompareFormatting, bool CompareCaseChanges, bool CompareWhitespace,
            bool CompareTables, bool CompareHeaders, bool CompareFootnotes, bool CompareTextboxes, bool CompareFields,
            bool CompareComments, bool CompareMoves, bool CompareEndnotes, string RevisedAuthor, bool IgnoreAllComparisonWarnings)
        {
            // Unlike Word, which builds a document of tracked revisions, this gives a plain list
            // of changed lines. Destination, Granularity and every Compare option are ignored.
            List<string> original = OriginalDocument.Text.Replace("\r", "").Split('\n').ToList();
            List<string> revised = RevisedDocument.Text.Replace("\r", "").Split('\n').ToList();
            IEnumerable<string> lines = original.Where(l => !revised.Contains(l)).Select(l => "- " + l)
                .Concat(revised.Where(l => !original.Contains(l)).Select(l => "+ " + l));
            return (Document)NewUnsavedDocument("Comparison " + OpenDocuments.Count, string.Join("\n", lines));
        }
    }

    public class Application : _Application
    {
    }
}
