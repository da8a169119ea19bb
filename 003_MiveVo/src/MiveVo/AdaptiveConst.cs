using UnityEngine;

namespace MiveVo
{
    /// <summary>
    /// Design size and aspect ratios shared by the adaptive components. Ratios are height / width,
    /// so a ratio above the standard one means a taller screen.
    /// </summary>
    public static class AdaptiveConst
    {
        /// <summary> 设计稿分辨率 </summary>
        public static readonly Vector2 StandardResolution = new Vector2(1280, 640);

        public static float StandardAspectRatio
        {
            get { return StandardResolution.y / StandardResolution.x; }
        }

        public static float CurrAspectRatio
        {
            get { return (float)Screen.height / Screen.width; }
        }
    }
}
