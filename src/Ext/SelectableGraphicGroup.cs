/*
 * Pointer-driven button that keeps its own ButtonModel and passes it to every SelectableGraphic in
 * group when painting. Pointer enter/exit and down/up update rollover and pressed, then request a
 * repaint.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace UGUIExt.Ext
{
    /// <summary>
    /// 按钮（控制图形组）
    /// </summary>
    public class SelectableGraphicGroup : AbstractUI, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
    {
        public SelectableGraphic[] group;

        /// <summary>
        /// Not handed to the graphics' state property, so they change only when paint passes this
        /// model to them.
        /// </summary>
        private ButtonModel _state = new ButtonModel();

        protected override void paint()
        {
            foreach (SelectableGraphic sg in group)
            {
                sg.PaintImmediately(_state);
            }
        }

        public override void Reset()
        {
            _state.Reset();
            // Paints directly after resetting so the graphics show Normal at once.
            paint();
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            // While this component is disabled, pointer events leave the model untouched.
            if (enabled)
            {
                _state.rollover = true;
                Repaint();
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (enabled)
            {
                 _state.rollover = false;
                 Repaint();
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (enabled)
            {
                _state.pressed = true;
                Repaint();
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (enabled)
            {
                _state.pressed = false;
                Repaint();
            }
        }
    }
}
