using UnityEngine;

namespace MiveVo
{
    public static class UIUtils
    {
        /// <summary>
        /// Stretches the rect over its whole parent.
        /// </summary>
        public static void SetUIFullScreen(RectTransform rectTF)
        {
            rectTF.anchorMin = Vector2.zero;
            rectTF.anchorMax = Vector2.one;
            rectTF.offsetMin = Vector2.zero;
            rectTF.offsetMax = Vector2.zero;
        }

        /// <summary>
        /// Insets of the safe area from the screen's edges in canvas units: x = left, y = bottom,
        /// width = right, height = top. Pixels are scaled by the axis the canvas matches.
        /// </summary>
        public static Rect GetUISafeAreaAnchors()
        {
            Rect safeArea = Screen.safeArea;
            float scale = AdaptiveConst.CurrAspectRatio > AdaptiveConst.StandardAspectRatio
                ? AdaptiveConst.StandardResolution.x / Screen.width
                : AdaptiveConst.StandardResolution.y / Screen.height;
            float left = safeArea.x;
            float bottom = safeArea.y;
            float right = Screen.width - safeArea.x - safeArea.width;
            float top = Screen.height - safeArea.y - safeArea.height;
            return new Rect(left * scale, bottom * scale, right * scale, top * scale);
        }
    }
}
