using System;

namespace Ixdalin.Omneo.Helpers.Tftp
{
    /// <summary>
    /// End of one read session of the TFTP server.
    /// </summary>
    public class TftpFinishedEventArgs : EventArgs
    {
        /// <summary>
        /// How a session ended.
        /// </summary>
        public enum TftpFinishedState
        {
            /// <summary>The client acknowledged the last block.</summary>
            NoError,
            /// <summary>The requested file is not on the server.</summary>
            FileNotFound,
            /// <summary>The client stopped answering.</summary>
            Timeout,
            /// <summary>The client sent an error packet or an illegal packet.</summary>
            TransferError,
            /// <summary>The server was torn down during the session.</summary>
            Aborted
        }

        public TftpFinishedEventArgs(string fileName, TftpFinishedState state)
        {
            this.FileName = fileName;
            this.State = state;
        }

        /// <summary>
        /// Name of the file the session read.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// How the session ended.
        /// </summary>
        public TftpFinishedState State { get; private set; }
    }
}
