/*
 * Swaps two art objects with the sibling `Toggle`'s state: `onObj` shows when it is on and
 * `reOnObj` when it is off. The swap only happens on a value change and only when both objects are
 * assigned; the listener is added in `Awake` and removed in `OnDestroy`.
 */
using UnityEngine.UI;
using UnityEngine;
namespace MiveVo
{
    [RequireComponent(typeof(Toggle))]

    /// <summary>
    /// 按钮切换美术
    /// </summary>
    public class UIToggle : MonoBehaviour
    {
        [SerializeField]
        private GameObject reOnObj;
        [SerializeField]
        private GameObject onObj;
        [HideInInspector]
        public Toggle toggle;
        private void Awake()
        {
            toggle = GetComponent<Toggle>();
            toggle.onValueChanged.AddListener(SetOn);
        }
        private void OnDestroy()
        {
            toggle.onValueChanged.RemoveListener(SetOn);
        }
        void SetOn(bool isOn)
        {
            //切换图片
            if(onObj!=null&&reOnObj!=null)
            {
                onObj.SetActive(isOn);
                reOnObj.SetActive(!isOn);

            }
        }
    }
}
