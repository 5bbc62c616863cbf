/*
 * Runs UGUIExt's controls in a console as a small frame loop. Main installs a FrameContext as this
 * thread's SynchronizationContext, then shows a button group, a single graphic, a view stack and
 * tips, printing what each paints or shows. Objects made through Create go into _scene. Frame
 * drains posted callbacks, then sends Update and then LateUpdate to those objects, so a control
 * that marks itself for repaint paints in that frame's LateUpdate. Wait keeps running frames until
 * a span of wall-clock time has passed, so ticks that timers post to the context run on this
 * thread.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using UGUIExt;
using UGUIExt.Ext;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// Plays Unity's part for UGUIExt against the stand-in in stubs/UnityEngine: it builds a small
    /// scene, drives it frame by frame and prints what each control does.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Installed by Main and drained by Frame; a ThreadTimer started on this thread captures it
        /// and posts its ticks here.
        /// </summary>
        private static readonly FrameContext _context = new FrameContext();

        /// <summary>
        /// Only objects made by Create are here. The tip prefab and any clone Instantiate makes are
        /// not, so Frame sends them no Update or LateUpdate.
        /// </summary>
        private static readonly List<GameObject> _scene = new List<GameObject>();

        public static int Main()
        {
            // Like Unity's main thread, this one runs what timers post to it once a frame.
            SynchronizationContext.SetSynchronizationContext(_context);
            ShowGroup();
            ShowGraphic();
            ShowViewStack();
            ShowTip();
            return 0;
        }

        private static void ShowGroup()
        {
            Console.WriteLine("SelectableGraphicGroup");
            SelectableGraphic tint = CreateGraphic("tint");
            SelectableGraphic swap = CreateGraphic("swap");
            // tint keeps its default transition and is read by colour; swap is read by its Image's
            // override sprite in Painted.
            swap.transition = SelectableGraphic.Transition.SpriteSwap;
            swap.spriteState.normalSprite = new Sprite { name = "normal" };
            swap.spriteState.rolloverSprite = new Sprite { name = "rollover" };
            swap.spriteState.pressedSprite = new Sprite { name = "pressed" };
            GameObject button = Create("button");
            SelectableGraphicGroup group = button.AddComponent<SelectableGraphicGroup>();
            group.group = new SelectableGraphic[] { tint, swap };

            // Each Point prints the painting right after the event and again after one Frame, so
            // the output shows whether a change waits for LateUpdate.
            Point(button, ExecuteEvents.pointerEnterHandler, "enter", group);
            Point(button, ExecuteEvents.pointerDownHandler, "down", group);
            Point(button, ExecuteEvents.pointerUpHandler, "up", group);
            Point(button, ExecuteEvents.pointerExitHandler, "exit", group);
            // Printed without a Frame, to show what Reset leaves painted at once.
            group.Reset();
            Console.WriteLine("  Reset: " + Painted(group));
        }

        private static void ShowGraphic()
        {
            Console.WriteLine("SelectableGraphic");
            SelectableGraphic graphic = CreateGraphic("checkbox");
            ButtonModel model = new ButtonModel();
            // The model is attached before its flags change, so each change below reaches the
            // graphic.
            graphic.state = model;
            model.selected = true;
            // No Frame runs here; the colour printed is whatever the graphic has painted by this
            // point.
            Console.WriteLine("  selected: " + graphic.targetGraphic.color);
            model.enabled = false;
            Console.WriteLine("  selected and disabled: " + graphic.targetGraphic.color);
        }

        private static void ShowViewStack()
        {
            Console.WriteLine("ViewStack");
            ViewStack stack = new ViewStack();
            List<GameObject> views = new List<GameObject>();
            foreach (string name in new string[] { "home", "shop", "bag" })
            {
                views.Add(Create(name));
                stack.AddChild(views[views.Count - 1]);
            }
            // ChangeStack is called by name, by index and with -1, and each call's result is
            // printed from the views' activeSelf.
            stack.ChangeStack("shop");
            Console.WriteLine("  \"shop\": " + Active(views));
            stack.ChangeStack(2);
            Console.WriteLine("  2: " + Active(views));
            stack.ChangeStack(-1);
            Console.WriteLine("  -1: " + Active(views));
        }

        private static void ShowTip()
        {
            Console.WriteLine("Tip");
            // Wait takes these as milliseconds, so the waits below are 500 and 1400 ms.
            Tip.Ticker_Open = 300;
            Tip.Ticker_Close = 1200;
            GameObject prefab = new GameObject("PrintTipRender");
            prefab.AddComponent<PrintTipRender>();
            // Resources.Load finds the prefab under this path, the same one both SetTip calls
            // pass.
            Resources.Add("Tips/PrintTipRender", prefab);
            GameObject sword = Create("sword");
            GameObject shield = Create("shield");
            Tip.SetTip(sword, "+5 attack", "Tips/PrintTipRender");
            Tip.SetTip(shield, "+3 defence", "Tips/PrintTipRender");

            Console.WriteLine("  rollover sword");
            ExecuteEvents.Execute(sword, new PointerEventData(), ExecuteEvents.pointerEnterHandler);
            Wait(Tip.Ticker_Open + 200);
            Console.WriteLine("  rollout sword");
            ExecuteEvents.Execute(sword, new PointerEventData(), ExecuteEvents.pointerExitHandler);
            Console.WriteLine("  rollover shield");
            // The shield is entered right after the sword is left, with no wait between.
            ExecuteEvents.Execute(shield, new PointerEventData(), ExecuteEvents.pointerEnterHandler);
            Wait(Tip.Ticker_Close + 200);
        }

        private static GameObject Create(string name)
        {
            GameObject go = new GameObject(name);
            _scene.Add(go);
            return go;
        }

        private static SelectableGraphic CreateGraphic(string name)
        {
            GameObject go = Create(name);
            SelectableGraphic graphic = go.AddComponent<SelectableGraphic>();
            // Painted casts the second member's target to Image, so targets must be Images.
            graphic.targetGraphic = go.AddComponent<Image>();
            return graphic;
        }

        /// <summary>
        /// Delivers one pointer event, prints what is painted before and after the next frame.
        /// </summary>
        private static void Point<T>(GameObject target, ExecuteEvents.EventFunction<T> functor, string name, SelectableGraphicGroup group) where T : IEventSystemHandler
        {
            // Execute calls the handler on each component of target that implements T, here the
            // group on the button.
            ExecuteEvents.Execute(target, new PointerEventData(), functor);
            // Read before Frame, so it shows the painting before any LateUpdate.
            string before = Painted(group);
            Frame();
            Console.WriteLine("  pointer " + name + ": " + before + " -> next frame: " + Painted(group));
        }

        private static string Painted(SelectableGraphicGroup group)
        {
            // Expects at least two members: the first is read by colour, the second by its
            // override sprite's name, or "no sprite" when it has none.
            Image swap = (Image)group.group[1].targetGraphic;
            return group.group[0].targetGraphic.color + " " + (swap.overrideSprite == null ? "no sprite" : swap.overrideSprite.name);
        }

        private static string Active(List<GameObject> views)
        {
            List<string> names = new List<string>();
            foreach (GameObject view in views)
            {
                if (view.activeSelf)
                {
                    names.Add(view.name);
                }
            }
            // For example, "shop active", or "none active" when no view is active.
            return names.Count == 0 ? "none active" : string.Join(", ", names) + " active";
        }

        /// <summary>
        /// One frame: what was posted to this thread, then Update and LateUpdate to every object.
        /// </summary>
        private static void Frame()
        {
            // Posted callbacks run first, so a repaint they request is painted by this same
            // frame's LateUpdate.
            _context.RunPosted();
            foreach (GameObject go in _scene)
            {
                go.SendMessage("Update");
            }
            foreach (GameObject go in _scene)
            {
                go.SendMessage("LateUpdate");
            }
        }

        private static void Wait(int milliseconds)
        {
            // Wall-clock time: each pass sleeps 15 ms, then runs a frame, so 500 ms gives about 33
            // frames. The last frame may run just past end.
            DateTime end = DateTime.UtcNow.AddMilliseconds(milliseconds);
            while (DateTime.UtcNow < end)
            {
                Thread.Sleep(15);
                Frame();
            }
        }
    }

    /// <summary>
    /// The example's own tip render: it prints the target and data it opens with, and its closing.
    /// </summary>
    public class PrintTipRender : AbstractTipRender
    {
        public override void Open(GameObject target, object data)
        {
            // data is concatenated through its ToString, for example "tip opens on sword: +5
            // attack".
            Console.WriteLine("  tip opens on " + target.name + ": " + data);
        }

        public override void Close()
        {
            Console.WriteLine("  tip closes");
        }
    }

    /// <summary>
    /// Keeps what other threads post until the next frame runs it, as Unity's main thread does.
    /// </summary>
    public class FrameContext : SynchronizationContext
    {
        /// <summary>
        /// A concurrent queue, since Post is called from timer threads while RunPosted runs on the
        /// main thread.
        /// </summary>
        private readonly ConcurrentQueue<Action> _posted = new ConcurrentQueue<Action>();

        public override void Post(SendOrPostCallback callback, object state)
        {
            // Binds the state into the action, so RunPosted can call it with no arguments.
            _posted.Enqueue(() => callback(state));
        }

        public void RunPosted()
        {
            Action action;
            // Drains until the queue is empty, including callbacks posted while it drains.
            while (_posted.TryDequeue(out action))
            {
                action();
            }
        }
    }
}
