/*
 * Tests the timed and closed-state behaviour of BlockingQueue, and the in-order execution of a
 * one-thread ManagedThreadPool.
 */
using System;
using Ixdalin.Omneo.Helpers;
using Xunit;

public class QueueTests
{
    [Fact]
    public void DequeueThrowsOnTimeoutAndAfterClose()
    {
        BlockingQueue<byte[]> queue = new BlockingQueue<byte[]>();
        queue.Enqueue(new byte[] { 1 });

        Assert.Equal(new byte[] { 1 }, queue.Dequeue(100));
        // The queue is now empty, so the 100 ms wait ends in an exception, not a null.
        Assert.Throws<InvalidOperationException>(() => queue.Dequeue(100));
        queue.Close();
        // After Close, the untimed Dequeue throws instead of blocking forever.
        Assert.Throws<InvalidOperationException>(() => queue.Dequeue());
    }
}

public class ManagedThreadPoolTests
{
    [Fact]
    public void PoolOfOneRunsMethodsInOrderAndThenCanTerminate()
    {
        System.Collections.Generic.List<object> done = new System.Collections.Generic.List<object>();
        using (ManagedThreadPool pool = new ManagedThreadPool(1))
        {
            for (int i = 0; i < 5; i++)
            {
                pool.Execute(args => { System.Threading.Thread.Sleep(10); lock (done) done.Add(args[0]); }, i);
            }
            // Right after queueing five jobs of about 10 ms each, work is still pending, so the
            // pool cannot terminate yet.
            Assert.False(pool.CanTerminate());
            while (!pool.CanTerminate()) System.Threading.Thread.Sleep(10);
            pool.Terminate();
        }
        // With one worker the jobs run one after another, in the order they were queued.
        Assert.Equal(new object[] { 0, 1, 2, 3, 4 }, done.ToArray());
    }
}
