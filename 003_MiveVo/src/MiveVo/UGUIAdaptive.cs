/*
 * Configures this object's `CanvasScaler` once in `Awake`: it sets the reference resolution from
 * `AdaptiveConst` and 100 pixels per unit, then chooses width or height matching by comparing the
 * current aspect ratio with the standard one.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MiveVo
{
    /// <summary>
    /// UGUI 界面适配
    /// </summary>
    public class UGUIAdaptive : MonoBehaviour
    {
        private CanvasScaler canvasScaler;

        void Awake()
        {
            canvasScaler = GetComponent<CanvasScaler>();

            Init();
            Adaptive();
        }

        private void Init()
        {
            // Without a `CanvasScaler`, both steps do nothing.
            if (canvasScaler == null)
                return;
            canvasScaler.referenceResolution = AdaptiveConst.StandardResolution;
            canvasScaler.referencePixelsPerUnit = 100;
        }

        private void Adaptive()
        {
            if (canvasScaler == null)
                return;
            float currAspectRatio = AdaptiveConst.CurrAspectRatio;
            float standardAspectRatio = AdaptiveConst.StandardAspectRatio;
            // `matchWidthOrHeight` 0 makes `CanvasScaler` scale by width alone; 1 makes it scale
            // by height alone.
            if (currAspectRatio > standardAspectRatio)
            {
                //宽屏（全屏高）
                canvasScaler.matchWidthOrHeight = 0;
            }
            else
            {
                //竖屏（全屏宽）
                canvasScaler.matchWidthOrHeight = 1;
            }

            //刷新CanvasScaler组件，重新计算比例
            gameObject.SetActive(false);
            gameObject.SetActive(true);
        }
    }
}
