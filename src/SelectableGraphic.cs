/*
 * Renders one Graphic according to a ButtonModel's current state, either by tinting its color or
 * by swapping an Image's sprite. A model can be attached through state, which subscribes to its
 * change event so every flag change repaints at once. A controller that owns the model can instead
 * pass it to PaintImmediately(ButtonModel). PaintImmediately maps the eight states to a color and
 * a sprite, falling back to less specific sprites when one is unset, then applies only the one
 * chosen by transition. OnDestroy unsubscribes so the model stops calling into a destroyed
 * component.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UGUIExt
{
    [DisallowMultipleComponent]
    [SelectionBase ]
    [ExecuteInEditMode]
    public class SelectableGraphic : MonoBehaviour
    {
        /// <summary>
        /// 画布，可以是Image可以是Text
        /// </summary>
        public Graphic targetGraphic;

        /// <summary>
        /// Chooses which of the resolved color or sprite is applied; the other is computed but
        /// ignored.
        /// </summary>
        public Transition transition;

        /// <summary>
        /// Defaults to the preset below, whose zero colorMultiplier makes color changes instant.
        /// </summary>
        public ColorState colorState = ColorState.defaultColorState;

        public SpriteState spriteState;

        private ButtonModel _state;

        /// <summary>
        /// 按钮状态
        /// </summary>
        public ButtonModel state
        {
            get
            {
                return _state;
            }
            // Detaches from the previous model before attaching to the new one, so the component
            // listens to at most one model; assigning null only detaches.
            set
            {
                if (_state != null)
                {
                    _state.onStateChanged -= __onStateChanged;
                }
                _state = value;
                if (_state != null)
                {
                    _state.onStateChanged += __onStateChanged;
                }
            }
        }

        private void __onStateChanged(ButtonModel state)
        {
            // Paints from the stored model rather than the argument; both are the same object
            // while subscribed.
            PaintImmediately(_state);
        }

        /// <summary>
        /// 强制刷新
        /// </summary>
        public void PaintImmediately()
        {
            if (_state != null)
            {
                PaintImmediately(_state);
            }
        }

        /// <summary>
        /// 强制刷新
        /// </summary>
        public void PaintImmediately(ButtonModel state)
        {
            // Colors have no fallback, but sprites do. A selected variant falls back to its
            // unselected counterpart, then to normalSprite, and every other state falls back to
            // normalSprite. For example, SelectedRollover with only normalSprite and
            // rolloverSprite set uses rolloverSprite.
            ButtonModel.StateEnum btnState = state.currentState;
            Color color = colorState.normalColor;
            Sprite sprite = spriteState.normalSprite;

            switch (btnState)
            {
                case ButtonModel.StateEnum.Normal:
                    color = colorState.normalColor;
                    sprite = spriteState.normalSprite;
                    break;
                case ButtonModel.StateEnum.Rollover:
                    color = colorState.rolloverColor;
                    sprite = spriteState.rolloverSprite == null ? spriteState.normalSprite : spriteState.rolloverSprite;
                    break;
                case ButtonModel.StateEnum.Pressed:
                    color = colorState.pressedColor;
                    sprite = spriteState.pressedSprite == null ? spriteState.normalSprite : spriteState.pressedSprite;
                    break;
                case ButtonModel.StateEnum.Disable:
                    color = colorState.disableColor;
                    sprite = spriteState.disableSprite == null ? spriteState.normalSprite : spriteState.disableSprite;
                    break;
                case ButtonModel.StateEnum.Selected:
                    color = colorState.selectedColor;
                    sprite = spriteState.selectedSprite == null ? spriteState.normalSprite : spriteState.selectedSprite;
                    break;
                case ButtonModel.StateEnum.SelectedRollover:
                    color = colorState.selectedRolloverColor;
                    sprite = spriteState.selectedRolloverSprite == null ? (spriteState.rolloverSprite == null ? spriteState.normalSprite : spriteState.rolloverSprite) : spriteState.selectedRolloverSprite;
                    break;
                case ButtonModel.StateEnum.SelectedPressed:
                    color = colorState.selectedPressedColor;
                    sprite = spriteState.selectedPressedSprite == null ? (spriteState.pressedSprite == null ? spriteState.normalSprite : spriteState.pressedSprite) : spriteState.selectedPressedSprite;
                    break;
                case ButtonModel.StateEnum.SelectedDisbale:
                    color = colorState.selectedDisabledColor;
                    sprite = spriteState.selectedDisabledSprite == null ? (spriteState.disableSprite == null ? spriteState.normalSprite : spriteState.disableSprite) : spriteState.selectedDisabledSprite;
                    break;
                default:
                    break;
            }

            switch (transition)
            {
                case Transition.ColorTint:
                    startColorTween(color);
                    break;
                case Transition.SpriteSwap:
                    startSpriteSwap(sprite);
                    break;
                default:
                    break;
            }

        }

        private void startColorTween(Color targetColor)
        {
            if (targetGraphic == null)
            {
                return;
            }

            // A zero multiplier, the default, sets the color at once. Otherwise
            // Graphic.CrossFadeColor fades over fadeDuration seconds, ignoring time scale and
            // including alpha.
            if (colorState.colorMultiplier == 0f)
            {
                targetGraphic.color = targetColor;
            }
            else
            {
                targetGraphic.CrossFadeColor(targetColor, colorState.fadeDuration, true, true);
            }
        }

        private void startSpriteSwap(Sprite targetSprite)
        {
            // Sprite swapping only works on an Image; any other Graphic, or a null targetGraphic,
            // leaves the display unchanged.
            Image image = targetGraphic as Image;
            if (image == null)
            {
                return;
            }

            // A state with no sprite at all, not even normalSprite, hides the Image's GameObject;
            // a later state that has a sprite shows it again.
            if (targetSprite == null)
            {
                image.gameObject.SetActive(false);
                return;
            }

            image.gameObject.SetActive(true);
            // overrideSprite is used so the Image's own sprite field is kept.
            image.overrideSprite = targetSprite;
        }

        private void OnDestroy()
        {
            if (_state != null)
            {
                // Unsubscribing keeps the model from calling PaintImmediately on a destroyed
                // component.
                _state.onStateChanged -= __onStateChanged;
            }
            _state = null;
        }

        public enum Transition
        {
            ColorTint,
            SpriteSwap
        }

        [System.Serializable]
        public struct ColorState
        {
            public Color normalColor;
            public Color rolloverColor;
            public Color pressedColor;
            public Color disableColor;
            public Color selectedColor;
            public Color selectedRolloverColor;
            public Color selectedPressedColor;
            public Color selectedDisabledColor;
            /// <summary>
            /// Only compared with zero here: zero means instant color changes, any other value
            /// means a fade.
            /// </summary>
            public float colorMultiplier;
            public float fadeDuration;

            public static ColorState defaultColorState
            {
                get
                {
                    ColorState ret = new ColorState();
                    ret.normalColor = new Color32(0xFF, 0xFF, 0xFF, 0xFF);
                    ret.rolloverColor = new Color32(0xF5, 0xF5, 0xF5, 0xFF);
                    ret.pressedColor = new Color32(0xC8, 0xC8, 0xC8, 0xFF);
                    // The disabled colors use a reduced alpha of 0x80, so the graphic looks faded.
                    ret.disableColor = new Color32(0xC8, 0xC8, 0xC8, 0x80);
                    ret.selectedColor = new Color32(0xF5, 0xF5, 0xF5, 0xFF);
                    ret.selectedRolloverColor = new Color32(0xF5, 0xF5, 0xF5, 0xFF);
                    ret.selectedPressedColor = new Color32(0xC8, 0xC8, 0xC8, 0xFF);
                    ret.selectedDisabledColor = new Color32(0xC8, 0xC8, 0xC8, 0x80);
                    ret.colorMultiplier = 0f;
                    ret.fadeDuration = 0.1f;
                    return ret;
                }
            }
        }

        [System.Serializable]
        public struct SpriteState
        {
            /// <summary>
            /// Any slot may be null; PaintImmediately substitutes a fallback sprite for it.
            /// </summary>
            public Sprite normalSprite;
            public Sprite rolloverSprite;
            public Sprite pressedSprite;
            public Sprite disableSprite;
            public Sprite selectedSprite;
            public Sprite selectedRolloverSprite;
            public Sprite selectedPressedSprite;
            public Sprite selectedDisabledSprite;
        }

    }
}
