using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using NLog;
using LDOfficeCore;
using LDOfficeCore.bean;
using LDOfficeCore.config;
using LDOfficeCore.form;
using LDOfficeCore.form.Controls;
using LDOfficeCore.logic;
using LDOfficeCore.util;
using DorneVo.Resources;
using word=Microsoft.Office.Interop.Word;

namespace DorneVo
{
    /// <summary>
    /// This iis the main class for load/save operations.
    /// </summary>
    public class SolviVoAddIn
    {
        /// <summary>
        /// the logger
        /// </summary>
        private static Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// client cache storing locally downloaded files
        /// </summary>
        private IDocumentCache docCache;

        /// <summary>
        /// if we already checked the feature enabled on account
        /// </summary>
        private bool featureCheckPerformed;

        /// <summary>
        /// is the feature enabled on account
        /// </summary>
        private bool featureEnabled;

        /// <summary>
        /// directory browser
        /// </summary>
        private SolviVoFileBrowser fileBrowser;

        /// <summary>
        /// supported languages
        /// </summary>
        private List<Locale> locales;

        public SolviVoAddIn()
        {
            docCache = DocumentMemCache.GetInstance();
        }

        /// <summary>
        /// Opens the OpenForm form and , if a valid file is found, attempts to open
        /// that file through Office
        /// </summary>
        /// <returns></returns>
        public bool OpenFromLD(object hostApplication)
        {
            //before load, try to purge the document cache of non referenced files
            PurgeDocumentCache();

            if (!CheckFeatureEnabled()) return false;

            OpenForm form = GetOpenForm();
            log.Debug("OpenFromLD called");
            log.Debug("creating and showing the OpenForm control");
            form.ShowDialog();
            fileBrowser = form.FileBrowser;
            if (form.DialogResult == DialogResult.Cancel)
            {
                return false;
            }
            // Opened in read-only mode per the second argument; on failure the method still
            // returns true because the dialog was not cancelled.
            object operatedDocumentObj = OfficeDocumentHelper.OpenDocument(form.OpenedSolviVoFile.LocalFilename, true);
            if (operatedDocumentObj == null)
            {
                MessageBoxHandler.ShowInfo(Messages.info_filecantbeopened);
            }
            else
            {
                // if we get here, we have a valid document. Let's update the docCache
                LDDocument ldDocument = form.OpenedSolviVoFile;
                // Only successfully opened documents are cached, so a later save can find the
                // LDDocument by its local path and commit a new version instead of a save-as.
                docCache.Add(ldDocument);
            }
            return true;
        }

        public LDDocument GetPictureFromLD(object hostApplication)
        {
            if (!CheckFeatureEnabled()) return null;

            var pictureFormats = ".gif,.jpg,.jpeg,.png,.bmp,.eps";

            OpenForm form = GetOpenForm(pictureFormats, true);
            log.Debug("GetPictureFromLD called");
            log.Debug("creating and showing the OpenForm control");
            form.ShowDialog();
            fileBrowser = form.FileBrowser;
            
            if (form.DialogResult == DialogResult.Cancel) return null;

            // if we get here, we have a valid document
            return form.OpenedSolviVoFile;
        }

        /// <summary>
        /// Deletes files not referenced by the document cache from the document cache folder.
        /// </summary>
        private void PurgeDocumentCache()
        {
            // Runs before every open, so stale downloads from earlier sessions are removed before
            // new ones are added to the folder.
            FileUtil fu = new FileUtil();
            string path = fu.getDocumentCacheFolderPath();
            if (Directory.Exists(path))
            {
                int deleted = 0;
                string[] files = Directory.GetFiles(path);
                foreach (string file in files)
                {
                    // A cached file is kept even if no Office window has it open; only files with
                    // no cache entry count as orphans and are deleted.
                    if (!docCache.ContainsLocalFilename(file))
                    {
                        log.Debug("docCache does not reference {0}", file);
                        try
                        {
                            // A file still held open by Office throws here; the error is logged
                            // and the loop goes on, so one locked file never stops the purge.
                            File.Delete(file);
                            deleted++;
                        }
                        catch (Exception e)
                        {
                            log.Error(e, "ClearDocumentCache exception: ");
                        }
                    }
                }
                log.Debug("PurgeDocumentCache deleted {0} files", deleted);
            }
        }

