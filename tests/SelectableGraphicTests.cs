/*
 * Checks SelectableGraphic on its own, each test on a fresh object whose target is an Image. With
 * a model assigned, colour tint repaints on every model change without waiting for a frame. Sprite
 * swap falls back past unset state sprites and deactivates the target's object when no sprite is
 * left. Replacing the model, clearing it or destroying the object stops repaints from the model it
 * held.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace UGUIExt.Tests
{
    public class SelectableGraphicTests
    {
        private static SelectableGraphic CreateGraphic(out Image image)
        {
            GameObject go = new GameObject("graphic");
            SelectableGraphic graphic = go.AddComponent<SelectableGraphic>();
            image = go.AddComponent<Image>();
            graphic.targetGraphic = image;
            return graphic;
        }

        [Fact]
        public void ColorTint_PaintsEachChangeOfTheModel_AndCrossFadesWithAMultiplier()
        {
            Image image;
            SelectableGraphic graphic = CreateGraphic(out image);
            ButtonModel model = new ButtonModel();
            graphic.state = model;

            // No LateUpdate is sent, so each colour is expected right after its setter.
            model.rollover = true;
            Assert.Equal(graphic.colorState.rolloverColor, image.color);
            model.enabled = false;
            Assert.Equal(graphic.colorState.disableColor, image.color);

            // With the multiplier at 1 the change goes through CrossFadeColor, which here sets
            // only the canvas renderer. color therefore keeps the disabled colour while the
            // renderer gets the rollover colour.
            graphic.colorState.colorMultiplier = 1f;
            model.enabled = true;
            Assert.Equal(graphic.colorState.disableColor, image.color);
            Assert.Equal(graphic.colorState.rolloverColor, image.canvasRenderer.GetColor());
        }

        [Fact]
        public void SpriteSwap_FallsBackToTheUnselectedThenNormalSprite_AndHidesWithNone()
        {
            Image image;
            SelectableGraphic graphic = CreateGraphic(out image);
            graphic.transition = SelectableGraphic.Transition.SpriteSwap;
            Sprite normal = new Sprite { name = "normal" };
            Sprite rollover = new Sprite { name = "rollover" };
            graphic.spriteState.normalSprite = normal;
            ButtonModel model = new ButtonModel();
            // Selected and rollover with only normalSprite set: normal is expected, since the
            // selected and rollover sprites are unset.
            model.selected = true;
            model.rollover = true;

            graphic.PaintImmediately(model);
            Assert.Same(normal, image.overrideSprite);
            // Once rolloverSprite is set, the selected rollover state uses it.
            graphic.spriteState.rolloverSprite = rollover;
            graphic.PaintImmediately(model);
            Assert.Same(rollover, image.overrideSprite);

            model.Reset();
            // After Reset the state is Normal. With no normal sprite the target's object is
            // expected to go inactive, and to come back once a sprite is set again.
            graphic.spriteState.normalSprite = null;
            graphic.PaintImmediately(model);
            Assert.False(image.gameObject.activeSelf);
            graphic.spriteState.normalSprite = normal;
            graphic.PaintImmediately(model);
            Assert.True(image.gameObject.activeSelf);
            Assert.Same(normal, image.overrideSprite);
        }

        [Fact]
        public void AnotherModel_Null_OrDestroy_StopRepaintsFromTheOldModel()
        {
            Image image;
            SelectableGraphic graphic = CreateGraphic(out image);
            ButtonModel first = new ButtonModel();
            ButtonModel second = new ButtonModel();
            graphic.state = first;
            graphic.state = second;
            first.pressed = true;
            // first was replaced by second, so its change leaves the colour at normal.
            Assert.Equal(graphic.colorState.normalColor, image.color);

            graphic.state = null;
            second.pressed = true;
            Assert.Equal(graphic.colorState.normalColor, image.color);

            graphic.state = second;
            // Destroy sends OnDisable and OnDestroy. Afterwards state reads null and a change on
            // second paints nothing.
            Object.Destroy(graphic.gameObject);
            second.enabled = false;
            Assert.Null(graphic.state);
            Assert.Equal(graphic.colorState.normalColor, image.color);
        }
    }
}
