/*
 * Lists seven attachment kinds, numbered explicitly from 0 to 6.
 */
namespace Spine
{
    /// <summary> 附件类型 </summary>
    public enum AttachmentType
    {
        Region = 0,
        Boundingbox = 1,
        Mesh = 2,
        Linkedmesh = 3,
        Path = 4,
        Point = 5,
        Clipping = 6,
    }
}
