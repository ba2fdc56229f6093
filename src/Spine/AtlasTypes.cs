/*
 * Declares what an atlas page is described by: its pixel Format, its TextureFilter and TextureWrap
 * modes, and a TextureLoader for its texture.
 */
namespace Spine
{
    /// <summary> 图集像素格式 </summary>
    public enum Format
    {
        Alpha = 0,
        Intensity = 1,
        LuminanceAlpha = 2,
        RGB565 = 3,
        RGBA4444 = 4,
        RGB888 = 5,
        RGBA8888 = 6,
    }

    /// <summary> 纹理过滤方式 </summary>
    public enum TextureFilter
    {
        Nearest = 0,
        Linear = 1,
        MipMap = 2,
        MipMapNearestNearest = 3,
        MipMapLinearNearest = 4,
        MipMapNearestLinear = 5,
        MipMapLinearLinear = 6,
    }

    /// <summary> 纹理重复方式 </summary>
    public enum TextureWrap
    {
        MirroredRepeat = 0,
        ClampToEdge = 1,
        Repeat = 2,
    }

    /// <summary> 纹理加载器接口 </summary>
    public interface TextureLoader
    {
        /// <summary>
        /// Load gets the page and its path string; Unload takes the texture as a plain object, so
        /// the interface needs no engine texture type.
        /// </summary>
        void Load(AtlasPage page, string path);
        void Unload(object texture);
    }
}
