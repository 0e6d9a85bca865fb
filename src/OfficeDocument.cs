/*
 * Wraps one Office automation object (a Word document, Excel workbook or PowerPoint presentation,
 * and for path lookup and saving also a Visio document or Project) and handles each operation with
 * runtime type tests on it. Built-in properties such as title, subject and comments are read and
 * filled through a DocumentProperties collection that getProperties fetches again on each call.
 * Saving, save-as, closing and PDF export call the matching interop method for each type. Many
 * failures are logged or shown in a message box instead of being thrown, so callers often get
 * empty strings, null or false instead of exceptions.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.PowerPoint;
using NLog;
using System;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Office.Interop.MSProject;
using Microsoft.Office.Interop.Word;
using DorneVo.Resources;

namespace DorneVo
{
    public class OfficeDocument
    {

        /// <summary>
        /// Typed as object because it may belong to any of the supported applications. It is set
        /// only by the constructor, so every method branches on its runtime type.
        /// </summary>
        private object document;
        /// <summary>
        /// Set by getProperties. For a wrapped object that is not Word, Excel or PowerPoint it
        /// stays null.
        /// </summary>
        private DocumentProperties properties;
        private static Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The object's type is not checked here. For an unsupported type the void methods do
        /// nothing, and GetPath and GetDocumentName return null.
        /// </summary>
        public OfficeDocument(object document)
        {
            this.document = document;

        }

        /// <summary>
        /// Fills Title from title and Subject from description only when the current value is
        /// empty, so existing metadata is kept. For example, a Title of "Budget" stays, while an
        /// empty Title takes the passed title. Needs a Word, Excel or PowerPoint document, because
        /// getProperties returns null for any other type.
        /// </summary>
        public void AddProperties(string title, string filename, string description)
        {
            DocumentProperties documentProperties = getProperties();
            Microsoft.Office.Core.DocumentProperty property = documentProperties["Title"];
            // The `as string` cast yields null for a non-string value, so such a value also counts
            // as empty and gets replaced.
            if (string.IsNullOrEmpty(property.Value as string))
            {
                property.Value = title;
            }
            property = documentProperties["Subject"];
            if (string.IsNullOrEmpty(property.Value as string))
            {
                property.Value = description;
            }
        }

        /// <summary>
        /// Shows the message as an error, then opens a save dialog on the desktop and writes the
        /// document to the chosen path with the application's SaveAs. If the dialog is cancelled,
        /// FileName is empty and the method returns without saving. Save errors are shown together
        /// with the exception text and are not rethrown.
        /// </summary>
        private void AskUserForLocalSave(string message)
        {
            MessageBox.Show(message, Messages.errorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);

            // Word's SaveAs takes every optional argument by ref, so one Missing.Value variable is
            // passed in each of those slots to keep the defaults.
            object missing = Missing.Value;
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = message;
            saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            saveFileDialog.OverwritePrompt = true;
            saveFileDialog.ShowDialog();
            // Boxed as object so it can be passed by ref to Word. Excel takes the same object by
            // value, and PowerPoint casts it back to string.
            object fileName = saveFileDialog.FileName;
            if (string.IsNullOrEmpty(saveFileDialog.FileName))
                return;

            if (document is Document)
            {
                try
                {
                    Document doc = (Document)document;
                    doc.SaveAs(ref fileName, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);

                }
                catch (Exception ex)
                {
                    MessageBox.Show(Messages.UNABLE_TO_SAVE_BUT_UPLOADING + ex);
                }
            }
            if (document is Workbook)
            {
                try
                {
                    Workbook workbook = (Workbook)document;
                    // xlNoChange keeps the workbook's current access mode, and the missing
                    // arguments keep Excel's defaults.
                    workbook.SaveAs(fileName, missing, missing,
                                    missing, missing, missing, XlSaveAsAccessMode.xlNoChange, missing,
                                    missing, missing, missing, Type.Missing);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(Messages.UNABLE_TO_SAVE_BUT_UPLOADING + ex);
                }

            }
            if (document is Presentation)
            {

                try
                {
                    Presentation presentation = (Presentation)document;
                    // Saves in PowerPoint's default format, and msoFalse leaves fonts unembedded.
                    presentation.SaveAs((string)fileName, PpSaveAsFileType.ppSaveAsDefault, MsoTriState.msoFalse);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(Messages.UNABLE_TO_SAVE_BUT_UPLOADING + ex);
                }


            }

        }

        /// <summary>
        /// Returns the document's full path from FullName. Word has no try, so its exceptions reach
        /// the caller. Excel, Visio and Project log the failure and return "". A PowerPoint failure
        /// is logged as a warning and falls through to the final null.
        /// </summary>
        public string GetPath()
        {
            string filename = "";

            if (document is Document)
            {
                return ((Document)document).FullName;
            }
            else if (document is Workbook)
            {
                try
                {
                    filename = ((Workbook)document).FullName;
                }
                catch (Exception ex)
                {
                    log.Error(ex, "Unable to get filename path");
                }
                return filename;
            }
            else if (document is Presentation)
            {
                try
                {
                    return ((Presentation)document).FullName;
                }
                catch (Exception e)
                {
                    log.Warn(e, "Exception accessing presentation info");
                }
            }
            else if (document is Microsoft.Office.Interop.Visio.Document)
            {
                try
                {
                    filename = ((Microsoft.Office.Interop.Visio.Document)document).FullName;
                }
                catch (Exception ex)
                {
                    log.Error(ex, "Unable to get filename path");
                }
                return filename;
            }
            else if (document is Project)
            {

                try
                {
                    filename = ((Project)document).FullName;
                }
                catch (Exception ex)
                {
                    log.Error(ex, "Unable to get filename path");
                }
                return filename;

            }

            // Reached for unsupported objects and for a presentation whose FullName threw.
            return null;

        }

        /// <summary>
        /// Covers Word, Excel and PowerPoint only, so Visio and Project objects get null. Only the
        /// Excel branch catches errors; it logs them and returns "".
        /// </summary>
        public string GetDocumentName()
        {
            string name = "";

            if (document is Document)
            {
                return ((Document)document).Name;
            }
            else if (document is Workbook)
            {
                try
                {
                    name = ((Workbook)document).Name;
                }
                catch (Exception ex)
                {
                    log.Error(ex, "Unable to get document name");
                }
                return name;
            }
            else if (document is Presentation)
            {
                return ((Presentation)document).Name;
            }
            return null;

        }

        /// <summary>
        /// Casts each application's BuiltInDocumentProperties COM object to the shared Office core
        /// collection type. The three checks are separate ifs, but a single object matches at most
        /// one of them.
        /// </summary>
        private DocumentProperties getProperties()
        {
            if (document is Document)
            {
                properties = (DocumentProperties)(
                    (Document)document).BuiltInDocumentProperties;

            }
            if (document is Workbook)
            {
                properties = (DocumentProperties)(
                    (Workbook)document).BuiltinDocumentProperties;
            }
            if (document is Presentation)
            {
                properties = (DocumentProperties)(
                    (Presentation)document).BuiltInDocumentProperties;
            }

            return properties;

        }

        /// <summary>
        /// Looks the property up by name in the built-in collection and returns its raw value, or
        /// null when no property object comes back.
        /// </summary>
        private object getProperty(string name)
        {
            Microsoft.Office.Core.DocumentProperty property = getProperties()[name];
            if (property == null)
            {
                return null;
            }
            return property.Value;
        }

        /// <summary>
        /// The direct string cast passes a null value through as null but throws if the stored
        /// value is not a string. The same holds for Subject and Title.
        /// </summary>
        public string Comments
        {
            get { return (string)getProperty("Comments"); }
        }

        public string Subject
        {
            get { return (string)getProperty("Subject"); }
        }

        public string Title
        {
            get { return (string)getProperty("Title"); }
        }

        /// <summary>
        /// Word receives the three arguments through ref locals, as its Close signature requires.
        /// Excel receives them by value. PowerPoint's Close takes no arguments, so they are ignored
        /// there. Errors are shown with the exception text and are not thrown.
        /// </summary>
        internal void Close(object saveChanges, object originalFormat, object routeDocument)
        {

            if (document is Document)
            {
                try
                {
                    object saveChangesRef = saveChanges;
                    object originalFormatRef = originalFormat;
                    object routeDocumentRef = routeDocument;
                    ((_Document)document).Close(ref saveChangesRef, ref originalFormatRef, ref routeDocumentRef);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(Messages.UNABLE_TO_SAVE_BUT_UPLOADING + ex);
                }
            }
            if (document is Workbook)
            {
                try
                {
                    ((Workbook)document).Close(saveChanges,
                                            originalFormat, routeDocument);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(Messages.UNABLE_TO_SAVE_BUT_UPLOADING + ex);
                }
            }
            if (document is Presentation)
            {
                try
                {
                    ((Presentation)document).Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(Messages.UNABLE_TO_SAVE_BUT_UPLOADING + ex);
                }
            }

        }

        /// <summary>
        /// Takes the name part of GetPath, so "C:\docs\plan.xlsx" gives "plan". A null path from
        /// GetPath gives null, and "" gives "".
        /// </summary>
        internal string GetFileNameWithoutExtension()
        {
            return Path.GetFileNameWithoutExtension(GetPath());
        }

        /// <summary>
        /// Word closes with wdDoNotSaveChanges. Excel gets false for SaveChanges and null for the
        /// file name. PowerPoint is first marked as saved and then closed. Visio and Project
        /// objects are left open.
        /// </summary>
        internal void CloseWithoutSaving()
        {

            //discard all pending changes
            if (document is Document)
            {
                Close(WdSaveOptions.wdDoNotSaveChanges, WdOriginalFormat.wdWordDocument, false);
            }

            if (document is Workbook)
            {
                Close(false, null, false);
            }

            if (document is Presentation)
            {
                if (((Presentation)document).Saved == MsoTriState.msoFalse)
                { // marked as saved, so PowerPoint closes it without writing the pending edits
                    ((Presentation)document).Saved = MsoTriState.msoTrue;
                }
                Close(null, null, null);
            }

        }

        /// <summary>
        /// Writes a PDF to filePath through each application's ExportAsFixedFormat. It returns
        /// false only when an export throws, after logging the error. An unsupported type writes
        /// nothing and still returns true.
        /// </summary>
        internal bool ExportTempPDF(string filePath)
        {
            try
            {
                if (document is Document)
                {
                    Document doc = (Document)document;
                    doc.ExportAsFixedFormat(filePath, WdExportFormat.wdExportFormatPDF);
                }

                if (document is Workbook)
                {
                    Workbook doc = (Workbook)document;
                    doc.ExportAsFixedFormat(XlFixedFormatType.xlTypePDF, filePath);
                }

                if (document is Presentation)
                {
                    Presentation doc = (Presentation)document;
                    // The screen intent produces output for on-screen viewing instead of print
                    // quality.
                    doc.ExportAsFixedFormat(filePath, PpFixedFormatType.ppFixedFormatTypePDF, PpFixedFormatIntent.ppFixedFormatIntentScreen);
                }
            }
            catch (Exception ex)
            {
                log.Error(ex, "OfficeDocument.LocalSavePDF Exception");
                return false;
            }
            return true;
        }



        /// <summary>
        /// Saves in place under the existing name and format. Project is saved through its
        /// application's FileSave command, which acts on the project active in that application.
        /// Failures are logged with their exception, and the user sees a message without the
        /// exception details.
        /// </summary>
        public void LocalSave()
        {
            if (document is Document)
            {
                try
                {
                    ((Document)document).Save();
                }
                catch (Exception e)
                {
                    log.Error(e, "OfficeDocument.LocalSave Word Exception");
                    MessageBox.Show(Messages.UNABLE_TO_SAVE_BUT_UPLOADING);
                }
            }
            if (document is Workbook)
            {
                try
                {
                    ((Workbook)document).Save();
                }
                catch (Exception e)
                {
                    log.Error(e, "OfficeDocument.LocalSave Excel Exception");
                    MessageBox.Show(Messages.UNABLE_TO_SAVE_BUT_UPLOADING);
                }
            }

            if (document is Presentation)
            {

                try
                {
                    ((Presentation)document).Save();
                }
                catch (Exception e)
                {
                    log.Error(e, "OfficeDocument.LocalSave PowerPoint Exception");
                    MessageBox.Show(Messages.UNABLE_TO_SAVE_BUT_UPLOADING);
                }
            }
            if (document is Microsoft.Office.Interop.Visio.Document)
            {

                try
                {
                    ((Microsoft.Office.Interop.Visio.Document)document).Save();
                }
                catch (Exception e)
                {
                    log.Error(e, "OfficeDocument.LocalSave Visio Exception");
                    MessageBox.Show(Messages.UNABLE_TO_SAVE_BUT_UPLOADING);
                }
            }

            if (document is Project)
            {

                try
                {
                    ((Project)document).Application.FileSave();
                }
                catch (Exception e)
                {
                    log.Error(e, "OfficeDocument.LocalSave MSProject Exception");
                    MessageBox.Show(Messages.UNABLE_TO_SAVE_BUT_UPLOADING);
                }
            }
        }
    }
}
