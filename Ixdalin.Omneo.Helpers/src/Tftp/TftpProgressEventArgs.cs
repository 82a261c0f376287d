using System;

namespace Ixdalin.Omneo.Helpers.Tftp
{
    /// <summary>
    /// Progress of one read session of the TFTP server.
    /// </summary>
    public class TftpProgressEventArgs : EventArgs
    {
        public TftpProgressEventArgs(string fileName, int progress)
        {
            this.FileName = fileName;
            this.Progress = progress;
        }

        /// <summary>
        /// Name of the file being read.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Share of the file acknowledged by the client, in percent (0-100).
        /// </summary>
        public int Progress { get; private set; }
    }
}
