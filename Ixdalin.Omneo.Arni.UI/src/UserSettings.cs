namespace Ixdalin.Omneo.Arni.UI
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Security;

    /// <summary>
    /// Persistent window and splitter related settings. This class is serialized to
    /// and deserialized from Isolated Storage.
    /// </summary>
    public class UserSettings
    {
        /// <summary>
        /// A relative name inside the per-user, per-assembly isolated store. An assembly with a
        /// different identity will not find this file.
        /// </summary>
        const string FILENAME = "ArniConfigToolSettings.xml";
        /// <summary>
        /// Defaults used on first run or when the file cannot be read: a 900×700 window at
        /// (100,100), the splitter at 200, and WindowState Normal (its zero value).
        /// </summary>
        private Size m_windowSize = new Size(900, 700);
        private Point m_windowLocation = new Point(100, 100);
        private int m_splitterDistance = 200;
        /// <summary>
        /// XmlSerializer writes only public read/write properties, so each field here is saved
        /// through its property. A new setting needs both a getter and a setter.
        /// </summary>
        private FormWindowState m_windowState;

        /// <summary>
        /// Size of the main form.
        /// </summary>
        public Size WindowSize
        {
            get { return m_windowSize; }
            set { m_windowSize = value; }
        }

        /// <summary>
        /// Location of the main form.
        /// </summary>
        public Point WindowLocation
        {
            get { return m_windowLocation; }
            set { m_windowLocation = value; }
        }

        /// <summary>
        /// Window State of the main form.
        /// </summary>
        public FormWindowState WindowState
        {
            get { return m_windowState; }
            set { m_windowState = value; }
        }

        /// <summary>
        /// Splitter distance of the splitter between the device list on left
        /// and the network and device tab tabs on the right.
        /// </summary>
        public int SplitterDistance
        {
            get { return m_splitterDistance; }
            set { m_splitterDistance = value; }
        }

        /// <summary>
        /// Serialize this object to Isolated Storage.
        /// </summary>
        public void Store()
        {
            IsolatedStorageFile storageFile = null;
            IsolatedStorageFileStream stream = null;
            // Security and isolated-storage failures are swallowed, so settings can silently go
            // unsaved. Any other exception propagates once the finally has closed the files.
            try
            {
                // Get the file in Isolated Storage
                storageFile = IsolatedStorageFile.GetUserStoreForAssembly();
                // FileMode.Create overwrites any earlier file, so the last Store wins.
                stream =
                    new IsolatedStorageFileStream(FILENAME, FileMode.Create,
                                    FileAccess.Write, storageFile);

                // Serialize to XML
                XmlSerializer serializer = new XmlSerializer(typeof(UserSettings));
                serializer.Serialize(stream, this);
            }
            catch (SecurityException)
            {
            }
            catch (IsolatedStorageException)
            {
            }
            finally
            {
                // The stream is closed before the store that owns it.
                if (stream != null)
                    stream.Close();
                if (storageFile != null)
                    storageFile.Close();
            }
        }


        /// <summary>
        /// Returns a UserSettings object using the data in the XML file.
        /// </summary>
        public static UserSettings Load()
        {
            IsolatedStorageFile storageFile = null;
            IsolatedStorageFileStream stream = null;
            UserSettings returnValue = null;

            // A missing, inaccessible or malformed file yields the defaults. XmlSerializer reports
            // bad XML as InvalidOperationException. Other exceptions propagate.
            try
            {
                // Get the file in Isolated Storage
                storageFile = IsolatedStorageFile.GetUserStoreForAssembly();
                stream =
                    new IsolatedStorageFileStream(FILENAME, FileMode.Open,
                                        FileAccess.Read, storageFile);

                // Read it from file
                XmlSerializer serializer = new XmlSerializer(typeof(UserSettings));
                returnValue = (UserSettings)serializer.Deserialize(stream);
            }
            catch (FileNotFoundException)
            {
            }
            catch (SecurityException)
            {
            }
            catch (IsolatedStorageException)
            {
            }
            catch (System.InvalidOperationException)
            {
            }
            finally
            {
                if (stream != null)
                    stream.Close();
                if (storageFile != null)
                    storageFile.Close();
            }
            // Load therefore never returns null when it returns normally.
            if (returnValue == null)
                returnValue = new UserSettings();
            return returnValue;
        }
    }
}
