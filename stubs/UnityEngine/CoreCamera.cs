// Stand-in for Unity's engine core (UnityEngine): Camera (screen/world mapping, no drawing) and LayerMask (names from Resources/Layers.json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        internal static readonly List<Camera> s_All = new List<Camera>();

        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float depth;
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
        float m_Aspect = -1f;

        void OnEnable()
        {
            if (!s_All.Contains(this)) s_All.Add(this);
        }

        void OnDisable() { s_All.Remove(this); }

        public static Camera main
        {
            get
            {
                foreach (Camera c in allCameras)
                {
                    if (c.CompareTag("MainCamera")) return c;
                }
                return null;
            }
        }

        // Active and enabled cameras, by depth (stable).
        public static Camera[] allCameras
        {
            get
            {
                List<Camera> list = new List<Camera>();
                foreach (Camera c in s_All)
                {
                    if (c != null && c.isActiveAndEnabled) list.Add(c);
                }
                List<Camera> sorted = new List<Camera>();
                foreach (Camera c in list)
                {
                    int i = sorted.Count;
                    while (i > 0 && sorted[i - 1].depth > c.depth) i--;
                    sorted.Insert(i, c);
                }
                return sorted.ToArray();
            }
        }

        public float aspect
        {
            get { return m_Aspect > 0f ? m_Aspect : (float)Screen.width / Screen.height; }
            set { m_Aspect = value; }
        }

        public int pixelWidth { get { return (int)(Screen.width * rect.width); } }
        public int pixelHeight { get { return (int)(Screen.height * rect.height); } }
        public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, pixelWidth, pixelHeight); } }

        // Half extents of the view; the game's cameras are orthographic.
        Vector2 HalfExtents()
        {
            return new Vector2(orthographicSize * aspect, orthographicSize);
        }

        // Viewport (0..1, z = distance in front of the camera) to world.
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector2 half = HalfExtents();
            // Maps every camera as orthographic, whatever the orthographic field says. Unity maps
            // a perspective camera's viewport points through its field of view instead.
            Vector3 local = new Vector3((v.x * 2f - 1f) * half.x, (v.y * 2f - 1f) * half.y, v.z);
            return transform.position + transform.rotation * local;
        }

        public Vector3 ScreenToViewportPoint(Vector3 p)
        {
            Rect r = pixelRect;
            return new Vector3((p.x - r.x) / r.width, (p.y - r.y) / r.height, p.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(ScreenToViewportPoint(p)); }
    }

    public struct LayerMask
    {
        int m_Mask;
        static string[] s_Names;

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask m = new LayerMask();
            m.m_Mask = intVal;
            return m;
        }

        internal static void ClearNames() { s_Names = null; }

        // The project's tag manager: Resources/Layers.json {"layers": [name of layer 0, 1, ...]}.
        static string[] Names
        {
            get
            {
                if (s_Names != null) return s_Names;
                string[] names = new string[32];
                names[0] = "Default";
                names[1] = "TransparentFX";
                names[2] = "Ignore Raycast";
                names[4] = "Water";
                names[5] = "UI";
                string file = Path.Combine(Engine.ResourcesFolder, "Layers.json");
                if (File.Exists(file))
                {
                    try
                    {
                        using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
                        {
                            JsonElement arr;
                            if (doc.RootElement.TryGetProperty("layers", out arr))
                            {
                                int i = 0;
                                foreach (JsonElement e in arr.EnumerateArray())
                                {
                                    if (i >= 32) break;
                                    string n = e.ValueKind == JsonValueKind.String ? e.GetString() : null;
                                    if (!string.IsNullOrEmpty(n)) names[i] = n;
                                    i++;
                                }
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Debug.LogError("Layers.json: " + e.Message);
                    }
                }
                s_Names = names;
                return names;
            }
        }

        public static int NameToLayer(string layerName)
        {
            string[] names = Names;
            for (int i = 0; i < names.Length; i++)
            {
                if (names[i] == layerName) return i;
            }
            return -1;
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer != -1) mask |= 1 << layer;
            }
            return mask;
        }
    }
}
