using System;
using System.Collections.Generic;
using System.Threading;

namespace Ixdalin.Omneo.Helpers
{
    /// <summary>
    /// A first-in first-out queue between threads: Dequeue waits for an item. Once closed, a
    /// waiting or later Dequeue throws InvalidOperationException.
    /// </summary>
    /// <typeparam name="T">Type of the queued items.</typeparam>
    public class BlockingQueue<T>
    {
        private readonly Queue<T> m_queue = new Queue<T>();
        private bool m_closed;

        /// <summary>
        /// Gets a value indicating whether Close has been called.
        /// </summary>
        public bool Closed
        {
            get
            {
                lock (m_queue)
                {
                    return m_closed;
                }
            }
        }

        /// <summary>
        /// Adds an item and wakes one waiting reader.
        /// </summary>
        public void Enqueue(T item)
        {
            lock (m_queue)
            {
                m_queue.Enqueue(item);
                Monitor.Pulse(m_queue);
            }
        }

        /// <summary>
        /// Takes the oldest item, waiting as long as it takes.
        /// </summary>
        /// <exception cref="InvalidOperationException">The queue is or gets closed.</exception>
        public T Dequeue()
        {
            return this.Dequeue(Timeout.Infinite);
        }

        /// <summary>
        /// Takes the oldest item, waiting at most timeout milliseconds.
        /// </summary>
        /// <exception cref="InvalidOperationException">The time ran out or the queue is or gets closed.</exception>
        public T Dequeue(int timeout)
        {
            lock (m_queue)
            {
                while (m_queue.Count == 0)
                {
                    if (m_closed)
                    {
                        throw new InvalidOperationException("The queue is closed");
                    }
                    if (!Monitor.Wait(m_queue, timeout))
                    {
                        throw new InvalidOperationException("Timeout while waiting for an item");
                    }
                }
                return m_queue.Dequeue();
            }
        }

        /// <summary>
        /// Closes the queue and wakes every waiting reader.
        /// </summary>
        public void Close()
        {
            lock (m_queue)
            {
                m_closed = true;
                Monitor.PulseAll(m_queue);
            }
        }
    }
}
