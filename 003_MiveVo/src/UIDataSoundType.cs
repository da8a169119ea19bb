/// <summary>
/// UI音效类型
/// </summary>
public enum UIDataSoundType
{
    ui_10000,
}
