/*
 * Drives Tip's rollover tips through Unity pointer events and records each open and close that the
 * render receives. The static constructor shortens Tip's two delays and registers a prefab under
 * the name that SetTip is given. Each test installs a QueueContext as the synchronization context,
 * so timer ticks wait in a queue and run only when the test calls RunNext. The test can therefore
 * check both when and in what order the tip opens and closes. The render's log is static and
 * shared, so it is cleared before each test.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace UGUIExt.Tests
{
    public class TipTests
    {
        public class LogTipRender : AbstractTipRender
        {
            // Static, since Tip opens the copy it makes of the prefab.
            public static readonly ConcurrentQueue<string> Log = new ConcurrentQueue<string>();

            public override void Open(GameObject target, object data)
            {
                // The entry joins the target's name with the tip data, so tests can see which data
                // reached the render.
                Log.Enqueue("open " + target.name + " " + data);
            }

            public override void Close()
            {
                Log.Enqueue("close");
            }
        }

        static TipTests()
        {
            // The test host and these tests block pool threads that Unity's main thread would not,
            // and a starved pool runs the timers' ticks late and out of order.
            ThreadPool.SetMinThreads(8, 8);
            // The tests compare these delays against a stopwatch in milliseconds, so short values
            // keep them fast.
            Tip.Ticker_Open = 100;
            Tip.Ticker_Close = 400;
            GameObject prefab = new GameObject("LogTipRender");
            prefab.AddComponent<LogTipRender>();
            // The key matches the render name passed to SetTip as its third argument.
            Resources.Add("LogTipRender", prefab);
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so each test pumps its own queue.
        /// </summary>
        private readonly QueueContext _frames = new QueueContext();

        public TipTests()
        {
            LogTipRender.Log.Clear();
        }

        private static void Roll<T>(GameObject target, ExecuteEvents.EventFunction<T> functor) where T : IEventSystemHandler
        {
            // Execute calls the functor on each component of the target that implements T, which
            // here means Tip's pointer handlers.
            ExecuteEvents.Execute(target, new PointerEventData(), functor);
        }

        [Fact]
        public void Rollover_OpensAfterTickerOpen_AndClosesByItselfAtTickerClose()
        {
            SynchronizationContext.SetSynchronizationContext(_frames);
            GameObject target = new GameObject("sword");
            Tip.SetTip(target, "old", "LogTipRender");
            // The open entry later shows "+5 attack", so a second SetTip on the same target
            // replaces the first tip's data.
            Tip.SetTip(target, "+5 attack", "LogTipRender");
            Stopwatch watch = Stopwatch.StartNew();
            Roll(target, ExecuteEvents.pointerEnterHandler);
            // Entering opens nothing at once, because the open waits for a tick posted to _frames.
            Assert.Empty(LogTipRender.Log);

            Assert.True(_frames.RunNext(3000));
            // The 10 ms slack lets a tick that fires slightly early still pass.
            Assert.True(watch.ElapsedMilliseconds >= Tip.Ticker_Open - 10);
            Assert.Equal(new[] { "open sword +5 attack" }, LogTipRender.Log);
            Assert.True(_frames.RunNext(3000));
            // The close comes with no pointer exit, at least about Ticker_Close after the same
            // stopwatch start.
            Assert.True(watch.ElapsedMilliseconds >= Tip.Ticker_Close - 10);
            Assert.Equal(new[] { "open sword +5 attack", "close" }, LogTipRender.Log);
            Tip.RemoveTip(target);
        }

        [Fact]
        public void RolloutDisableAndRemoveTip_CloseAtOnce_AndStopTheTimers()
        {
            SynchronizationContext.SetSynchronizationContext(_frames);
            GameObject target = new GameObject("shield");
            Tip.SetTip(target, "+3 defence", "LogTipRender");
            Roll(target, ExecuteEvents.pointerEnterHandler);
            Roll(target, ExecuteEvents.pointerExitHandler);
            Roll(target, ExecuteEvents.pointerEnterHandler);
            target.SetActive(false);
            target.SetActive(true);
            Roll(target, ExecuteEvents.pointerEnterHandler);
            Tip.RemoveTip(target);
            // The exit, the disable and RemoveTip each log a close, and no open appears because no
            // tick was ever run.
            Assert.Equal(new[] { "close", "close", "close" }, LogTipRender.Log);

            Roll(target, ExecuteEvents.pointerEnterHandler);
            // Nothing is posted within Ticker_Close plus 100 ms, so the removed target takes no
            // new rollover and its earlier timers stopped.
            Assert.False(_frames.RunNext(Tip.Ticker_Close + 100));
        }

        [Fact]
        public void DestroyingTheTarget_UnregistersIt()
        {
            SynchronizationContext.SetSynchronizationContext(_frames);
            GameObject target = new GameObject("bow");
            Tip.SetTip(target, "+2 range", "LogTipRender");
            Object.Destroy(target);
            Roll(target, ExecuteEvents.pointerEnterHandler);
            // No tick arrives, so destroying the target removed its tip registration.
            Assert.False(_frames.RunNext(Tip.Ticker_Close + 100));
            Assert.Empty(LogTipRender.Log);
        }
    }
}
