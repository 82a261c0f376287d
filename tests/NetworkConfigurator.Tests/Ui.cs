using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows;
using Ixdalin.Praesensa.NetworkConfigurator.Gui;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace NetworkConfigurator.Tests
{
    /// <summary>
    /// Runs the program as its App does, on a test UI thread whose posted work is pumped by WaitFor.
    /// </summary>
    internal static class Ui
    {
        /// <summary>
        /// The process id in the folder name keeps separate test processes from sharing files.
        /// </summary>
        public static readonly string AppData = Path.Combine(Path.GetTempPath(), "netconf-tests-" + Process.GetCurrentProcess().Id);

        private static PumpContext s_context;

        static Ui()
        {
            // The simulated devices of these tests, and a private application-data folder.
            Directory.CreateDirectory(AppData);
            string devices = Path.Combine(AppData, "devices.xml");
            // GetManifestResourceStream returns null for an absent resource, so the copy below
            // would then throw.
            using (Stream resource = typeof(Ui).Assembly.GetManifestResourceStream("devices.xml"))
            using (Stream file = File.Create(devices))
            {
                resource.CopyTo(file);
            }
            Environment.SetEnvironmentVariable("OCA_STANDIN_DEVICES", devices);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", AppData);
        }

        public static App NewApp()
        {
            MessageBox.Shown.Clear();
            Window.ShowingDialog = null;
            s_context = new PumpContext();
            // Work the App posts to this context waits in the queue until WaitFor pumps it.
            SynchronizationContext.SetSynchronizationContext(s_context);
            return new App();
        }

        /// <summary>Pumps the UI thread's posted work until the condition holds or 20 s have passed.</summary>
        public static bool WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // Each pass pumps, checks and then sleeps 20 ms, so a condition met by queued work is
            // seen on the same pass.
            while (watch.ElapsedMilliseconds < 20000)
            {
                s_context.Pump();
                if (condition())
                {
                    return true;
                }
                Thread.Sleep(20);
            }
            return false;
        }

        private sealed class PumpContext : SynchronizationContext
        {
            private readonly ConcurrentQueue<Tuple<SendOrPostCallback, object>> _queue = new ConcurrentQueue<Tuple<SendOrPostCallback, object>>();

            /// <summary>
            /// Post only queues the callback; nothing runs until Pump.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) { _queue.Enqueue(Tuple.Create(d, state)); }

            public void Pump()
            {
                Tuple<SendOrPostCallback, object> work;
                // Drains the queue until it is empty, including work that callbacks post during
                // the drain.
                while (_queue.TryDequeue(out work))
                {
                    work.Item1(work.Item2);
                }
            }
        }
    }
}
