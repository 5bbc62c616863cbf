/*
 * Checks SelectableGraphicGroup driving one SelectableGraphic whose target is an Image. Pointer
 * events sent to the button change the painted colour only after the button's next LateUpdate, a
 * disabled group ignores them, and Reset paints without waiting. xUnit builds the class anew for
 * each test, so each test starts from a fresh button.
 */
using UGUIExt.Ext;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace UGUIExt.Tests
{
    public class SelectableGraphicGroupTests
    {
        private readonly GameObject _button = new GameObject("button");
        private readonly SelectableGraphicGroup _group;
        private readonly Image _image;

        public SelectableGraphicGroupTests()
        {
            GameObject graphicObject = new GameObject("graphic");
            SelectableGraphic graphic = graphicObject.AddComponent<SelectableGraphic>();
            _image = graphicObject.AddComponent<Image>();
            graphic.targetGraphic = _image;
            _group = _button.AddComponent<SelectableGraphicGroup>();
            _group.group = new SelectableGraphic[] { graphic };
        }

        /// <summary>
        /// Sends one event and then LateUpdate to the button object only, not to the graphic's
        /// object, and returns the Image colour.
        /// </summary>
        private Color Point<T>(ExecuteEvents.EventFunction<T> functor) where T : IEventSystemHandler
        {
            ExecuteEvents.Execute(_button, new PointerEventData(), functor);
            _button.SendMessage("LateUpdate");
            return _image.color;
        }

        [Fact]
        public void PointerEvents_SetTheSharedModel_AndPaintOnTheNextLateUpdate()
        {
            SelectableGraphic.ColorState colors = _group.group[0].colorState;
            ExecuteEvents.Execute(_button, new PointerEventData(), ExecuteEvents.pointerEnterHandler);
            // Right after the event the colour is still normal; only the LateUpdate below paints
            // rollover.
            Assert.Equal(colors.normalColor, _image.color);
            _button.SendMessage("LateUpdate");
            Assert.Equal(colors.rolloverColor, _image.color);

            Assert.Equal(colors.pressedColor, Point(ExecuteEvents.pointerDownHandler));
            Assert.Equal(colors.rolloverColor, Point(ExecuteEvents.pointerUpHandler));
            Assert.Equal(colors.normalColor, Point(ExecuteEvents.pointerExitHandler));
        }

        [Fact]
        public void DisabledIgnoresEvents_AndResetPaintsAtOnce()
        {
            SelectableGraphic.ColorState colors = _group.group[0].colorState;
            // enabled is only a flag on Behaviour and sends no message, yet the test expects the
            // pointer down to leave the colour normal.
            _group.enabled = false;
            Assert.Equal(colors.normalColor, Point(ExecuteEvents.pointerDownHandler));

            _group.enabled = true;
            Assert.Equal(colors.pressedColor, Point(ExecuteEvents.pointerDownHandler));
            // No LateUpdate follows Reset, yet the colour is expected to be normal at once.
            _group.Reset();
            Assert.Equal(colors.normalColor, _image.color);
        }
    }
}
