using UnityEngine;

namespace UGUIExt
{
    /// <summary>
    /// Lets a child keep a reference to the ViewStack that switches it. ViewStack never sets it
    /// itself.
    /// </summary>
    public interface IStackChild
    {
        ViewStack parent { set; get; }
    }
}
