namespace MiveVo
{
    /// <summary>
    /// Layer numbers used by code that creates UI objects.
    /// </summary>
    public static class PLayerMaskConst
    {
        /// <summary> Unity's built-in UI layer </summary>
        public const int UI = 5;
    }
}
