using System.Collections;
using System.Threading;

namespace Ixdalin.PRAESENSA.LoggingApplication.Server
{
    /// <summary>
    /// A first-in first-out queue between threads: Dequeue waits for an item.
    /// </summary>
    internal class BlockingQueue
    {
        private readonly Queue queue = new Queue();

        public void Enqueue(object item)
        {
            lock (queue)
            {
                queue.Enqueue(item);
                Monitor.Pulse(queue);
            }
        }

        /// <summary>
        /// Returns the oldest item, or null when none came within the timeout (milliseconds).
        /// </summary>
        public object Dequeue(int timeout)
        {
            lock (queue)
            {
                if (queue.Count == 0)
                {
                    Monitor.Wait(queue, timeout);
                }
                return (queue.Count > 0) ? queue.Dequeue() : null;
            }
        }
    }
}
