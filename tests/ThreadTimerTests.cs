/*
 * Checks that a ThreadTimer started under a QueueContext posts its ticks to that context, so none
 * run until the test pumps the queue, and that ticking stops after two.
 */
using System.Threading;
using Libs.Threads;
using Xunit;

namespace UGUIExt.Tests
{
    public class ThreadTimerTests
    {
        [Fact]
        public void Ticks_ArePostedToTheStartingThread_RepeatCountTimes()
        {
            QueueContext context = new QueueContext();
            SynchronizationContext.SetSynchronizationContext(context);
            ThreadTimer timer = new ThreadTimer(20, 20, 2);
            int ticks = 0;
            timer.onTicker += t => ticks++;
            timer.Start();

            Thread.Sleep(100);
            // Even after 100 ms no tick has run, because the timer only posts ticks and nothing
            // runs them until RunNext.
            Assert.Equal(0, ticks);
            Assert.True(context.RunNext(3000));
            Assert.True(context.RunNext(3000));
            Assert.Equal(2, ticks);
            // No third item arrives within 200 ms, so the timer stopped after its second tick.
            Assert.False(context.RunNext(200));
        }
    }
}
