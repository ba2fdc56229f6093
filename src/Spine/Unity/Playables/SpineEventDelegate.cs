namespace Spine.Unity.Playables
{
    /// <summary> Spine事件回调 </summary>
    public delegate void SpineEventDelegate(Event e);
}
