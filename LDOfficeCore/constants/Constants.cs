using System;
using System.IO;

namespace LDOfficeCore.constants
{
    /// <summary>The names the core library's parts share.</summary>
    public static class Constants
    {
        public const string APP_FOLDER = "SolviVo";
        public const string CONFIG_FILE = "DorneVo.config.xml";
        public const string DOCUMENT_CACHE_FOLDER = "DocumentCache";
        public const string TEMP_FOLDER = "Temp";

        /// <summary>The add-in's folder in the user's application-data folder.</summary>
        public static string AppDataFolder
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), APP_FOLDER); }
        }
    }
}
