using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using LDOfficeCore.bean;
using LDOfficeCore.constants;
using LDOfficeCore.form;
using NLog;

namespace LDOfficeCore.config
{
    /// <summary>
    /// The add-in's settings, kept in an XML file in the user's application-data folder.
    /// </summary>
    [XmlRoot("configuration")]
    public class ConfigXML
    {
        private static Logger log = LogManager.GetCurrentClassLogger();

        private static ConfigXML instance;

        /// <summary>The server's address, e.g. http://127.0.0.1:8080/.</summary>
        public string ServerUrl { get; set; } = "";

        public string User { get; set; } = "";

        /// <summary>Written to the file only when SavePassword is set.</summary>
        public string Password { get; set; } = "";

        public bool SavePassword { get; set; }

        /// <summary>Ask for a comment before each save of a new version.</summary>
        public bool AddCommentBeforeSave { get; set; }

        /// <summary>Show the properties form after a document is saved into the repository.</summary>
        public bool EditPropertiesAfterSave { get; set; }

        public bool ShouldSerializePassword()
        {
            return SavePassword;
        }

        public static string FilePath
        {
            get { return Path.Combine(Constants.AppDataFolder, Constants.CONFIG_FILE); }
        }

        /// <summary>
        /// The settings, read from the file on first use. When the file names a user but keeps no
        /// password, the first use asks for it.
        /// </summary>
        public static ConfigXML Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = Load();
                    if (!string.IsNullOrEmpty(instance.User) && string.IsNullOrEmpty(instance.Password))
                    {
                        string password;
                        var prompt = new InputForm(Constants.APP_FOLDER, "Password of " + instance.User + ":") { UseSystemPasswordChar = true };
                        if (prompt.ShowDialog(out password) == DialogResult.OK)
                        {
                            instance.Password = password;
                        }
                    }
                }
                return instance;
            }
        }

        private static ConfigXML Load()
        {
            try
            {
                if (File.Exists(FilePath))
                {
                    using (var reader = new StreamReader(FilePath))
                    {
                        return (ConfigXML)new XmlSerializer(typeof(ConfigXML)).Deserialize(reader);
                    }
                }
            }
            catch (Exception e)
            {
                log.Error(e, "Unable to read the settings from {0}", FilePath);
            }
            return new ConfigXML();
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            using (var writer = new StreamWriter(FilePath))
            {
                new XmlSerializer(typeof(ConfigXML)).Serialize(writer, this);
            }
        }

        public Account getAccount()
        {
            return new Account(ServerUrl, User, Password);
        }
    }
}
