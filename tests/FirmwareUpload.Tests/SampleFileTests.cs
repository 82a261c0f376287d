/*
 * Finds test input files in the app domain's base directory.
 */
namespace FirmwareUpload.Tests
{
    internal static class TestFiles
    {
        public static string Folder
        {
            get { return System.AppDomain.CurrentDomain.BaseDirectory; }
        }
    }
}
