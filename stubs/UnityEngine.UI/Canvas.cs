// Stand-in for UnityEngine's Canvas, CanvasGroup and RectTransformUtility (the engine is not rebuilt here; nothing is drawn).
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public Camera worldCamera;
        public float scaleFactor = 1f;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts = true;
    }

    public sealed class RectTransformUtility
    {
        // Unity snaps to pixels only on a pixel-perfect screen-space canvas; these canvases are not.
        public static Rect PixelAdjustRect(RectTransform rectTransform, Canvas canvas)
        {
            return rectTransform.rect;
        }
    }
}
