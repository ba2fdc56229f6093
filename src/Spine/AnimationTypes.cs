/*
 * Declares the inputs to Timeline.Apply: MixDirection and MixPose pick how a mix is applied, and
 * TimelineType numbers the timeline kinds explicitly from 0 to 14.
 */
namespace Spine
{
    /// <summary> 混合方向 </summary>
    public enum MixDirection
    {
        In = 0,
        Out = 1,
    }

    /// <summary> 混合姿势 </summary>
    public enum MixPose
    {
        Setup = 0,
        Current = 1,
        CurrentLayered = 2,
    }

    /// <summary> 时间轴接口 </summary>
    public interface Timeline
    {
        /// <summary>
        /// Takes both the previous and the current time, plus a weight in alpha and the two mix
        /// enums above.
        /// </summary>
        void Apply(Skeleton skeleton, float lastTime, float time, ExposedList<Event> events, float alpha, MixPose pose, MixDirection direction);
        int PropertyId { get; }
    }

    /// <summary> 时间轴类型 </summary>
    internal enum TimelineType
    {
        Rotate = 0,
        Translate = 1,
        Scale = 2,
        Shear = 3,
        Attachment = 4,
        Color = 5,
        Deform = 6,
        Event = 7,
        DrawOrder = 8,
        IkConstraint = 9,
        TransformConstraint = 10,
        PathConstraintPosition = 11,
        PathConstraintSpacing = 12,
        PathConstraintMix = 13,
        TwoColor = 14,
    }
}
