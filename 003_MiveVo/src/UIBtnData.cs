/*
 * Marks its `UIData` in `Awake` as a button that plays sound type `ui_10000`.
 */
using UnityEngine;
/// <summary>
/// UI按钮数据
/// </summary>
public class UIBtnData : UIData{
    public  void Awake () {
        uiType=UIDataType.UIBtn;
        isNeedPlaySound=true;
        soundType= UIDataSoundType.ui_10000;
    }
}
