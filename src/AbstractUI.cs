using UnityEngine;

namespace UGUIExt
{
    /// <summary>
    /// Base of the controls that paint themselves. Repaint only marks the component; it paints
    /// once in its next LateUpdate, so many changes in one frame paint once.
    /// </summary>
    public abstract class AbstractUI : MonoBehaviour
    {
        private bool _invalid;

        protected abstract void paint();

        public abstract void Reset();

        public void Repaint()
        {
            _invalid = true;
        }

        private void LateUpdate()
        {
            if (_invalid)
            {
                _invalid = false;
                paint();
            }
        }
    }
}
