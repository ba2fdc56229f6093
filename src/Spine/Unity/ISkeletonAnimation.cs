/*
 * Declares small interfaces through which a component exposes its Skeleton, SkeletonDataAsset,
 * AnimationState, SkeletonRenderer or another ISkeletonComponent. The delegate passes the
 * ISkeletonAnimation itself, so a handler on UpdateLocal, UpdateWorld or UpdateComplete can read
 * its Skeleton without another reference.
 */
namespace Spine.Unity
{
    /// <summary> 骨骼更新回调 </summary>
    public delegate void UpdateBonesDelegate(ISkeletonAnimation animated);

    /// <summary> 骨骼动画接口 </summary>
    public interface ISkeletonAnimation
    {
        event UpdateBonesDelegate UpdateLocal;
        event UpdateBonesDelegate UpdateWorld;
        event UpdateBonesDelegate UpdateComplete;
        Skeleton Skeleton { get; }
    }

    /// <summary> 持有骨骼数据资源的接口 </summary>
    public interface IHasSkeletonDataAsset
    {
        SkeletonDataAsset SkeletonDataAsset { get; }
    }

    /// <summary> 骨骼组件接口 </summary>
    public interface ISkeletonComponent
    {
        /// <summary>
        /// Declares both getters itself rather than inheriting IHasSkeletonDataAsset or
        /// ISkeletonAnimation, so an implementer of this interface is not counted as either one.
        /// </summary>
        SkeletonDataAsset SkeletonDataAsset { get; }
        Skeleton Skeleton { get; }
    }

    /// <summary> 动画状态组件接口 </summary>
    public interface IAnimationStateComponent
    {
        AnimationState AnimationState { get; }
    }

    /// <summary> 持有骨骼渲染器的接口 </summary>
    public interface IHasSkeletonRenderer
    {
        SkeletonRenderer SkeletonRenderer { get; }
    }

    /// <summary> 持有骨骼组件的接口 </summary>
    public interface IHasSkeletonComponent
    {
        ISkeletonComponent SkeletonComponent { get; }
    }
}
