/*
 * Per-object UI tag holding its type, whether to play a sound, and which sound.
 */
using UnityEngine;

public class UIData :MonoBehaviour
{
    [HideInInspector]
    //UI类型
    public UIDataType uiType;
    /// <summary>
    /// 是否需要播放音效
    /// </summary>
    [HideInInspector]
    public bool isNeedPlaySound;
    [HideInInspector]
    //UI音效类型
    public UIDataSoundType soundType;
}
