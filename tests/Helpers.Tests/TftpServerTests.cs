/*
 * Runs a TftpServer on a free loopback port and fetches a 70000-byte random image from it with the
 * tftp and curl command-line tools. Each test compares the received file, the finish state and,
 * for the plain client, the progress values. xUnit creates a new instance per test, so every test
 * gets its own server, handlers and temporary target file, and Dispose tears them down.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using Ixdalin.Omneo.Helpers.Tftp;
using Xunit;

public class TftpServerTests : IDisposable
{
    /// <summary>
    /// Port 0 lets the system choose a free port. The tests read the chosen port from
    /// LocalEndPoint.
    /// </summary>
    private readonly TftpServer m_server = new TftpServer(IPAddress.Loopback, 0);
    private readonly List<TftpFinishedEventArgs> m_finished = new List<TftpFinishedEventArgs>();
    private readonly List<int> m_progress = new List<int>();
    private readonly string m_target = Path.GetTempFileName();
    private readonly byte[] m_image = new byte[70000];

    public TftpServerTests()
    {
        // The fixed seed gives the same image bytes in every run.
        new Random(1).NextBytes(m_image);
        m_server.Initialize(10, 25);
        // The handlers are attached before any client runs, so no finish or progress event is
        // missed. Each appends to its list under a lock.
        m_server.SessionFinished += (s, e) => { lock (m_finished) m_finished.Add(e); };
        m_server.SessionProgress += (s, e) => { lock (m_progress) m_progress.Add(e.Progress); };
        m_server.AddData("image.bin", m_image);
    }

    public void Dispose()
    {
        m_server.Teardown();
        m_server.Dispose();
        File.Delete(m_target);
    }

    private string Run(string program, string arguments)
    {
        ProcessStartInfo info = new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
        using (Process process = Process.Start(info))
        {
            string output = process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd();
            process.WaitForExit();
            return output;
        }
    }

    private TftpFinishedEventArgs.TftpFinishedState WaitForFinish()
    {
        // Polls for up to 50 × 100 ms = 5 seconds. If no session has finished by then, indexing
        // m_finished[0] throws.
        for (int i = 0; i < 50 && m_finished.Count == 0; i++) System.Threading.Thread.Sleep(100);
        return m_finished[0].State;
    }

    [Fact]
    public void ServesFileToTftpClient()
    {
        Run("tftp", "127.0.0.1 " + m_server.LocalEndPoint.Port + " -m binary -c get image.bin " + m_target);

        Assert.Equal(m_image, File.ReadAllBytes(m_target));
        Assert.Equal(TftpFinishedEventArgs.TftpFinishedState.NoError, WaitForFinish());
        // Progress is reported at 25 percent steps.
        Assert.Equal(new[] { 25, 50, 75, 100 }, m_progress.ToArray());
    }

    [Fact]
    public void NegotiatesBlockSizeAndTransferSize()
    {
        // curl sends blksize and tsize; 70000 bytes in 1400-byte blocks end with an empty block
        Run("curl", "-s --tftp-blksize 1400 -o " + m_target + " tftp://127.0.0.1:" + m_server.LocalEndPoint.Port + "/image.bin");

        Assert.Equal(m_image, File.ReadAllBytes(m_target));
        Assert.Equal(TftpFinishedEventArgs.TftpFinishedState.NoError, WaitForFinish());
    }

    [Fact]
    public void AnswersMissingFileWithErrorPacket()
    {
        string output = Run("tftp", "127.0.0.1 " + m_server.LocalEndPoint.Port + " -m binary -c get missing.bin " + m_target);

        Assert.Contains("File not found", output);
        Assert.Equal(TftpFinishedEventArgs.TftpFinishedState.FileNotFound, WaitForFinish());
        // The finish event carries the requested name even though no such file was registered.
        Assert.Equal("missing.bin", m_finished[0].FileName);
    }
}
