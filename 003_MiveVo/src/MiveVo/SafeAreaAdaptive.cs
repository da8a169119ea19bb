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

            // Read once in Awake, so a later change of orientation or safe area is not applied.
            this.safeAreaAnchors = UIUtils.GetUISafeAreaAnchors();
            Adaptive();
        }

        private void Adaptive()
        {
            if (rectTF == null)
                return;

            UIUtils.SetUIFullScreen(rectTF);

            float x = safeAreaAnchors.x;
            float y = safeAreaAnchors.y;
            float width = safeAreaAnchors.width;
            float height = safeAreaAnchors.height;

            // width and height are used as right and top insets, so offsetMax takes them negated.
            rectTF.offsetMin = new Vector2(x, y);
            rectTF.offsetMax = new Vector2(-width, -height);
        }
    }
}
