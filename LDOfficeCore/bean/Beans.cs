using System.Collections.Generic;
using Newtonsoft.Json;

namespace LDOfficeCore.bean
{
    /// <summary>One version of a repository document.</summary>
    public class LDVersion
    {
        [JsonProperty("docId")]
        public long DocumentID { get; set; }

        public string Version { get; set; }

        public string FileVersion { get; set; }

        public string FileName { get; set; }

        /// <summary>The server's text "yyyy-MM-dd HH:mm:ss", optionally followed by " +HH".</summary>
        public string Date { get; set; }

        /// <summary>The size in bytes.</summary>
        public long FileSize { get; set; }
    }

    /// <summary>A language: its display name and its code.</summary>
    public class Locale
    {
        public Locale(string name, string code)
        {
            Name = name;
            Code = code;
        }

        public string Name { get; private set; }

        public string Code { get; private set; }

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>A repository folder.</summary>
    public class LDFolder
    {
        public long ID { get; set; }

        public long ParentID { get; set; }

        public string Name { get; set; }

        /// <summary>The folder's path from the root, filled in by the browser.</summary>
        [JsonIgnore]
        public string Path { get; set; }

        public override string ToString()
        {
            return Path ?? Name;
        }
    }

    /// <summary>Where and as whom the add-in logs in.</summary>
    public class Account
    {
        public Account(string url, string user, string password)
        {
            Url = url;
            User = user;
            Password = password;
        }

        public string Url { get; private set; }

        public string User { get; private set; }

        public string Password { get; private set; }
    }

    /// <summary>A document template and the attributes its documents carry.</summary>
    public class LDTemplate
    {
        public long ID { get; set; }

        public string Name { get; set; }

        public List<LDAttribute> Attributes { get; set; } = new List<LDAttribute>();

        public override string ToString()
        {
            return Name;
        }
    }

    /// <summary>A template attribute: its name, its type (string, integer or double) and whether it must be filled.</summary>
    public class LDAttribute
    {
        public string Name { get; set; }

        public string Type { get; set; }

        public bool Mandatory { get; set; }
    }
}
