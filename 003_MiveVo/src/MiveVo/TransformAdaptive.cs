/*
 * Resets local scale to one in `Awake`, then multiplies it by the larger-over-smaller ratio of the
 * current and standard aspect ratios, so the factor is never below 1. Example: standard 1.5 and
 * current 2 give 1.333.
 */
using UnityEngine;

namespace MiveVo
{
    public class TransformAdaptive : MonoBehaviour
    {
        private Transform tf;

        void Awake()
        {
            tf = GetComponent<Transform>();

            Adaptive();
        }

        private void Adaptive()
        {
            if (tf == null)
                return;
            tf.localScale = Vector3.one;

            float targetRatio = AdaptiveConst.StandardAspectRatio;
            float currRatio = AdaptiveConst.CurrAspectRatio;
            float scale = 0;
            if (currRatio > targetRatio)
            {
                scale = currRatio / targetRatio;
            }
            else
            {
                scale = targetRatio / currRatio;
            }
            tf.localScale *= scale;
        }
    }
}
