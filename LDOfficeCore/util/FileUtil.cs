using System.IO;
using LDOfficeCore.constants;

namespace LDOfficeCore.util
{
    public class FileUtil
    {
        /// <summary>The folder that holds the documents opened from the repository; made when missing.</summary>
        public string getDocumentCacheFolderPath()
        {
            return Directory.CreateDirectory(Path.Combine(Constants.AppDataFolder, Constants.DOCUMENT_CACHE_FOLDER)).FullName;
        }
    }
}
