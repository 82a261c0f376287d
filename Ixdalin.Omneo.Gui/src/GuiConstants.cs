namespace Ixdalin.Omneo.Gui
{
    using System;
    using System.IO;

    /// <summary>
    /// Provide constants relating to the Gui project
    /// </summary>
    public sealed class GuiConstants
    {
        /// <summary>
        /// The folder name of the omneo's company for storing user settings
        /// </summary>
        private const string USER_DATA_COMPANY_DIRECTORY = "Ixdalin";
        
        /// <summary>
        /// The sub folder name of the omneo private settings
        /// </summary>
        private const string USER_DATA_OMNEO_SUBDIRECTORY = "OMNEO";
        
        /// <summary>
        /// Gets the user data folder and create it if it does not exist
        /// </summary>
        public static string UserDataFolder
        {
            // Each read rebuilds the path and checks the disk, and any error from creating the
            // folder reaches the caller.
            get
            {
                string dataFolderPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), USER_DATA_COMPANY_DIRECTORY, USER_DATA_OMNEO_SUBDIRECTORY);
                if (!Directory.Exists(dataFolderPath))
                {
                    // Also creates the company folder when it is missing, and does not throw if
                    // the folder already exists, so another process creating it after the check is
                    // harmless.
                    Directory.CreateDirectory(dataFolderPath);
                }

                return dataFolderPath;
            }
        }

        /// <summary>
        /// Prevents a default instance of the <see cref="GuiConstants"/> class from being created
        /// </summary>
        private GuiConstants()
        {
        }
    }
}
