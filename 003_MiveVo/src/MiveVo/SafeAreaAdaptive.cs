/*
 * Insets this `RectTransform` to the safe area once in `Awake`, making it full screen and then
 * applying the rect from `UIUtils.GetUISafeAreaAnchors`.
 */
using UnityEngine;

namespace MiveVo
{
    /// <summary>
    /// 刘海屏适配
    /// </summary>
    public class SafeAreaAdaptive : MonoBehaviour
    {
        [SerializeField]
        private Rect safeAreaAnchors;

        private RectTransform rectTF;

        void Awake()
        {
            rectTF = GetComponent<RectTransform>();

            this.safeAreaAnchors = UIUtils.GetUISafeAreaAnchors();
            Adaptive();
        }

        private void Adaptive()
        {
            if (rectTF == null)
                return;

            UIUtils.SetUIFullScreen(rectTF);

            // The four fields of the `Rect` act as insets: x and y for bottom-left, width and
            // height for top-right.
            rectTF.offsetMin = new Vector2(safeAreaAnchors.x, safeAreaAnchors.y);
            rectTF.offsetMax = new Vector2(-safeAreaAnchors.width, -safeAreaAnchors.height);
        }
    }
}
