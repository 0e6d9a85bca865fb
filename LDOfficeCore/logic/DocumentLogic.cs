using System.Collections.Generic;
using System.IO;
using System.Text;
using LDOfficeCore.bean;
using LDOfficeCore.Document;
using LDOfficeCore.util;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;

namespace LDOfficeCore.logic
{
    /// <summary>The repository calls the add-in makes, as one account.</summary>
    public class DocumentLogic
    {
        private static Logger log = LogManager.GetCurrentClassLogger();

        private readonly Account account;

        public DocumentLogic(Account account)
        {
            this.account = account;
        }

        private byte[] Call(string method, string call, byte[] body, params string[] query)
        {
            var parameters = new List<string> { "sid", SessionManager.GetSession(account) };
            parameters.AddRange(query);
            log.Debug("{0} {1}", method, call);
            return SessionManager.Send(account.Url, method, call, body, parameters.ToArray());
        }

        private T Get<T>(string call, params string[] query)
        {
            return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(Call("GET", call, null, query)));
        }

        private T Post<T>(string call, byte[] body, params string[] query)
        {
            return JsonConvert.DeserializeObject<T>(Encoding.UTF8.GetString(Call("POST", call, body, query)));
        }

        /// <summary>Whether the account is entitled to the Office add-in.</summary>
        public bool isOfficeAddinFeatureEnabled()
        {
            return (bool)Get<JObject>("feature/officeaddin")["enabled"];
        }

        /// <summary>
        /// Uploads the document's local file, with its comment, as its next version (the next major
        /// version when major is set) and returns the server's new record.
        /// </summary>
        public LDDocument commitNewVersion(LDDocument document, bool major)
        {
            byte[] content = File.ReadAllBytes(document.LocalFilename);
            WSDocument reply = Post<WSDocument>("checkin", content, "id", document.ID.ToString(),
                "major", major ? "true" : "false", "comment", document.Comment);
            return Util.copy(reply, null);
        }

        public void unlock(LDDocument document)
        {
            Call("POST", "unlock", null, "id", document.ID.ToString());
        }

        /// <summary>Stores the file as the document's PDF preview.</summary>
        public void uploadResource(long documentId, FileInfo file)
        {
            Call("POST", "resource", File.ReadAllBytes(file.FullName), "id", documentId.ToString());
        }

        /// <summary>The codes of the languages enabled on the server.</summary>
        public string[] GetLanguages()
        {
            return Get<string[]>("languages");
        }

        public WSDocument GetWSDocument(long documentId)
        {
            return Get<WSDocument>("document", "id", documentId.ToString());
        }

        /// <summary>The document's versions, newest first.</summary>
        public List<LDVersion> GetDocumentVersions(long documentId)
        {
            return Get<List<LDVersion>>("versions", "id", documentId.ToString());
        }

        /// <summary>Downloads a version of a document into the temp folder.</summary>
        public LDDocument GetVersionContent(LDDocument document, long documentId, string version, string fileName)
        {
            string localFilename = TempFileHandler.GetTempFilePathWithFileName(
                Path.GetFileNameWithoutExtension(fileName) + " (" + version + ")" + Path.GetExtension(fileName));
            File.WriteAllBytes(localFilename, Call("GET", "content", null, "id", documentId.ToString(), "version", version));
            LDDocument other = Util.copy(GetWSDocument(documentId), localFilename);
            other.Version = version;
            other.Path = document.Path;
            return other;
        }

        /// <summary>The subfolders of a folder; parent 0 gives the root folder.</summary>
        public List<LDFolder> GetFolders(long parentId)
        {
            return Get<List<LDFolder>>("folders", "parent", parentId.ToString());
        }

        public List<LDDocument> GetDocuments(long folderId)
        {
            return ToLDDocuments(Get<List<WSDocument>>("documents", "folder", folderId.ToString()));
        }

        /// <summary>The documents whose file name holds the text, in any folder.</summary>
        public List<LDDocument> FindDocuments(string name)
        {
            return ToLDDocuments(Get<List<WSDocument>>("search", "name", name));
        }

        private static List<LDDocument> ToLDDocuments(List<WSDocument> documents)
        {
            return documents.ConvertAll(d => Util.copy(d, null));
        }

        /// <summary>Checks the document out for this account and downloads it into the folder.</summary>
        public LDDocument CheckOutAndDownload(long documentId, string folder)
        {
            Call("POST", "checkout", null, "id", documentId.ToString());
            return Download(documentId, folder);
        }

        /// <summary>Downloads the document's current version into the folder, without a lock.</summary>
        public LDDocument Download(long documentId, string folder)
        {
            WSDocument document = GetWSDocument(documentId);
            string localFilename = Path.Combine(folder, document.fileName);
            File.WriteAllBytes(localFilename, Call("GET", "content", null, "id", documentId.ToString()));
            return Util.copy(document, localFilename);
        }

        /// <summary>Creates a document of that name in the folder from a local file; it is checked out to this account.</summary>
        public LDDocument CreateDocument(long folderId, string fileName, string localFilename)
        {
            WSDocument created = Post<WSDocument>("create", File.ReadAllBytes(localFilename),
                "folder", folderId.ToString(), "name", fileName);
            return Util.copy(created, localFilename);
        }

        public List<LDTemplate> GetTemplates()
        {
            return Get<List<LDTemplate>>("templates");
        }

        /// <summary>
        /// Sends the document's language, tags, custom ID, template and attribute values; a custom ID
        /// used by another document is refused with ServerException.DUPLICATE_CUSTOM_ID.
        /// </summary>
        public LDDocument UpdateProperties(LDDocument document)
        {
            var changes = new WSDocument
            {
                lang = document.Language,
                tags = document.Tags,
                customId = document.CustomID,
                templateId = document.TemplateID,
                attributes = document.ExtendedAttributes
            };
            WSDocument updated = Post<WSDocument>("update", Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(changes)),
                "id", document.ID.ToString());
            return Util.copy(updated, document.LocalFilename);
        }
    }
}
