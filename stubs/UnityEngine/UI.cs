// A stand-in for the Unity engine's uGUI, not Unity: just what UGUIExt and its example call.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

        public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();

        /// <summary>
        /// There is no renderer or tween here: the renderer's colour becomes the target at once,
        /// and color is left alone, as Unity's fade leaves it.
        /// </summary>
        public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
        {
            canvasRenderer.SetColor(targetColor);
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }

        public Sprite overrideSprite { get; set; }
    }
}
