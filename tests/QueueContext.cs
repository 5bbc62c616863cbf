using System;
using System.Collections.Concurrent;
using System.Threading;

namespace UGUIExt.Tests
{
    /// <summary>
    /// Keeps what timers post to the test thread until the test runs it, as Unity's main thread
    /// runs it in its next frame.
    /// </summary>
    internal class QueueContext : SynchronizationContext
    {
        private readonly BlockingCollection<Action> _posted = new BlockingCollection<Action>();

        public override void Post(SendOrPostCallback callback, object state)
        {
            _posted.Add(() => callback(state));
        }

        /// <summary>
        /// Runs the next posted callback, waiting up to timeout ms for one; false when none came.
        /// </summary>
        public bool RunNext(int timeout)
        {
            Action action;
            if (!_posted.TryTake(out action, timeout))
            {
                return false;
            }
            action();
            return true;
        }
    }
}
