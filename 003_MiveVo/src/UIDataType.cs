/// <summary>
/// UI类型
/// </summary>
public enum UIDataType
{
    UIBtn,
}
