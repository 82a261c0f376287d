using System;
using System.Globalization;
using System.IO;
using System.Threading;

namespace Ixdalin.Omneo.Helpers
{
    /// <summary>
    /// Writes log messages to a file of its own, "prefix_yyyyMMdd_HHmmss.log" in the given folder,
    /// one time-stamped line each. Any thread may add messages; a writer thread of the logger
    /// does the disk work until Shutdown.
    /// </summary>
    public class FileLogger
    {
        private readonly BlockingQueue<string> m_messages = new BlockingQueue<string>();
        private readonly StreamWriter m_writer;
        private readonly Thread m_writerThread;

        /// <summary>
        /// Creates the folder when missing and opens a new log file in it.
        /// </summary>
        /// <param name="folder">Folder of the log files.</param>
        /// <param name="prefix">Start of the log file name.</param>
        public FileLogger(string folder, string prefix)
        {
            Directory.CreateDirectory(folder);
            string fileName = string.Format(CultureInfo.InvariantCulture, "{0}_{1:yyyyMMdd_HHmmss}.log", prefix, DateTime.Now);
            m_writer = new StreamWriter(Path.Combine(folder, fileName), true);
            m_writer.AutoFlush = true;

            m_writerThread = new Thread(this.WriteMessages);
            m_writerThread.Name = "FileLogger " + prefix;
            m_writerThread.IsBackground = true;
            m_writerThread.Start();
        }

        /// <summary>
        /// Queues one message, stamped with the current time, for the file.
        /// </summary>
        public void AddLogMessage(string message)
        {
            if (!m_messages.Closed)
            {
                m_messages.Enqueue(string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss.fff} {1}", DateTime.Now, message));
            }
        }

        /// <summary>
        /// Writes the messages still queued, then closes the file.
        /// </summary>
        public void Shutdown()
        {
            m_messages.Close();
            m_writerThread.Join();
            m_writer.Close();
        }

        /// <summary>
        /// Writer thread: runs until the queue is closed and empty.
        /// </summary>
        private void WriteMessages()
        {
            try
            {
                while (true)
                {
                    m_writer.WriteLine(m_messages.Dequeue());
                }
            }
            catch (InvalidOperationException)
            {
                // closed and drained
            }
        }
    }
}
