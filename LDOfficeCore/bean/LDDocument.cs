using System.Collections.Generic;

namespace LDOfficeCore.bean
{
    /// <summary>
    /// A repository document as the add-in keeps it: the server's metadata plus the local file that
    /// Office has open.
    /// </summary>
    public class LDDocument
    {
        public long ID { get; set; }

        /// <summary>The file name in the repository, extension included.</summary>
        public string FileName { get; set; }

        public string Extension { get; set; }

        /// <summary>The local file that holds this document's content.</summary>
        public string LocalFilename { get; set; }

        /// <summary>The repository folder path the document was taken from.</summary>
        public string Path { get; set; }

        public long FolderID { get; set; }

        public string Language { get; set; }

        public string Type { get; set; }

        /// <summary>The comment sent with the next commit.</summary>
        public string Comment { get; set; }

        public string Version { get; set; }

        public string Revision { get; set; }

        public string CustomID { get; set; }

        /// <summary>The tags, separated by commas.</summary>
        public string Tags { get; set; }

        /// <summary>The template's ID, 0 for none.</summary>
        public long TemplateID { get; set; }

        /// <summary>The template attributes' values by attribute name.</summary>
        public Dictionary<string, string> ExtendedAttributes { get; set; } = new Dictionary<string, string>();
    }
}
