using System;
using System.Threading;

namespace SydaVan.Core.Threading
{
    public partial class ThreadPoolWait : IDisposable
    {
        /// <summary>
        /// Gets the number of remaining work items.
        /// </summary>
        /// <value>The remaining work items.</value>
        public int RemainingWorkItems
        {
            get
            {
                // This value includes the extra unit that WaitOne restores after it returns.
                return workItemCount;
            }
        }

        private int workItemCount = 0;
        private int maxWorkItems = 0;
        private ManualResetEvent doneEvent;



        #region "Methods"
        #region "Construction"
        /// <summary>
        /// Creates an object to track the status of work items placed on the Thread Pool.
        /// </summary>
        /// 
        public ThreadPoolWait() : this(0) { }
        #endregion

        #region QueueUserWorkItem
        /// <summary>
        /// Queues a work item, and increments the WorkItem count.
        /// </summary>
        /// <param name="callback">A System.Threading.WaitCallback that represents the method to be executed.</param>
        public void QueueUserWorkItem(WaitCallback callback)
        {
            QueueUserWorkItem(callback, null);
        }

        /// <summary>
        ///  Queues a work item, and increments the WorkItem count.
        /// </summary>
        /// <param name="callback">A System.Threading.WaitCallback that represents the method to be executed.</param>
        /// <param name="state">An object containing data to be used by the method.</param>
        public void QueueUserWorkItem(WaitCallback callback, Object state)
        {
            CheckDisposed();

            // Zero means no limit on the number of items running at once.
            if (maxWorkItems != 0)
            {
                // Poll every 10 ms until a running item finishes and the count drops below the
                // limit. The caller's thread blocks for that whole time.
                while (workItemCount >= maxWorkItems)
                {
                    Thread.Sleep(10);
                }
            }

            var workItemState = new WorkItemState();
            workItemState.Callback = callback;
            workItemState.State = state;

            // Increment before queuing so the item is counted before it can run and decrement.
            Interlocked.Increment(ref workItemCount);
            ThreadPool.QueueUserWorkItem(new WaitCallback(HandleWorkItem), workItemState);
        }
        #endregion

        #region Wait
        /// <summary>
        /// Waits until all work has returned, infinite wait.
        /// </summary>
        /// <returns>Returns true when all work has returned.</returns>
        public bool WaitOne()
        {
            return WaitOne(Timeout.Infinite, false);
        }

        /// <summary>
        /// Waits until all work has returned.
        /// </summary>
        /// <param name="timeout">TimeSpan including number of milliseconds to wait.</param>
        /// <param name="exitContext">Exit the synchronization domain before waiting (only used if containing code has the Synchronization attribute)</param>
        /// <returns>Returns true when all work has returned, false otherwise.</returns>
        /// <remarks>Use this method if there is a requirement to interact with the user interface (thus the exitContext flag)</remarks>
        public bool WaitOne(TimeSpan timeout, bool exitContext)
        {
            // Convert the TimeSpan to milliseconds and call the main WaitOne.
            return WaitOne((int)timeout.TotalMilliseconds, exitContext);
        }

        /// <summary>
        /// Waits until all work has returned.
        /// </summary>
        /// <param name="millisecondsTimeout">Number of milliseconds to wait.</param>
        /// <param name="exitContext">Exit the synchronization domain before waiting (only used if containing code has the Synchronization attribute)</param>
        /// <returns>Returns true when all work has returned, false otherwise.</returns>
        /// <remarks>Use this method if there is a requirement to interact with the user interface (thus the exitContext flag)</remarks>
        public bool WaitOne(int millisecondsTimeout, bool exitContext)
        {
            bool isTheSignalSet;

            CheckDisposed();
            // Drop the extra unit the count holds outside a wait, so the count reaches zero and
            // sets doneEvent only once every queued item has finished and a caller is waiting.
            DecrementWorkItemCount();

            // Wait for the ShutdownEvent to be set.
            isTheSignalSet = doneEvent.WaitOne(millisecondsTimeout, exitContext);

            if (isTheSignalSet)
            {
                // Put back the extra unit that line 110 removed, then reset the event so the next
                // wait blocks until new work finishes.
                Interlocked.Increment(ref workItemCount);
                doneEvent.Reset();
            }
            else
            {
                // On timeout, restore the extra unit so that items still running cannot reach zero
                // and set the event while nobody is waiting.
                Interlocked.Increment(ref workItemCount);
            }

            return isTheSignalSet;
        }

        private void HandleWorkItem(Object state)
        {
            var workItemState = (WorkItemState)state;
            try
            {
                workItemState.Callback(workItemState.State);
            }
            finally
            {
                // This runs in finally so a callback that throws still releases its count.
                // Otherwise WaitOne would never be signalled.
                DecrementWorkItemCount();
            }
        }
        #endregion

        #region "Private methods"

        private void DecrementWorkItemCount()
        {
            // Whichever decrement reaches zero, whether from a work item or from WaitOne, sets the
            // event. The Interlocked call keeps decrements from thread-pool threads from being
            // lost.
            if (0 == Interlocked.Decrement(ref workItemCount))
            {
                doneEvent.Set();
            }
        }

        private void CheckDisposed()
        {
            // Dispose nulls doneEvent, so null marks the object as disposed.
            if (doneEvent == null)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }
        }
        #endregion
        #endregion

        #region "Interface Implementations"
        #region "IDisposable"
        /// <summary>
        /// Releases resource used by this object.
        /// </summary>
        public void Dispose()
        {
            if (doneEvent != null)
            {
                doneEvent.Close();
                doneEvent = null;
            }
        }
        #endregion
        #endregion


        internal class WorkItemState
        {
            public WaitCallback Callback;
            public object State;
        }
    }
}
