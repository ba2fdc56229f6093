namespace Spine
{
    /// <summary> 路径约束位置模式 </summary>
    public enum PositionMode
    {
        Fixed = 0,
        Percent = 1,
    }

    /// <summary> 路径约束旋转模式 </summary>
    public enum RotateMode
    {
        Tangent = 0,
        Chain = 1,
        ChainScale = 2,
    }

    /// <summary> 路径约束间距模式 </summary>
    public enum SpacingMode
    {
        /// <summary>
        /// SpacingMode Fixed is 1 while PositionMode Fixed is 0; the same name has different
        /// values.
        /// </summary>
        Length = 0,
        Fixed = 1,
        Percent = 2,
    }
}
