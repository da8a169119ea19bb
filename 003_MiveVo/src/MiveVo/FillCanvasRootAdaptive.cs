/*
 * Adds black bars around the standard-resolution area of a canvas. `Awake` creates a `FillRect`
 * child of the canvas with four hidden black `Image` bars pinned to its edges. `Adaptive` then
 * compares the current aspect ratio with `AdaptiveConst.StandardAspectRatio` and sizes and shows
 * either the top/bottom pair or the left/right pair, hiding the other pair. Everything runs once
 * in `Awake`, in that order, because `Adaptive` needs the bars that `Init` creates.
 */
using UnityEngine;

namespace MiveVo
{
    public class FillCanvasRootAdaptive : MonoBehaviour
    {
        private RectTransform canvasRectTF;
        private RectTransform fillRectTF;
        private RectTransform topTF;
        private RectTransform bottomTF;
        private RectTransform leftTF;
        private RectTransform rightTF;

        void Awake()
        {
            canvasRectTF = GetComponent<RectTransform>();

            Init();
            Adaptive();
        }

        private void Init()
        {
            GameObject fillGO = new GameObject("FillRect");
            fillGO.layer = PLayerMaskConst.UI;
            fillRectTF = fillGO.AddComponent<RectTransform>();
            fillRectTF.SetParent(canvasRectTF, false);

            topTF = CreateFillItem("topTF");
            bottomTF = CreateFillItem("bottomTF");
            leftTF = CreateFillItem("leftTF");
            rightTF = CreateFillItem("rightTF");

            // Pivots sit on each bar's outer edge, so a bar's size grows inward from its screen
            // edge.
            topTF.pivot = new Vector2(0.5f, 1);
            bottomTF.pivot = new Vector2(0.5f, 0);
            leftTF.pivot = new Vector2(0, 0.5f);
            rightTF.pivot = new Vector2(1, 0.5f);

            // Inset 0 and size 0 anchor each bar to its own edge along one axis. The real
            // thickness is set later through `sizeDelta`.
            topTF.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Top, 0, 0);
            bottomTF.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Bottom, 0, 0);
            leftTF.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Left, 0, 0);
            rightTF.SetInsetAndSizeFromParentEdge(RectTransform.Edge.Right, 0, 0);
        }

        private RectTransform CreateFillItem(string name)
        {
            GameObject go = new GameObject(name);
            go.layer = PLayerMaskConst.UI;
            RectTransform rectTF = go.AddComponent<RectTransform>();
            rectTF.SetParent(fillRectTF, false);
            UnityEngine.UI.Image img = rectTF.gameObject.AddComponent<UnityEngine.UI.Image>();
            img.color = Color.black;
            // Bars start hidden; `Adaptive` shows only the pair it needs.
            rectTF.gameObject.SetActive(false);
            return rectTF;
        }

        private void Adaptive()
        {
            if (canvasRectTF == null)
                return;

            UIUtils.SetUIFullScreen(canvasRectTF);
            UIUtils.SetUIFullScreen(fillRectTF);

            float currAspectRatio = AdaptiveConst.CurrAspectRatio;
            float standardAspectRatio = AdaptiveConst.StandardAspectRatio;
            if (currAspectRatio > standardAspectRatio)
            {
                // Converts the screen height into standard units by matching the widths, then
                // splits what exceeds the standard height between the two bars. Example: equal
                // widths, screen height 2340 and standard height 1920 give (2340-1920)/2 = 210
                // each.
                float screenUIScale = AdaptiveConst.StandardResolution.x / Screen.width;
                float height = (Screen.height * screenUIScale - AdaptiveConst.StandardResolution.y) / 2;
                FillVertical(topTF, height);
                FillVertical(bottomTF, height);
                leftTF.gameObject.SetActive(false);
                rightTF.gameObject.SetActive(false);
            }
            else
            {
                // Same calculation with the axes swapped: heights are matched and the excess width
                // is split between the left and right bars.
                float screenUIScale = AdaptiveConst.StandardResolution.y / Screen.height;
                float width = (Screen.width * screenUIScale - AdaptiveConst.StandardResolution.x) / 2;
                FillHorizontal(leftTF, width);
                FillHorizontal(rightTF, width);
                //横屏情况下顶部和底部黑框都得隐藏
                topTF.gameObject.SetActive(false);
                bottomTF.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 配置竖直方向的黑框
        /// </summary>
        private void FillVertical(RectTransform tf, float height)
        {
            // Each bar spans the full standard width, with a thickness taken from `Adaptive`.
            tf.sizeDelta = new Vector2(AdaptiveConst.StandardResolution.x, height);
            tf.gameObject.SetActive(true);
        }

        /// <summary>
        /// 配置水平方向的黑框
        /// </summary>
        private void FillHorizontal(RectTransform tf, float width)
        {
            tf.sizeDelta = new Vector2(width, AdaptiveConst.StandardResolution.y);
            tf.gameObject.SetActive(true);
        }
    }
}
