using UnityEngine;

namespace Spine.Unity
{
    /// <summary> 网格生成器缓冲区 </summary>
    public struct MeshGeneratorBuffers
    {
        /// <summary> 顶点数量 </summary>
        public int vertexCount;

        /// <summary> 顶点缓冲 </summary>
        public Vector3[] vertexBuffer;

        /// <summary> UV缓冲 </summary>
        public Vector2[] uvBuffer;

        /// <summary> 颜色缓冲 </summary>
        public Color32[] colorBuffer;

        /// <summary> 网格生成器 </summary>
        public MeshGenerator meshGenerator;
    }

    /// <summary> 网格生成回调 </summary>
    public delegate void MeshGeneratorDelegate(MeshGeneratorBuffers buffers);
}
