using System;
using NLog;
using Microsoft.Office.Core;
using Word = Microsoft.Office.Interop.Word;
using Excel = Microsoft.Office.Interop.Excel;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;
using Visio = Microsoft.Office.Interop.Visio;
using MSProject = Microsoft.Office.Interop.MSProject;

namespace LDOfficeCore
{
    /// <summary>The current Office application, and what the core library asks of it.</summary>
    public static class OfficeDocumentHelper
    {
        private static Logger log = LogManager.GetCurrentClassLogger();

        private static Word._Application wordApp;
        private static Excel._Application excelApp;
        private static PowerPoint._Application ppApp;
        private static Visio.IVApplication visioApp;
        private static MSProject._MSProject projectApp;

        /// <summary>While set, the add-in leaves a document's close alone.</summary>
        public static bool IgnoreClose { get; set; }

        public static void SetWordApp(Word._Application app)
        {
            wordApp = app;
        }

        public static void SetExcelApp(Excel._Application app)
        {
            excelApp = app;
        }

        public static void SetPpApp(PowerPoint._Application app)
        {
            ppApp = app;
        }

        public static void setVisioApp(Visio.IVApplication app)
        {
            visioApp = app;
        }

        public static void setProjectApp(MSProject._MSProject app)
        {
            projectApp = app;
        }

        /// <summary>Opens the file in the current application; null when it can't.</summary>
        public static object OpenDocument(string localFilename, bool readOnly)
        {
            try
            {
                if (wordApp != null) return wordApp.Documents.Open(localFilename, false, readOnly);
                if (excelApp != null) return excelApp.Workbooks.Open(localFilename, Type.Missing, readOnly);
                if (ppApp != null) return ppApp.Presentations.Open(localFilename, readOnly ? MsoTriState.msoTrue : MsoTriState.msoFalse);
                if (visioApp != null) return visioApp.Documents.OpenEx(localFilename, (short)(readOnly ? 2 : 0));
                if (projectApp != null && projectApp.FileOpen(localFilename, readOnly)) return projectApp.ActiveProject;
            }
            catch (Exception e)
            {
                log.Error(e, "Unable to open {0}", localFilename);
            }
            return null;
        }

        /// <summary>The current application's active document.</summary>
        public static object GetActiveDocument()
        {
            if (wordApp != null) return wordApp.ActiveDocument;
            if (excelApp != null) return excelApp.ActiveWorkbook;
            if (ppApp != null) return ppApp.ActivePresentation;
            if (visioApp != null) return visioApp.ActiveDocument;
            if (projectApp != null) return projectApp.ActiveProject;
            return null;
        }

        /// <summary>Whether the active document has unsaved changes.</summary>
        public static bool IsDocUpdated()
        {
            object document = GetActiveDocument();
            if (document is Word.Document) return !((Word.Document)document).Saved;
            if (document is Excel.Workbook) return !((Excel.Workbook)document).Saved;
            if (document is PowerPoint.Presentation) return ((PowerPoint.Presentation)document).Saved == MsoTriState.msoFalse;
            if (document is Visio.Document) return !((Visio.Document)document).Saved;
            if (document is MSProject.Project) return !((MSProject.Project)document).Saved;
            return false;
        }

        /// <summary>The local path of the active document.</summary>
        public static string GetActiveDocumentPath()
        {
            object document = GetActiveDocument();
            if (document is Word.Document) return ((Word.Document)document).FullName;
            if (document is Excel.Workbook) return ((Excel.Workbook)document).FullName;
            if (document is PowerPoint.Presentation) return ((PowerPoint.Presentation)document).FullName;
            if (document is Visio.Document) return ((Visio.Document)document).FullName;
            if (document is MSProject.Project) return ((MSProject.Project)document).FullName;
            return null;
        }

        /// <summary>Saves the active document locally under a new path, which it takes.</summary>
        public static void SaveActiveDocumentAs(string path)
        {
            object document = GetActiveDocument();
            object missing = Type.Missing;
            object fileName = path;
            if (document is Word.Document)
            {
                ((Word.Document)document).SaveAs(ref fileName, ref missing, ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
            }
            else if (document is Excel.Workbook)
            {
                ((Excel.Workbook)document).SaveAs(path, missing, missing, missing, missing, missing,
                    Excel.XlSaveAsAccessMode.xlNoChange, missing, missing, missing, missing, missing);
            }
            else if (document is PowerPoint.Presentation)
            {
                ((PowerPoint.Presentation)document).SaveAs(path, PowerPoint.PpSaveAsFileType.ppSaveAsDefault, MsoTriState.msoFalse);
            }
            else if (document is Visio.Document)
            {
                ((Visio.Document)document).SaveAs(path);
            }
            else if (document is MSProject.Project)
            {
                projectApp.FileSaveAs(path);
            }
        }
    }
}
