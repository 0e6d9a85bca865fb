// Replaces the SolviVo document server for trying and testing DorneVo: its stored records.
using System.Collections.Generic;

namespace SolviVoServer
{
    public class Folder
    {
        public long id;
        public long parentId;
        public string name;
    }

    public class Doc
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
        public Dictionary<string, string> attributes = new Dictionary<string, string>();
        public string comment;
        public string lockUser;
        public string date;
        public long fileSize;
    }

    public class Ver
    {
        public long docId;
        public string version;
        public string fileVersion;
        public string fileName;
        public string date;
        public long fileSize;
        public string comment;
        public string user;
    }

    public class Attr
    {
        public string name;
        public string type;
        public bool mandatory;
    }

    public class Template
    {
        public long id;
        public string name;
        public List<Attr> attributes = new List<Attr>();
    }

    /// <summary>Everything the server keeps, saved as db.json in the data folder.</summary>
    public class Db
    {
        public long nextId = 2;
        public List<Folder> folders = new List<Folder>();
        public List<Doc> documents = new List<Doc>();
        public List<Ver> versions = new List<Ver>();
    }
}
