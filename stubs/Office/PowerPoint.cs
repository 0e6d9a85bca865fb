// Stand-in for Microsoft PowerPoint (a host program): not a rebuild of it.
using System.Collections.Generic;
using Microsoft.Office.Core;
using OfficeStandIn;

namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpSaveAsFileType { ppSaveAsDefault = 11, ppSaveAsPDF = 32 }

    public enum PpFixedFormatType { ppFixedFormatTypeXPS = 1, ppFixedFormatTypePDF = 2 }

    public enum PpFixedFormatIntent { ppFixedFormatIntentScreen = 1, ppFixedFormatIntentPrint = 2 }

    public enum PpSlideLayout { ppLayoutTitle = 1, ppLayoutText = 2 }

    public class Presentation : HostDocument
    {
        public Presentation()
        {
            Slides = new Slides(this);
        }

        public MsoTriState Saved
        {
            get { return IsSaved ? MsoTriState.msoTrue : MsoTriState.msoFalse; }
            set { IsSaved = value == MsoTriState.msoTrue; }
        }

        public Slides Slides { get; private set; }

        public Application Application { get { return (Application)Host; } }

        /// <summary>
        /// FileFormat is ignored, so ppSaveAsPDF still writes the plain text file, unlike
        /// PowerPoint, which writes a PDF.
        /// </summary>
        public void SaveAs(string FileName, PpSaveAsFileType FileFormat, MsoTriState EmbedTrueTypeFonts)
        {
            SaveAs(FileName);
        }

        /// <summary>
        /// Writes a PDF even for ppFixedFormatTypeXPS.
        /// </summary>
        public void ExportAsFixedFormat(string Path, PpFixedFormatType FixedFormatType, PpFixedFormatIntent Intent)
        {
            ExportPdf(Path);
        }
    }

    public class Slides
    {
        private readonly Presentation presentation;
        private readonly List<Slide> slides = new List<Slide>();

        internal Slides(Presentation presentation)
        {
            this.presentation = presentation;
        }

        public int Count { get { return slides.Count; } }

        public Slide this[int index] { get { return slides[index - 1]; } }

        /// <summary>
        /// Layout is ignored. Slides live only in memory and are not written with the file, unlike
        /// PowerPoint.
        /// </summary>
        public Slide Add(int Index, PpSlideLayout Layout)
        {
            var slide = new Slide(presentation);
            slides.Insert(Index - 1, slide);
            return slide;
        }
    }

    public class Slide
    {
        internal Slide(Presentation presentation)
        {
            Shapes = new Shapes(presentation);
        }

        public Shapes Shapes { get; private set; }
    }

    public class Shapes : PictureShapes
    {
        internal Shapes(HostDocument document) : base(document)
        {
        }
    }

    public class View
    {
        private readonly _Application application;

        internal View(_Application application)
        {
            this.application = application;
        }

        /// <summary>The current slide of the active presentation: its first, or null when it has none.</summary>
        public object Slide
        {
            get
            {
                Slides slides = application.ActivePresentation.Slides;
                return slides.Count == 0 ? null : slides[1];
            }
        }
    }

    public class DocumentWindow
    {
        public View View { get; internal set; }
    }

    public class Presentations
    {
        private readonly _Application application;

        internal Presentations(_Application application)
        {
            this.application = application;
        }

        public Presentation Open(string FileName, MsoTriState ReadOnly)
        {
            return (Presentation)application.OpenFile(FileName, ReadOnly != MsoTriState.msoFalse);
        }
    }

    public class _Application : HostApplication
    {
        public _Application()
        {
            Presentations = new Presentations(this);
            ActiveWindow = new DocumentWindow { View = new View(this) };
        }

        public event HostDocumentEventHandler PresentationOpen { add { Opened += value; } remove { Opened -= value; } }

        public event HostDocumentCancelEventHandler PresentationBeforeSave { add { BeforeSave += value; } remove { BeforeSave -= value; } }

        /// <summary>
        /// Handlers here get a cancel flag, unlike PowerPoint's PresentationClose, which cannot
        /// cancel the close.
        /// </summary>
        public event HostDocumentCancelEventHandler PresentationClose { add { BeforeClose += value; } remove { BeforeClose -= value; } }

        public Presentations Presentations { get; private set; }

        public Presentation ActivePresentation { get { return ActiveOrThrow<Presentation>(); } }

        public DocumentWindow ActiveWindow { get; private set; }

        protected override HostDocument NewDocument()
        {
            return new Presentation();
        }
    }

    public class Application : _Application
    {
    }
}
