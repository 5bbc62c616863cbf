using Libs.Core;
using System.Threading;

namespace Libs.Threads
{
    /// <summary>
    /// Ticks "delay" ms after Start, then every "interval" ms, "repeatCount" ticks in all, and then
    /// stops by itself. Ticks are posted to the SynchronizationContext of the thread that called
    /// Start where it has one, else raised on the timer's own thread.
    /// </summary>
    public class ThreadTimer
    {
        public event Listener<ThreadTimer> onTicker;

        private int _delay;
        private int _interval;
        private int _repeatCount;
        private int _count;
        private Timer _timer;
        private SynchronizationContext _context;

        public ThreadTimer(int delay, int interval, int repeatCount)
        {
            _delay = delay;
            _interval = interval;
            _repeatCount = repeatCount;
        }

        public void Start()
        {
            _context = SynchronizationContext.Current;
            // This constructor hands the timer itself to the callback, which tells a tick of this
            // run from one of a run that was stopped.
            _timer = new Timer(__onTimer);
            _timer.Change(_delay, Timeout.Infinite);
        }

        /// <summary>
        /// Stops the timer and sets its count back, so the next Start waits the whole delay.
        /// </summary>
        public void Reset()
        {
            stop();
            _count = 0;
        }

        private void stop()
        {
            if (_timer != null)
            {
                _timer.Dispose();
                _timer = null;
            }
        }

        private void __onTimer(object timer)
        {
            if (_context != null)
            {
                _context.Post(__tick, timer);
            }
            else
            {
                __tick(timer);
            }
        }

        private void __tick(object timer)
        {
            if (timer != _timer)
            {
                return;
            }
            _count++;
            if (_count < _repeatCount)
            {
                _timer.Change(_interval, Timeout.Infinite);
            }
            else
            {
                stop();
            }
            if (onTicker != null)
            {
                onTicker(this);
            }
        }
    }
}
