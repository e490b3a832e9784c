/*
 * Runs callbacks on the .NET thread pool and lets a caller block until every queued callback has
 * finished. A shared counter starts at one. Each queued item adds one before it is queued and
 * removes one when its callback returns, even by exception. WaitOne gives up the held unit, waits
 * for the count to reach zero, then takes the unit back. Dispose closes the event, after which
 * queueing or waiting throws ObjectDisposedException.
 */
#nullable disable
using System;
using System.Threading;

namespace SydaVan.Core.Threading
{
    public partial class ThreadPoolWait : IDisposable
    {
        /// <summary>
        /// Outstanding items plus the one unit held outside WaitOne; changed with Interlocked.
        /// </summary>
        private int workItemCount;
        private int maxConcurrency;
        private System.Threading.ManualResetEvent completedEvent;

        /// <summary>
        /// Includes the held unit, so an idle instance reports 1.
        /// </summary>
        public int RemainingWorkItems => this.workItemCount;

        public ThreadPoolWait()
            : this(0)
        { }

        /// <summary>
        /// maxConcurrency 0 queues without limit. The count starts at the one unit that WaitOne
        /// gives up.
        /// </summary>
        public ThreadPoolWait(int maxConcurrency)
        {
            this.maxConcurrency = maxConcurrency;
            this.workItemCount = 1;
            this.completedEvent = new ManualResetEvent(false);
        }

        public void QueueUserWorkItem( System.Threading.WaitCallback callback )
        {
            this.QueueUserWorkItem( callback, (object) null );
        }

        public void QueueUserWorkItem( System.Threading.WaitCallback callback, object state )
        {
            this.ThrowIfDisposed();
            if ( this.maxConcurrency != 0 )
            {
                // Polls every 10 ms, and the held unit counts toward the limit: with a limit of 4,
                // three outstanding items bring the count to 4, so a fourth item waits until one
                // of them finishes.
                while ( this.workItemCount >= this.maxConcurrency )
                    System.Threading.Thread.Sleep( 10 );
            }
            ThreadPoolWait.WorkItemState workItem = new ThreadPoolWait.WorkItemState();
            workItem.Callback = callback;
            workItem.State = state;
            // Counted before queueing, so a fast callback cannot decrement first and drop the
            // count to zero early.
            System.Threading.Interlocked.Increment( ref this.workItemCount );
            System.Threading.ThreadPool.QueueUserWorkItem( new System.Threading.WaitCallback( this.HandleWorkItem ), (object) workItem );
        }

        public bool WaitOne()
        {
            // -1 waits without a timeout.
            return this.WaitOne( -1, false );
        }

        public bool WaitOne( System.TimeSpan timeout, bool exitContext )
        {
            return this.WaitOne( (int) timeout.TotalMilliseconds, exitContext );
        }

        public bool WaitOne( int millisecondsTimeout, bool exitContext )
        {
            this.ThrowIfDisposed();
            // Releasing the held unit lets the count reach zero; with nothing outstanding it
            // reaches zero here and sets the event at once.
            this.DecrementWorkItem();
            bool signaled = this.completedEvent.WaitOne( millisecondsTimeout, exitContext );
            if ( signaled )
            {
                // Every job counted before the signal has finished here, so the held unit is taken
                // back and the event is cleared for the next batch.
                System.Threading.Interlocked.Increment( ref this.workItemCount );
                this.completedEvent.Reset();
            }
            else
            {
                // The unit is also restored on timeout, so the count stays balanced for a later
                // wait while items still run.
                System.Threading.Interlocked.Increment( ref this.workItemCount );
            }
            return signaled;
        }

        private void HandleWorkItem(object state)
        {
            ThreadPoolWait.WorkItemState workItem = (ThreadPoolWait.WorkItemState) state;

            try
            {
                workItem.Callback(workItem.State);
            }
            finally
            {
                // A throwing callback still counts as done, so a waiter is not left blocked.
                this.DecrementWorkItem();
            }
        }

        private void DecrementWorkItem()
        {
            // Only the step down to zero signals completion.
            if (Interlocked.Decrement(ref this.workItemCount) == 0)
                this.completedEvent.Set();
        }

        private void ThrowIfDisposed()
        {
            if (this.completedEvent == null)
                throw new System.ObjectDisposedException(this.GetType().FullName);
        }

        public void Dispose()
        {
            // Repeated calls return here; the null event is also what ThrowIfDisposed checks.
            if (this.completedEvent == null)
                return;
            completedEvent.Close();
            completedEvent = null;
        }

        /// <summary>
        /// Carries the callback and its state through the single object argument that ThreadPool
        /// passes to HandleWorkItem.
        /// </summary>
        internal class WorkItemState
        {
            public System.Threading.WaitCallback Callback;
            public object State;

            public WorkItemState()
            {
            }
        }
    }
}
