using UnityEngine;

namespace UGUIExt
{
    /// <summary>
    /// Draws a tip. The game puts its own subclass on the prefab that Tip.SetTip names.
    /// </summary>
    public abstract class AbstractTipRender : MonoBehaviour
    {
        public abstract void Open(GameObject target, object data);

        public abstract void Close();
    }
}
