using System.Collections.Generic;

namespace LDOfficeCore.Document
{
    /// <summary>The server's document record, with the server's field names.</summary>
    public class WSDocument
    {
        public long docId;
        public long folderId;
        public string fileName;
        public string fileExtension;
        public string lang;
        public string type;
        public string version;
        public string fileVersion;
        public string revision;
        public string customId;
        public string tags;
        public long templateId;
        public Dictionary<string, string> attributes;
        public string comment;
        public string lockUser;
        public string date;
        public long fileSize;
    }
}
