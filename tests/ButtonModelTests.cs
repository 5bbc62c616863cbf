/*
 * Checks ButtonModel with xUnit: that each setter and Reset raise onStateChanged, that Dispose
 * drops listeners, and which StateEnum each mix of the four flags gives.
 */
using Xunit;

namespace UGUIExt.Tests
{
    public class ButtonModelTests
    {
        [Fact]
        public void SettersAndResetNotify_DisposeDropsListeners()
        {
            ButtonModel model = new ButtonModel();
            int calls = 0;
            model.onStateChanged += m => calls++;
            model.rollover = true;
            model.pressed = true;
            model.selected = true;
            model.enabled = true;
            // Four setters give four calls, and all flags set gives SelectedPressed.
            Assert.Equal(4, calls);
            Assert.Equal(ButtonModel.StateEnum.SelectedPressed, model.currentState);

            model.Reset();
            // Reset raises one more call and returns the model to Normal.
            Assert.Equal(5, calls);
            Assert.Equal(ButtonModel.StateEnum.Normal, model.currentState);

            model.Dispose();
            model.rollover = true;
            // After Dispose a setter no longer reaches the listener, so the count stays at 5.
            Assert.Equal(5, calls);
        }

        /// <summary>
        /// Rows read enabled, pressed, rollover, selected. Disabled wins over pressed and rollover,
        /// pressed wins over rollover, and selected turns each state into its Selected form.
        /// </summary>
        [Theory]
        [InlineData(false, true, true, false, ButtonModel.StateEnum.Disable)]
        [InlineData(false, true, true, true, ButtonModel.StateEnum.SelectedDisbale)]
        [InlineData(true, true, true, false, ButtonModel.StateEnum.Pressed)]
        [InlineData(true, true, true, true, ButtonModel.StateEnum.SelectedPressed)]
        [InlineData(true, false, true, false, ButtonModel.StateEnum.Rollover)]
        [InlineData(true, false, true, true, ButtonModel.StateEnum.SelectedRollover)]
        [InlineData(true, false, false, false, ButtonModel.StateEnum.Normal)]
        [InlineData(true, false, false, true, ButtonModel.StateEnum.Selected)]
        public void CurrentState_DisabledBeatsPressedBeatsRollover(bool enabled, bool pressed, bool rollover, bool selected, ButtonModel.StateEnum expected)
        {
            ButtonModel model = new ButtonModel();
            model.enabled = enabled;
            model.pressed = pressed;
            model.rollover = rollover;
            model.selected = selected;
            Assert.Equal(expected, model.currentState);
        }
    }
}
