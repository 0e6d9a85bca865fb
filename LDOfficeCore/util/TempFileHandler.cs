using System;
using System.IO;
using LDOfficeCore.constants;
using NLog;

namespace LDOfficeCore.util
{
    /// <summary>The add-in's temp folder: exported previews, pictures and compared versions.</summary>
    public static class TempFileHandler
    {
        private static Logger log = LogManager.GetCurrentClassLogger();

        private static string TempFolder
        {
            get { return Directory.CreateDirectory(Path.Combine(Constants.AppDataFolder, Constants.TEMP_FOLDER)).FullName; }
        }

        /// <summary>The path of a file of that name in the temp folder.</summary>
        public static string GetTempFilePathWithFileName(string fileName)
        {
            return Path.Combine(TempFolder, Path.GetFileName(fileName));
        }

        /// <summary>Deletes every file in the temp folder; a file still in use is logged and kept.</summary>
        public static void DeleteTempFiles()
        {
            foreach (string file in Directory.GetFiles(TempFolder))
            {
                try
                {
                    File.Delete(file);
                }
                catch (Exception e)
                {
                    log.Warn(e, "Unable to delete temp file {0}", file);
                }
            }
        }
    }
}
