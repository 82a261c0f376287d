using System;
using System.Collections.Generic;
using System.Threading;

namespace Ixdalin.Omneo.Helpers
{
    /// <summary>
    /// A pool of worker threads of its own that run queued methods in the order they were queued.
    /// Workers are started on demand up to the maximum; a pool of one runs the methods one at a
    /// time.
    /// </summary>
    public class ManagedThreadPool : BaseClass
    {
        /// <summary>
        /// A method run by the pool, with the arguments given to Execute.
        /// </summary>
        public delegate void MethodToInvoke(object[] args);

        /// <summary>
        /// Time a stopping worker gets to end by itself before Terminate aborts it.
        /// </summary>
        private const int TERMINATE_TIMEOUT = 1000;

        private readonly Queue<KeyValuePair<MethodToInvoke, object[]>> m_work = new Queue<KeyValuePair<MethodToInvoke, object[]>>();
        private readonly List<Thread> m_workers = new List<Thread>();
        private readonly int m_maxThreads;
        private int m_idleWorkers;
        private int m_busyWorkers;
        private bool m_terminating;

        /// <summary>
        /// Creates a pool of at most maxThreads workers.
        /// </summary>
        public ManagedThreadPool(int maxThreads)
            : this(maxThreads, 0)
        {
        }

        /// <summary>
        /// Creates a pool of at most maxThreads workers, of which minThreads start at once.
        /// </summary>
        public ManagedThreadPool(int maxThreads, int minThreads)
        {
            m_maxThreads = Math.Max(1, maxThreads);
            lock (m_work)
            {
                for (int i = 0; i < Math.Min(minThreads, m_maxThreads); i++)
                {
                    this.StartWorker();
                }
            }
        }

        /// <summary>
        /// Queues method to run on a worker with args.
        /// </summary>
        public void Execute(MethodToInvoke method, params object[] args)
        {
            lock (m_work)
            {
                if (m_terminating)
                {
                    return;
                }
                m_work.Enqueue(new KeyValuePair<MethodToInvoke, object[]>(method, args));
                if (m_idleWorkers == 0 && m_workers.Count < m_maxThreads)
                {
                    this.StartWorker();
                }
                Monitor.Pulse(m_work);
            }
        }

        /// <summary>
        /// True when no method is queued or running, so the pool can be stopped without cutting
        /// one off.
        /// </summary>
        public bool CanTerminate()
        {
            lock (m_work)
            {
                return m_work.Count == 0 && m_busyWorkers == 0;
            }
        }

        /// <summary>
        /// Drops the queued methods and stops the workers; a worker still running a method after
        /// TERMINATE_TIMEOUT is aborted.
        /// </summary>
        public void Terminate()
        {
            Thread[] workers;
            lock (m_work)
            {
                m_terminating = true;
                m_work.Clear();
                Monitor.PulseAll(m_work);
                workers = m_workers.ToArray();
                m_workers.Clear();
            }

            foreach (Thread worker in workers)
            {
                if (worker != Thread.CurrentThread && !worker.Join(TERMINATE_TIMEOUT))
                {
                    worker.Abort();
                }
            }
        }

        /// <summary>
        /// Stops the workers when the pool was not terminated before.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!Disposed && disposing && !m_terminating)
            {
                this.Terminate();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Starts one worker; called with m_work locked.
        /// </summary>
        private void StartWorker()
        {
            Thread worker = new Thread(this.RunWorker);
            worker.Name = "ManagedThreadPool worker";
            worker.IsBackground = true;
            m_workers.Add(worker);
            worker.Start();
        }

        /// <summary>
        /// Worker loop: takes the next queued method and runs it, until Terminate.
        /// </summary>
        private void RunWorker()
        {
            while (true)
            {
                KeyValuePair<MethodToInvoke, object[]> work;
                lock (m_work)
                {
                    m_idleWorkers++;
                    while (m_work.Count == 0 && !m_terminating)
                    {
                        Monitor.Wait(m_work);
                    }
                    m_idleWorkers--;
                    if (m_terminating)
                    {
                        return;
                    }
                    work = m_work.Dequeue();
                    m_busyWorkers++;
                }

                try
                {
                    work.Key(work.Value);
                }
                finally
                {
                    lock (m_work)
                    {
                        m_busyWorkers--;
                    }
                }
            }
        }
    }
}
