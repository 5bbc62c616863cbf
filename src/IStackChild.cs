using UnityEngine;

namespace UGUIExt
{
    /// <summary>
    /// Lets a child keep a reference to the ViewStack that switches it. ViewStack.AddChild sets
    /// it on the child's component that implements this.
    /// </summary>
    public interface IStackChild
    {
        ViewStack parent { set; get; }
    }
}
