/*
 * Holds the startup settings of the upload tool (advanced mode, PSK identity, device names, model
 * ids and interface index) and writes them to or reads them from an XML file with XmlSerializer.
 * Program can build one from individual switches or load one from a file named with /o. Store and
 * Load serialize the same type, so a file written by Store can be read back by Load.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Ixdalin.Omneo.FirmwareUploadTool
{
    public class CommandLineOptions
    {
        public bool AdvancedMode
        {
            get { return m_bAdvancedMode; }
            set { m_bAdvancedMode = value; }
        }

        public string PskIdentity
        {
            get { return m_pskIdentity; }
            set { m_pskIdentity = value; }
        }

        public string[] DeviceNames
        {
            get { return m_deviceNames; }
            set { m_deviceNames = value; }
        }

        public ulong[] ModelIds
        {
            get { return m_modelIds; }
            set { m_modelIds = value; }
        }

        public int InterfaceIndex
        {
            get { return m_interfaceIndex; }
            set { m_interfaceIndex = value; }
        }

        public CommandLineOptions()
        {
            // XmlSerialize requires default constructor
        }

        /// <summary>
        /// Store method saves the content of this object in xml format to disk
        /// </summary>
        /// <param name="fileName"></param>
        public bool Store(string fileName)
        {
            // The result stays false for a null or empty file name and when a SecurityException is
            // raised; other exceptions, such as IOException or UnauthorizedAccessException, are
            // not caught and reach the caller.
            bool success = false;
            if (!string.IsNullOrEmpty(fileName))
            {
                FileStream fs = null;
                try
                {
                    // to store the settings
                    fs = new FileStream(fileName, FileMode.Create);
                    XmlSerializer formatter = new XmlSerializer(typeof(CommandLineOptions));
                    formatter.Serialize(fs, this);
                    success = true;
                }
                catch (System.Security.SecurityException) //no write access
                {
                }
                finally
                {
                    // Closing in finally releases the file handle even when serialization throws.
                    if (fs != null) fs.Close();
                }
            }
            return success;
        }

        /// <summary>
        /// Load method reads the content of the given xml file from disk
        /// to retrieve the last used settings of the Firmware Upload Tool
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static CommandLineOptions Load(string fileName)
        {
            // Null is returned whenever no usable file is found, so callers must check for it
            // before using the options.
            CommandLineOptions result = null;
            // Checking File.Exists first skips the stream setup for a missing file; if the file
            // disappears after the check, the FileNotFoundException catch still leaves the result
            // null.
            if (!string.IsNullOrEmpty(fileName) && File.Exists(fileName))
            {
                FileStream fs = null;
                try
                {
                    // to load the settings
                    fs = new FileStream(fileName, FileMode.Open);
                    XmlSerializer formatter = new XmlSerializer(typeof(CommandLineOptions));
                    // XmlSerializer reports malformed XML or an unexpected root element as
                    // InvalidOperationException, which the catch list below turns into a null
                    // result.
                    result = (CommandLineOptions)formatter.Deserialize(XmlReader.Create(fs));
                }
                catch (FileNotFoundException) { }
                catch (DirectoryNotFoundException) { }
                catch (PathTooLongException) { }
                catch (ArgumentException) { }
                catch (System.Security.SecurityException) { }
                catch (UnauthorizedAccessException) { }
                catch (IOException) { }
                catch (InvalidOperationException) { }
                finally
                {
                    // The stream is closed in finally on both the success path and every caught
                    // failure.
                    if (fs != null) fs.Close();
                }
            }
            return result;
        }

        // --------------------------------------------------------------------
        // private data items
        // --------------------------------------------------------------------
        private bool m_bAdvancedMode;
        private string m_pskIdentity;
        private string[] m_deviceNames;
        private ulong[] m_modelIds;
        private int m_interfaceIndex;
    }
}
