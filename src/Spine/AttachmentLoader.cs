namespace Spine
{
    /// <summary>
    /// 创建附件的加载器接口
    /// </summary>
    public interface AttachmentLoader
    {
        /// <returns>May be null to not load any attachment.</returns>
        RegionAttachment NewRegionAttachment(Skin skin, string name, string path);

        /// <returns>May be null to not load any attachment.</returns>
        MeshAttachment NewMeshAttachment(Skin skin, string name, string path);

        /// <returns>May be null to not load any attachment.</returns>
        BoundingBoxAttachment NewBoundingBoxAttachment(Skin skin, string name);

        /// <returns>May be null to not load any attachment.</returns>
        PathAttachment NewPathAttachment(Skin skin, string name);

        /// <returns>May be null to not load any attachment.</returns>
        PointAttachment NewPointAttachment(Skin skin, string name);

        /// <returns>May be null to not load any attachment.</returns>
        ClippingAttachment NewClippingAttachment(Skin skin, string name);
    }
}
