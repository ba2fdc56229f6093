/*
 * Lists four blend modes with fixed values 0 to 3.
 */
namespace Spine
{
    /// <summary> 混合模式 </summary>
    public enum BlendMode
    {
        Normal = 0,
        Additive = 1,
        Multiply = 2,
        Screen = 3,
    }
}