        /// <summary>
        /// Performs a save back to the Enterprise Repository if the doc comes from a LD server
        /// </summary>
        /// <returns>false when the save failed and its error was shown; a save-as shows its own errors</returns>
        public bool SaveInLD(object hostApplication, object activeDocument)
        {
            return SaveInLD(hostApplication, activeDocument, false);
        }

        /// <summary>
        /// Performs a save back to the Enterprise Repository if the doc comes from a LD server
        /// </summary>
        /// <returns>false when the save failed and its error was shown; a save-as shows its own errors</returns>
        public bool SaveInLD(object hostApplication, object activeDocument, bool exportPDF)
        {
            log.Debug("SaveInLD called");
            OfficeDocument document = new OfficeDocument(activeDocument);
            try
            {
                string localFileName = document.GetPath();
                log.Debug("localFileName: " + localFileName);
                // The document's path decides the branch: a path found in the cache means it was
                // opened from the server and gets a new version, any other path goes to save-as.
                if (docCache.ContainsLocalFilename(localFileName))
                {
                    //it is an existing LD doc. Save in the local doc cache
                    document.LocalSave();
                    //retrieve the associated LDDocument
                    LDDocument localLdDocument = docCache.GetByLocalFilename(localFileName);
                    //save the document in the LD server
                    // Get an instance of the configuration (may prompt for password)
                    ConfigXML config = ConfigXML.Instance;
                    // Reading ConfigXML.Instance may prompt for a password, so this is done only
                    // after the local save has succeeded.
                    DocumentLogic documentLogic = new DocumentLogic(config.getAccount());

                    if (config.AddCommentBeforeSave)
                    {
                        string comment = null;
                        InputForm inputForm = new InputForm(Messages.addCommentTitle, Messages.addCommentText);
                        // If the user cancels the comment dialog the document keeps whatever
                        // comment it had before, and the commit still goes ahead.
                        if (inputForm.ShowDialog(out comment) == DialogResult.OK)
                        {
                            localLdDocument.Comment = comment;
                        }
                    }

                    // Commit the new file as new version
                    LDDocument commitReply = documentLogic.commitNewVersion(localLdDocument, SaveMajorVersion);

                    // Set the path information
                    commitReply.Path = localLdDocument.Path;
                    // Path and LocalFilename are copied from the cached entry onto the reply, so
                    // after the update below the cache still maps the same local file.
                    commitReply.LocalFilename = localLdDocument.LocalFilename;

                    // update the cache with the new metadata from the repository
                    docCache.Update(localLdDocument.ID, commitReply);

                    log.Debug("exportPDF: {0}", exportPDF);
                    // The PDF preview is uploaded under the ID of the version just committed; a
                    // failed export is logged inside ExportPDF and does not undo the commit.
                    if (exportPDF)
                    {
                        ExportPDF(document, config, localLdDocument);
                    }
                }
                else
                {
                    //it is not a SolviVo doc. SaveAs!
                    log.Debug("Document doesn't come from SolviVo");
                    // This save-as path runs the feature check itself; the branch above does not
                    // check the feature.
                    SaveAsInLD(hostApplication, activeDocument);
                }
                return true;
            }
            catch (Exception e1)
            {
                // Any failure, including one in the commit, is shown to the user and not rethrown,
                // so the caller always returns normally.
                log.Error(e1,"[SaveInLD] Error during save.");
                MessageBoxHandler.ShowError(Messages.error_duringsave + Environment.NewLine + "Error: " + e1.Message);
                return false;
            }
        }

        /// <summary>
        /// Creates and configures an instance of the OpenForm
        /// </summary>
        /// <returns></returns>
        private OpenForm GetOpenForm(string filter = null, bool isAddingPicture = false)
        {
            try
            {
                ConfigXML config = ConfigXML.Instance;
                log.Debug("SolviVoAddIn.GetOpenForm() filter: " + filter);
                OpenForm form = new OpenForm(config.getAccount(), fileBrowser, filter, isAddingPicture);
                return form;
            }
            catch (Exception e)
            {
                // Rethrowing with "throw e" resets the stack trace to this method.
                throw e;
            }
        }

