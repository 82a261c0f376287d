/*
 * Passes format strings and their arguments to OcfHostInterface.LogInfo through one instance held
 * in a static field, and the private constructor stops callers from creating others.
 */
using Oca.HostInterface.Interfaces;

namespace Ixdalin.Tools.FirmwareUpdate.TftpUploadPlugin
{
    internal class Logger
    {
        private Logger()
        {
        }

        public static Logger Instance
        {
            get
            {
                return _singleton;
            }
        }
        public static void Log(string msg, params object[] args)
        {
            Instance.LogInternal(msg, args);
        }

        private void LogInternal(string msg, params object[] args)
        {
            OcfHostInterface.LogInfo(msg, args);
        }

        private static Logger _singleton = new Logger();
    }
}
