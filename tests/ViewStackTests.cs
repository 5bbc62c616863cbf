/*
 * Checks that ViewStack shows children by name or index and leaves every other child inactive, and
 * that AddChild gives the stack to a child's IStackChild component.
 */
using UnityEngine;
using Xunit;

namespace UGUIExt.Tests
{
    public class ViewStackTests
    {
        public class Page : MonoBehaviour, IStackChild
        {
            public ViewStack parent { set; get; }
        }

        private static bool[] Active(GameObject[] views)
        {
            // activeSelf reads each view's own flag, whatever its parents' state.
            return System.Array.ConvertAll(views, view => view.activeSelf);
        }

        [Fact]
        public void ChangeStack_ShowsOnlyTheChosenChild()
        {
            ViewStack stack = new ViewStack();
            GameObject[] views = { new GameObject("home"), new GameObject("shop"), new GameObject("bag") };
            foreach (GameObject view in views)
            {
                stack.AddChild(view);
            }

            stack.ChangeStack("shop");
            Assert.Equal(new[] { false, true, false }, Active(views));
            // An unknown name changes nothing and leaves "shop" showing.
            stack.ChangeStack("missing");
            Assert.Equal(new[] { false, true, false }, Active(views));
            stack.ChangeStack(2);
            Assert.Equal(new[] { false, false, true }, Active(views));
            // An index of -1 selects no child, so all three views are hidden.
            stack.ChangeStack(-1);
            Assert.Equal(new[] { false, false, false }, Active(views));
        }

        [Fact]
        public void AddChild_HandsTheStackToTheChildsIStackChild()
        {
            ViewStack stack = new ViewStack();
            GameObject view = new GameObject("page");
            Page page = view.AddComponent<Page>();
            stack.AddChild(view);
            Assert.Same(stack, page.parent);
        }
    }
}