        /// <summary>
        /// Creates and configures an instance of the SaveForm
        /// </summary>
        /// <returns></returns>
        private SaveForm GetSaveForm(object hostApp, OfficeDocument document)
        {
            try
            {
                ConfigXML config = ConfigXML.Instance;
                SaveForm form = new SaveForm(
                    config.getAccount(), document.GetFileNameWithoutExtension(),
                    fileBrowser);
                return form;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Performs a save back to the Enterprise Repository if the doc comes from a LD server
        /// </summary>
        /// <param name="hostApp"></param>
        /// <param name="activeDocument"></param>
        public void SaveAsInLD(object hostApp, object activeDocument)
        {
            log.Debug("SaveAsInLD called");

            // Returns quietly after the check has already shown its warning.
            if (!CheckFeatureEnabled()) return;

            try
            {
                OfficeDocument document = new OfficeDocument(activeDocument);
                string localFileName = document.GetPath();
                // Checked before the dialog, because after a save-as the document's path changes
                // and the old cache entry could no longer be found by the new path.
                bool onlineDoc = IsDocSavedOnline(activeDocument);
                log.Debug("first save from OS or saveAs from OS");

                SaveForm form = GetSaveForm(hostApp, document);
                DialogResult result = form.ShowDialog();
                log.Debug("DialogResult: {0}", result);
                fileBrowser = form.FileBrowser;
                
                if (result == DialogResult.Cancel)
                {
                    log.Debug("saveForm canceled, returning.");
                    // If the user cancels the SaveForm, return right away - don't even try
                    // to create the document in the server;
                    return;
                }

                log.Debug("form.OverwriteOpenedFile: {0}", form.OverwriteOpenedFile);
                // Choosing to overwrite the opened file turns this into a plain version commit on
                // the cached document, with the PDF choice carried over.
                if (form.OverwriteOpenedFile)
                {
                    SaveInLD(hostApp, activeDocument, form.SaveExportPDF);
                    return;
                }

                // A null FileMetaData after a non-cancel result means nothing was created on the
                // server, so no cache changes are made.
                if (form.FileMetaData != null)
                {
                    // Get an instance of the configuration (may prompt for password)
                    ConfigXML config = ConfigXML.Instance;

                    log.Debug("onlineDoc: {0}", onlineDoc);
                    if (onlineDoc)
                    {
                        log.Debug("Unlocking and removing from cache: " + localFileName);
                        // The old server document is unlocked and dropped from the cache so that
                        // its local path no longer routes saves to the old document.
                        UnlockAndRemove(localFileName);
                    }

                    //add the newly created doc to the client cache
                    LDDocument newDoc = form.FileMetaData;

                    //since we save locally, now we can populate the local filetree
                    newDoc.LocalFilename = document.GetPath();

                    // Update the doc cache with the new LD Document
                    log.Debug("Adding to document cache: " + newDoc.LocalFilename);
                    docCache.Add(newDoc);

                    //add folder to folder cache
                    IFolderCache folderCache = FolderCache.GetInstance(10);
                    folderCache.Add(form.SelectedFolder);

                    if (form.SaveExportPDF)
                    {
                        ExportPDF(document, config, newDoc);
                    }

                    // The EditProps form gets a null host application here.
                    if (config.EditPropertiesAfterSave)
                    {
                        EditProps editP = GetEditPropsForm(null, document);
                        editP.ShowDialog();
                    }
                }
            }
            catch (Exception exception)
            {
                log.Error(exception, "[SaveAsInLD] Error during save.");
                MessageBoxHandler.ShowError(Messages.error_duringsave + Environment.NewLine + "Error: " + exception.Message);
            }
        }

        private static void ExportPDF(OfficeDocument document, ConfigXML configXML, LDDocument savedDocument)
        {
            try
            {
                // A fixed temp file name is reused for every export, so an older preview is
                // deleted first to keep a stale file from being uploaded when the export does not
                // overwrite it.
                string tempFilePathWithFileName = TempFileHandler.GetTempFilePathWithFileName("exportedPreview.pdf");
                log.Debug("tempFilePathWithFileName: {0}", tempFilePathWithFileName);

                FileInfo fileInfo = new FileInfo(tempFilePathWithFileName);
                if (fileInfo.Exists)
                {
                    fileInfo.Delete();
                }

                // The upload only happens when the export reports success; on false nothing is
                // sent and no error is shown.
                bool success = document.ExportTempPDF(tempFilePathWithFileName);
                log.Debug("success: {0}", success);
                
                if (success)
                {
                    DocumentLogic documentLogic = new DocumentLogic(configXML.getAccount());
                    documentLogic.uploadResource(savedDocument.ID, fileInfo);
                }
            }
            catch (Exception exception)
            {
                // Errors are only logged here, so a failed preview never fails the save that
                // called this method.
                log.Error(exception , "[SaveAsInLD] Error saving renderedPreview");
            }
        }

        /// <summary>
        /// Performs a feature availability check on the user account
        /// </summary>
        /// <returns></returns>
        private bool CheckFeatureEnabled()
        {
            // A successful server call is made only once per instance; after an exception
            // featureCheckPerformed stays false, so the next call asks the server again.
            if (!featureCheckPerformed)
            {
                try
                {
                    ConfigXML config = ConfigXML.Instance;
                    DocumentLogic documentLogic = new DocumentLogic(config.getAccount());
                    bool enabled = documentLogic.isOfficeAddinFeatureEnabled();
                    featureCheckPerformed = true;
                    // featureEnabled is never set back to false, so once enabled it stays enabled
                    // for the life of this instance.
                    if (enabled) 
                        featureEnabled = true;
                }
                catch (Exception e)
                {
                    log.Error(e,"Error in CheckFeatureEnabled");
                    MessageBoxHandler.ShowError(Messages.error_connectingtoserver + Environment.NewLine + "Error: " + e.Message);
                }
            }

            // The warning is shown on every call while disabled, and also right after a connection
            // error has been shown.
            if (!featureEnabled)
            {
                MessageBoxHandler.ShowWarn(MessageBoxButtons.OK, Messages.warn_operationnotallowed);
            }
            return featureEnabled;
        }

        /// <summary>
        /// Called when the addin shuts down
        /// </summary>
        internal void OnShutdown()
        {
            ClearFSCache();
        }

        /// <summary>
        /// Purges the document cache and removes temp files
        /// </summary>
        internal void ClearFSCache()
        {
            FileUtil fu = new FileUtil();
            // Unlike PurgeDocumentCache this deletes every file in the folder, cached or not,
            // because the add-in is shutting down.
            ClearDocumentCache(fu.getDocumentCacheFolderPath());
            log.Info("Calling DeleteTempFiles");
            TempFileHandler.DeleteTempFiles();
        }

        /// <summary>
        /// Deletes files from the document cache folder (if the filesystem cache is active).
        /// </summary>
        /// <param name="path"></param>
        private void ClearDocumentCache(string path)
        {
            log.Debug("ClearDocumentCache: {0}", path);
            if (Directory.Exists(path))
            {
                int deleted = 0;
                string[] files = Directory.GetFiles(path);
                foreach (string file in files)
                {
                    try
                    {
                        // Files still locked are logged and skipped; the count in the log line
                        // covers only files actually deleted.
                        File.Delete(file);
                        deleted++;
                    }
                    catch (Exception e)
                    {
                        log.Error(e, "ClearDocumentCache exception: ");
                    }
                }
                log.Info("ClearDocumentCache deleted {0} files", deleted);
            }
        }

        /// <summary>
        /// Checks if selected Item was saved online
        /// </summary>
        /// <returns></returns>
        internal bool IsDocSavedOnline(object documentObj)
        {
            OfficeDocument document = new OfficeDocument(documentObj);
            string localFileName = document.GetPath();

            log.Debug("localFileName: " + localFileName);
            // Membership in the document cache is the only test of whether a document came from
            // the server; nothing is asked of the server.
            if (docCache.ContainsLocalFilename(localFileName))
            {
                log.Debug("IsDocSavedOnline return true");
                return true;
            }
            log.Debug("IsDocSavedOnline return FALSE");
            return false;
        }

        /// <summary>
        /// Unlocks the specified SolviVo document, and removes it from the LDDocument cache
        /// </summary>
        /// <param name="documentPath"></param>
        internal void UnlockAndRemove(String documentPath)
        {
            log.Debug("UnlockAndRemove called");
            try
            {
                log.Debug("First unlock the document then remove it from the cache");
                // The unlock is sent before the cache entry is removed, because the LDDocument is
                // read from the cache to make that call.
                if (docCache.ContainsLocalFilename(documentPath))
                {
                    LDDocument ldDocument = docCache.GetByLocalFilename(documentPath);
                    ConfigXML config = ConfigXML.Instance;
                    DocumentLogic documentLogic = new DocumentLogic(config.getAccount());
                    log.Debug("ldDocument.FileName: " + ldDocument.FileName);
                    // If the unlock throws, the entry stays in the cache and the error is shown as
                    // a save error.
                    documentLogic.unlock(ldDocument);
                    log.Debug("Completed the unlock of the document");

                    log.Debug("Trying to remove from the cache: " + documentPath);
                    docCache.RemoveByLocalFilename(documentPath);
                }
                else
                {
                    log.Warn("Document {0} not found in the cache, Unable To Remove", documentPath);
                }
            }
            catch (Exception exception)
            {
                log.Error(exception, "[UnlockAndRemove] exception");
                MessageBoxHandler.ShowError(Messages.error_duringsave + Environment.NewLine + "Error: " + exception.Message);
            }
        }

        /// <summary>
        /// Associates a localFilename with an LDDocument 
        /// </summary>
        /// <param name="ldDocument"></param>
        internal void AddDocToCache(LDDocument ldDocument)
        {
            docCache.Add(ldDocument);
        }

        /// <summary>
        /// Performs the edit properties action
        /// </summary>
        /// <param name="hostApp"></param>
        /// <param name="activeDocument"></param>
        internal void EditProperties(object hostApp, object activeDocument)
        {
            log.Debug("EditProperties called");
            bool onlineDoc = IsDocSavedOnline(activeDocument);
            if (onlineDoc)
            {
                // Get the active document        
                OfficeDocument document = new OfficeDocument(activeDocument);
                log.Debug("Open the editform");
                EditProps form = GetEditPropsForm(hostApp, document);
                form.ShowDialog();
            }
            else
            {
                log.Debug("Doc seems not coming from LD server");
                MessageBoxHandler.ShowInfo(MessageBoxButtons.OK, Messages.info_docnotfromld);
            }
        }

        /// <summary>
        /// Creates and configures an instance of the EditProps form
        /// </summary>
        /// <returns></returns>
        private EditProps GetEditPropsForm(object hostApp, OfficeDocument document)
        {
            try
            {
                log.Debug("document: " + document);
                ConfigXML config = ConfigXML.Instance;
                DocumentLogic logic = new DocumentLogic(config.getAccount());

                // The language list is loaded once and kept in the locales field for later forms.
                List<Locale> locales = GetEnabledLanguages(logic);

                EditProps form = new EditProps(logic, document, locales);

                return form;
            }
            catch (Exception e)
            {
                log.Error(e, "Exception in GetEditPropsForm");
                throw e;
            }
        }

        private List<Locale> GetEnabledLanguages(DocumentLogic dl)
        {
            // Maps language codes to display names; a code the server returns that is not in this
            // table is shown by its raw code.
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("standard", "standard");
            dic.Add("en", "English");
            dic.Add("de", "German");
            dic.Add("es", "Spanish");
            dic.Add("it", "Italian");
            dic.Add("fr", "French");
            dic.Add("nl", "Dutch");
            dic.Add("zh", "Chinese");
            dic.Add("no", "Norwegian");
            dic.Add("pt_BR", "Brazilian");
            dic.Add("da", "Danish");
            dic.Add("sv", "Swedish");
            dic.Add("ja", "Japanese");
            dic.Add("ru", "Russian");
            dic.Add("ar", "Arabic");
            dic.Add("hu", "Hungarian");
            dic.Add("tr", "Turkish");
            dic.Add("el", "Greek");
            dic.Add("cs", "Czech");
            dic.Add("ko", "Korean");
            dic.Add("pt", "Portoguese");
            dic.Add("fa", "Persian");

            // An empty list is treated like null, so an empty result is fetched again on the next
            // call.
            if (locales == null || locales.Count == 0)
            {
                locales = new List<Locale>();

                string[] sl = null;
                try
                {
                    sl = dl.GetLanguages();
                }
                catch (Exception e)
                {
                    // A failure to get languages is logged only at debug level and falls through
                    // to the full built-in list below.
                    log.Debug(e, "Exception getting languages");
                }
                if (sl != null && sl.Length != 0)
                {
                    foreach (string s in sl)
                    {
                        Locale l = new Locale(s, s);
                        if (dic.ContainsKey(s))
                        {
                            l = new Locale(dic[s], s);
                        }
                        locales.Add(l);
                    }
                }
                else
                {
                    // With no languages from the server, every entry in the table is offered,
                    // including "standard".
                    foreach (string s in dic.Keys)
                    {
                        Locale l = new Locale(dic[s], s);
                        locales.Add(l);
                    }
                }
            }

            return locales;
        }

        public bool SaveMajorVersion { get; set; }

        /// <summary>
        /// Clearing the browser makes the next open or save form start from a fresh browser instead
        /// of the last one used.
        /// </summary>
        internal void ResetFilebrowser()
        {
            fileBrowser = null;
        }

        internal void CompareVersion(object hostApp, object activeDocument)
        {
            log.Debug("CompareVersion called");
            bool onlineDoc = IsDocSavedOnline(activeDocument);
            if (onlineDoc)
            {
                // Get the active document        
                OfficeDocument document = new OfficeDocument(activeDocument);
                log.Debug("Open the VersionSelectForm");
                VersionSelect form = GetVersionSelectForm(hostApp, document);
                DialogResult result = form.ShowDialog();
                if (result == DialogResult.Cancel) return;

                LDVersion selectedVersion = form.selectedVersion;
                string localFileName = document.GetPath();
                // The document is known to be cached by the check above, so this lookup finds an
                // entry for the same path.
                LDDocument localLdDocument = docCache.GetByLocalFilename(localFileName);
                // Comparing a version with itself would show no changes, so the user is told and
                // no download is made.
                if (localLdDocument.Version == selectedVersion.Version)
                {
                    MessageBoxHandler.ShowInfo(MessageBoxButtons.OK, Messages.info_version_same);
                }
                else {
                    try
                    {
                        ConfigXML config = ConfigXML.Instance;
                        DocumentLogic documentLogic = new DocumentLogic(config.getAccount());
                        // Get a local version of the selected version
                        LDDocument otherVersion = documentLogic.GetVersionContent(
                            localLdDocument, selectedVersion.DocumentID, selectedVersion.Version, selectedVersion.FileName);
                        
                        word.Document localDoc = (word.Document)activeDocument;
                        // The selected version is downloaded and opened as a second Word document;
                        // the active document stays open as the revised side of the comparison.
                        word.Document remoteDoc = (word.Document)OfficeDocumentHelper.OpenDocument(otherVersion.LocalFilename, false);
                        
                        word.Application wordApp = (word.Application)hostApp;

                        // The older server version is the original and the active document the
                        // revised one, so the user's current text shows as the changes; the result
                        // goes into a new document.
                        wordApp.CompareDocuments(remoteDoc,
                            localDoc,
                            word.WdCompareDestination.wdCompareDestinationNew,
                            word.WdGranularity.wdGranularityWordLevel,
                            true, true, //filter 
                            true, true, true, true, true, //flags comments, deleted, forded, headers, lowercase
                            true, true, true, true, "", false);
                        
                    }
                    catch (Exception e)
                    {
                        log.Error(e, "Exception during comparison");
                        // Unlike the save methods, this rethrows to the caller after logging, so
                        // no message box is shown here.
                        throw e;
                    }
                }
            }
            else
            {
                MessageBoxHandler.ShowInfo(MessageBoxButtons.OK, Messages.info_docnotfromld);
            }

        }

        private VersionSelect GetVersionSelectForm(object hostApp, OfficeDocument document)
        {
            try
            {
                log.Debug("document: " + document);
                ConfigXML config = ConfigXML.Instance;
                DocumentLogic logic = new DocumentLogic(config.getAccount());

                VersionSelect form = new VersionSelect(logic, document);

                return form;
            }
            catch (Exception e)
            {
                log.Error(e, "Exception in GetVersionSelectForm");
                throw e;
            }
        }
    }
}
