using System.Collections.Generic;
using LDOfficeCore.bean;
using LDOfficeCore.Document;

namespace LDOfficeCore.util
{
    public static class Util
    {
        /// <summary>Maps the server's document record onto an LDDocument kept in the given local file.</summary>
        public static LDDocument copy(WSDocument document, string localFilename)
        {
            return new LDDocument
            {
                ID = document.docId,
                FileName = document.fileName,
                Extension = document.fileExtension,
                FolderID = document.folderId,
                Language = document.lang,
                Type = document.type,
                Comment = document.comment,
                Version = document.version,
                Revision = document.revision,
                CustomID = document.customId,
                Tags = document.tags,
                TemplateID = document.templateId,
                ExtendedAttributes = new Dictionary<string, string>(document.attributes ?? new Dictionary<string, string>()),
                LocalFilename = localFilename
            };
        }
    }
}
