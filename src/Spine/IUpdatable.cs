namespace Spine
{
    /// <summary> 可更新对象接口 </summary>
    public interface IUpdatable
    {
        void Update();
    }

    /// <summary> 约束接口 </summary>
    public interface IConstraint : IUpdatable
    {
        /// <summary>
        /// Order exposes a rank by which constraints can be compared.
        /// </summary>
        int Order { get; }
    }

    /// <summary> 持有渲染对象的接口 </summary>
    public interface IHasRendererObject
    {
        /// <summary>
        /// Typed as object, so any renderer type can be held.
        /// </summary>
        object RendererObject { get; }
    }
}
