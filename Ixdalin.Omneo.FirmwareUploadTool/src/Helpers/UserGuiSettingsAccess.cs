using System;
using System.Drawing;
using System.IO;
using System.Security;
using System.Xml.Serialization;
using Ixdalin.Omneo.Gui;

namespace Ixdalin.Omneo.FirmwareUploadTool.Helpers
{
    /// <summary>
    /// The GUI settings of the last session, loaded from and stored to an XML file in the user data
    /// folder (or the file given to the constructor).
    /// </summary>
    public class UserGuiSettingsAccess
    {
        private readonly string m_fileName;

        public UserGuiSettingsAccess()
            : this(Path.Combine(GuiConstants.UserDataFolder, UserSettings.GUI_SETTINGS_FILE_NAME))
        {
        }

        public UserGuiSettingsAccess(string fileName)
        {
            m_fileName = fileName;
            Settings = new UserGuiSettings();
        }

        /// <summary>
        /// The settings last loaded or to be stored
        /// </summary>
        public UserGuiSettings Settings { get; private set; }

        /// <summary>
        /// Load the settings; a missing or unreadable file leaves the defaults.
        /// </summary>
        public void Load()
        {
            try
            {
                if (File.Exists(m_fileName))
                {
                    using (FileStream stream = new FileStream(m_fileName, FileMode.Open, FileAccess.Read))
                    {
                        Settings = (UserGuiSettings)new XmlSerializer(typeof(UserGuiSettings)).Deserialize(stream);
                    }
                }
            }
            catch (InvalidOperationException)
            {
                Settings = new UserGuiSettings();
            }
            catch (IOException)
            {
                Settings = new UserGuiSettings();
            }
        }

        /// <summary>
        /// Store the settings
        /// </summary>
        /// <returns>True if stored</returns>
        public bool Store()
        {
            bool stored = false;
            try
            {
                string folder = Path.GetDirectoryName(m_fileName);
                if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                using (FileStream stream = new FileStream(m_fileName, FileMode.Create, FileAccess.Write))
                {
                    new XmlSerializer(typeof(UserGuiSettings)).Serialize(stream, Settings);
                }
                stored = true;
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
            catch (SecurityException)
            {
            }
            return stored;
        }
    }

    /// <summary>
    /// The GUI settings kept between sessions
    /// </summary>
    public class UserGuiSettings
    {
        /// <summary>
        /// The firmware file chosen last
        /// </summary>
        public string FirmwareFileName { get; set; }

        /// <summary>
        /// The window location
        /// </summary>
        public Point WindowLocation { get; set; }

        /// <summary>
        /// The window size; empty means the default size
        /// </summary>
        public Size WindowSize { get; set; }
    }
}
