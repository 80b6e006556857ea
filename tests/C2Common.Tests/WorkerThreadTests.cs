/*
 * Tests the worker thread base classes using subclasses that count calls. The worker calls
 * OnThreadStart once per start, then calls OnThreadLoop repeatedly, sleeping between calls, until
 * it returns false or Stop is called. The queued commands thread drains a shared queue in order,
 * and the simple thread runs a single action. Tests poll with WaitFor, which fails after ten
 * seconds instead of hanging.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using C2Common.Patterns;
using Xunit;

namespace C2Common.Tests
{
    public class WorkerThreadTests
    {
        class CCountingThread : C2WorkerThreadBase
        {
            /// <summary>
            /// Incremented with Interlocked because the worker thread writes these fields while the
            /// test thread reads them.
            /// </summary>
            public int Starts;
            public int Loops;
            /// <summary>
            /// -1 means OnThreadStart never ran. After a start it holds the loop count at that
            /// moment, for example 2 on a second start after two loops.
            /// </summary>
            public int LoopsAtLastStart = -1;
            /// <summary>
            /// int.MaxValue means loop until stopped. A smaller value makes OnThreadLoop return
            /// false on that loop, so the thread ends by itself.
            /// </summary>
            public int LoopsBeforeEnd = int.MaxValue;
            public readonly ManualResetEvent ThreeLoops = new ManualResetEvent(false);

            public CCountingThread(int iSleepTime) : base(iSleepTime) { }

            protected override void OnThreadStart()
            {
                LoopsAtLastStart = Loops;
                Interlocked.Increment(ref Starts);
            }

            protected override bool OnThreadLoop()
            {
                int n = Interlocked.Increment(ref Loops);
                // Set on exactly the third loop, so the test knows the loop is repeating before it
                // stops the thread.
                if (n == 3)
                {
                    ThreeLoops.Set();
                }
                return n < LoopsBeforeEnd;
            }
        }

        class CRecordingThread : CQueuedCommandsProcessingThread<int>
        {
            public readonly List<int> Processed = new List<int>();

            public CRecordingThread(CQueuedCommandsQueueT<int> queue) : base(queue, 10) { }

            /// <summary>
            /// Takes every queued item at once. The lock is needed because Count and the test read
            /// the list from another thread.
            /// </summary>
            protected override void ProcessQueue()
            {
                foreach (int command in m_queue.GetAllItems())
                {
                    lock (Processed)
                    {
                        Processed.Add(command);
                    }
                }
            }

            /// <summary>
            /// Always true, so only Stop ends this thread.
            /// </summary>
            protected override bool OnThreadLoop()
            {
                return true;
            }

            public int Count
            {
                get { lock (Processed) { return Processed.Count; } }
            }
        }

        static void WaitFor(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                // Fails after 10 seconds rather than waiting forever, polling every 5 ms.
                Assert.True(watch.ElapsedMilliseconds < 10000, "timed out");
                Thread.Sleep(5);
            }
        }

        [Fact]
        public void Worker_LoopsUntilStopped_AndStopWakesItFromItsSleep()
        {
            var thread = new CCountingThread(10);
            thread.Start();
            Assert.True(thread.ThreeLoops.WaitOne(10000));

            thread.Stop();

            Assert.False(thread.IsRunning());
            int nLoops = thread.Loops;
            // After Stop returns, the count stays the same across a 50 ms wait, so no loop runs
            // after Stop.
            Thread.Sleep(50);
            Assert.Equal(nLoops, thread.Loops);
            Assert.Equal(1, thread.Starts);
            // 0 shows that OnThreadStart ran before the first loop.
            Assert.Equal(0, thread.LoopsAtLastStart);

            // The thread sleeps 60 seconds between loops. Stop returning within 5 seconds shows it
            // wakes the thread instead of waiting out the sleep.
            var sleeper = new CCountingThread(60000);
            sleeper.Start();
            WaitFor(() => sleeper.Loops == 1);
            var watch = Stopwatch.StartNew();
            sleeper.Stop();
            Assert.True(watch.ElapsedMilliseconds < 5000);
            Assert.False(sleeper.IsRunning());
        }

        [Fact]
        public void Worker_EndsByItself_WhenLoopReturnsFalse_AndCanBeStartedAgain()
        {
            // With LoopsBeforeEnd 2, the second loop returns false and the thread ends. Raising
            // the limit to 4 and starting again continues the count from 2, so the thread ends
            // after two more loops.
            var thread = new CCountingThread(1) { LoopsBeforeEnd = 2 };
            thread.Start();
            WaitFor(() => !thread.IsRunning() && thread.Loops == 2);

            thread.LoopsBeforeEnd = 4;
            thread.Start();
            WaitFor(() => !thread.IsRunning() && thread.Loops == 4);
            Assert.Equal(2, thread.Starts);
            Assert.Equal(2, thread.LoopsAtLastStart);
        }

        [Fact]
        public void SimpleThread_RunsItsActionOnceOnAnotherThread()
        {
            int nRuns = 0;
            int nThreadId = 0;
            var thread = new C2WorkerThreadSimple(() =>
            {
                nThreadId = Thread.CurrentThread.ManagedThreadId;
                Interlocked.Increment(ref nRuns);
            });

            // Uses the Start overload that takes an apartment state.
            thread.Start(ApartmentState.Unknown);
            WaitFor(() => !thread.IsRunning() && nRuns > 0);
            // The extra wait gives a second run time to appear, so a count of 1 shows the action
            // is not repeated.
            Thread.Sleep(30);

            Assert.Equal(1, nRuns);
            Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, nThreadId);
        }

        [Fact]
        public void SimpleThread_StopWithTimeout_EndsAHangingAction()
        {
            // The action never returns, so only Stop with its 100 ms timeout can end the thread.
            var thread = new C2WorkerThreadSimple(() => Thread.Sleep(Timeout.Infinite));
            thread.Start();
            WaitFor(() => thread.IsRunning());

            thread.Stop(100);

            Assert.False(thread.IsRunning());
        }

        [Fact]
        public void QueuedCommandsThread_ProcessesCommandsInTheOrderAdded()
        {
            var queue = new CQueuedCommandsQueueT<int>();
            // Half the commands are queued before the thread starts and half after, so order is
            // checked across both.
            for (int i = 0; i < 50; ++i)
            {
                queue.Add(i);
            }
            var thread = new CRecordingThread(queue);
            thread.Start();
            for (int i = 50; i < 100; ++i)
            {
                queue.Add(i);
            }

            WaitFor(() => thread.Count == 100);
            thread.Stop();

            Assert.Equal(Enumerable.Range(0, 100), thread.Processed);
            // A further GetAllItems yields nothing, since processing took every item.
            Assert.Empty(queue.GetAllItems());
        }
    }
}
