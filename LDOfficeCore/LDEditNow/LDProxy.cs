using System.IO;
using LDOfficeCore.Document;
using Newtonsoft.Json;

namespace LDEditNow.WSClient
{
    /// <summary>The descriptor that SolviVo's Edit Now function writes beside a downloaded document.</summary>
    public class EditNowFileDescriptor
    {
        /// <summary>The server's record of the document.</summary>
        public WSDocument document;
    }

    /// <summary>
    /// Recognises documents downloaded by Edit Now: each has a descriptor file beside it, named after
    /// it with ".solvivo" added, holding {"document":{"docId":..,"fileName":..,"fileExtension":..,"lang":..,"folderId":..}}.
    /// </summary>
    public static class LDProxy
    {
        public const string DESCRIPTOR_EXTENSION = ".solvivo";

        public static bool isSolvivoDocument(string path)
        {
            return !string.IsNullOrEmpty(path) && File.Exists(path + DESCRIPTOR_EXTENSION);
        }

        public static EditNowFileDescriptor EditNowDocFromDocPath(string path)
        {
            return JsonConvert.DeserializeObject<EditNowFileDescriptor>(File.ReadAllText(path + DESCRIPTOR_EXTENSION));
        }
    }
}
