/*
 * Scales a Simple-type background `Image` so it fills the screen after aspect adaptation. `Awake`
 * centres it, resets its scale and sets its native size, then enlarges it only when it is too
 * small for the current aspect ratio.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MiveVo
{
    /// <summary>
    /// UI背景图片自适应
    /// </summary>
    public class UIBGAdaptive : MonoBehaviour
    {
        private RectTransform rectTF;
        private Image image;

        void Awake()
        {
            rectTF = GetComponent<RectTransform>();
            image = GetComponent<Image>();

            Adaptive();
        }

        private void Adaptive()
        {
            // Sliced, tiled and filled images are left untouched.
            if (image == null || image.type != Image.Type.Simple)
                return;

            rectTF.anchoredPosition = Vector2.zero;
            rectTF.localScale = Vector3.one;
            image.SetNativeSize();

            //宽高
            float targetHeight = rectTF.sizeDelta.y;
            float targetWidth = rectTF.sizeDelta.x;
            float standardHeight = AdaptiveConst.StandardResolution.y;  //标准高度 = 设计稿高度 
            float standardWidth = AdaptiveConst.StandardResolution.x;   //标准宽度 = 设计稿宽度

            //标准宽高比 
            float targetRatio = AdaptiveConst.StandardAspectRatio;
            //当前屏幕宽高比
            float currRatio = AdaptiveConst.CurrAspectRatio;

            float standardProportion = 0;
            float screenProportion = 0;
            if (currRatio > targetRatio)
            {
                //全屏高
                standardProportion = targetHeight / standardHeight;
                screenProportion = currRatio / targetRatio;
            }
            else
            {
                //全屏宽
                standardProportion = targetWidth / standardWidth;
                screenProportion = targetRatio / currRatio;
            }

            // Example: an image exactly as tall as the design with a screen ratio of 1.2 gets
            // scale 1.2. An image 1.5 times the design height needs no scaling.
            if (standardProportion < screenProportion)
            {
                screenProportion = screenProportion / standardProportion;
                rectTF.localScale = rectTF.localScale * screenProportion;
                //现在相对满屏宽的时候或者满屏高的时候的差值倍数，后面只需要乘以这个倍数就可以满足图片满屏了。
            }
        }
    }
}
