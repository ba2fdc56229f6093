/*
 * Flags enum: OnlyTranslation 7 is 1|2|4 and NoScaleOrReflection 6 is 2|4, while Normal 0 sets no
 * bits.
 */
using System;

namespace Spine
{
    /// <summary> 骨骼变换继承模式 </summary>
    [Flags]
    public enum TransformMode
    {
        Normal = 0,
        OnlyTranslation = 7,
        NoRotationOrReflection = 1,
        NoScale = 2,
        NoScaleOrReflection = 6,
    }
}
