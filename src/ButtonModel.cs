/*
 * Holds a button's four interaction flags (rollover, pressed, selected, enabled) and turns them
 * into one of eight display states through currentState. Every flag setter and Reset raise
 * onStateChanged. Views such as SelectableGraphic can subscribe to it and repaint from
 * currentState. The model knows nothing of rendering. Dispose, which the finalizer also runs,
 * drops all subscribers.
 */
using System;
using Libs.Core;

namespace UGUIExt
{
    /// <summary>
    /// 按钮前台模型
    /// </summary>
    public class ButtonModel : IDisposable
    {
        /// <summary>
        /// Raised with this model after any flag setter or Reset; handlers read currentState to
        /// redraw.
        /// </summary>
        public event Listener<ButtonModel> onStateChanged;

        public ButtonModel()
        {
        }

        ~ButtonModel()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (onStateChanged != null)
            {
                Delegate.RemoveAll(onStateChanged, onStateChanged);
            }
            // Clearing the field detaches every subscriber, so the model no longer calls back into
            // any view.
            onStateChanged = null;
        }

        public enum StateEnum
        {
            Normal,
            Rollover,
            Pressed,
            Disable,
            Selected,
            SelectedRollover,
            SelectedPressed,
            SelectedDisbale
        }

        /// <summary>
        /// Backing fields; _enabled starts true, so a fresh model reports Normal.
        /// </summary>
        protected bool _rollover;
        protected bool _pressed;
        protected bool _selected;
        protected bool _enabled = true;

        /// <summary>
        /// 是否是鼠标经过状态
        /// </summary>
        public bool rollover
        {
            // Fires onStateChanged on every assignment, even when the value is unchanged; the
            // other three setters behave the same way.
            set
            {
                _rollover = value;
                if (onStateChanged != null)
                {
                    onStateChanged(this);
                }
            }

            get
            {
                return this._rollover;
            }
        }

        /// <summary>
        /// 是否是鼠标按下状态
        /// </summary>
        public bool pressed
        {
            set
            {
                _pressed = value;
                if (onStateChanged != null)
                {
                    onStateChanged(this);
                }
            }

            get
            {
                return this._pressed;
            }
        }

        /// <summary>
        /// 是否是选中状态
        /// </summary>
        public bool selected
        {
            set
            {
                _selected = value;
                if (onStateChanged != null)
                {
                    onStateChanged(this);
                }
            }

            get
            {
                return this._selected;
            }
        }

        /// <summary>
        /// 是否是可用(不可用则是灰化状态)
        /// </summary>
        public bool enabled
        {
            // Setting false makes currentState report a disabled state whatever pressed and
            // rollover hold.
            set
            {
                _enabled = value;
                if (onStateChanged != null)
                {
                    onStateChanged(this);
                }
            }

            get
            {
                return this._enabled;
            }
        }

        /// <summary>
        /// 当前状态
        /// </summary>
        public StateEnum currentState
        {
            // Resolved by priority: disabled beats pressed, and pressed beats rollover. Selected
            // only picks the Selected variant of whichever state wins. For example, enabled,
            // pressed, rollover and selected all true gives SelectedPressed, while enabled false
            // with pressed true gives Disable or SelectedDisbale.
            get
            {
                if (!enabled)//灰化状态
                {
                    if (!selected)
                    {
                        return StateEnum.Disable;
                    }
                    else
                    {
                        return StateEnum.SelectedDisbale;
                    }
                }
                else
                {
                    if (pressed)
                    {
                        if (!selected)
                        {
                            return StateEnum.Pressed;
                        }
                        else
                        {
                            return StateEnum.SelectedPressed;
                        }
                    }
                    else
                    {
                        if (rollover)
                        {
                            if (!selected)
                            {
                                return StateEnum.Rollover;
                            }
                            else
                            {
                                return StateEnum.SelectedRollover;
                            }
                        }
                        else
                        {
                            if (!selected)
                            {
                                return StateEnum.Normal;
                            }
                            else
                            {
                                return StateEnum.Selected;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 重置状态
        /// </summary>
        public void Reset()
        {
            // Writes the fields directly instead of through the setters, so listeners get a single
            // notification rather than four.
            _rollover = false;
            _pressed = false;
            _selected = false;
            _enabled = true;
            if (onStateChanged != null)
            {
                onStateChanged(this);
            }
        }
    }
}
