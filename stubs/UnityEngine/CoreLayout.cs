// Stand-in for Unity's engine core (UnityEngine): the layout loader (prefabs and scenes as JSON), Resources, JsonUtility and type lookup.
//
// Layout JSON (see DESIGN.md "Layout JSON"):
//   { "name", "active", "layer" (name from Resources/Layers.json, or a number), "tag",
//     "position", "rotation" (local Euler degrees), "scale", "components": [ {"type": T, field: value, ...} ],
//     "children": [ ... ] }
//   A node { "prefab": "@path", "name", "position", "rotation", "scale", "active", "layer", "tag", "components", "children" }
//   places a copy of that resource; its "components" entries fill the copy's component of that type (or add one) and its
//   "children" are added to the copy.
//   A prefab's root is named by its "name", else by the file name.
// Scene files: Resources/Scenes/<name>.json is { "name": "StartScene", "children": [ ... ] }; the children become the
//   scene's root objects. In a scene file "#Canvas/men" is the root object "Canvas"'s child "men".
// Values: numbers, bools, strings, enums by name (or number), vectors {"x","y","z"} (arrays [x,y,z] too), colours
//   {"r","g","b","a"} (or "#RRGGBBAA"), Quaternion {"x","y","z"} as Euler degrees (or with "w" as is), Rect
//   {"x","y","width","height"}, LayerMask as a number, a layer name or a list of names, arrays and lists, nested
//   [Serializable] objects; references "#path" (an object of this file: GameObject, Transform or the object's component of
//   the field's type) and "@path" (a resource: Resources.Load of the field's type; for a component type the loaded
//   prefab's component). A plain string for a reference field is read as a resource path. "#" references are resolved
//   after the whole file is built. Fields and settable properties are filled by name (exact, then ignoring case).
// Data assets: { "type": "Namespace.ScriptableObjectType", field: value, ... } (cached per path).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.Json;

#pragma warning disable SYSLIB0050 // Unity's [Serializable]/[NonSerialized] rules are read from these flags

namespace UnityEngine
{
    public static class Layout
    {
        internal sealed class Context
        {
            public string file;
            public GameObject root;
            public readonly List<Action> deferred = new List<Action>();
        }

        internal static readonly object Deferred = new object();

        internal static readonly JsonDocumentOptions JsonOptions = new JsonDocumentOptions
        {
            AllowTrailingCommas = true,
            CommentHandling = JsonCommentHandling.Skip
        };

        internal static GameObject Build(string path, JsonElement rootElement)
        {
            Context ctx = new Context { file = path };
            string fileName = path.Substring(path.LastIndexOf('/') + 1);
            GameObject root = BuildNode(rootElement, null, ctx, fileName);
            RunDeferred(ctx);
            return root;
        }

        internal static GameObject BuildScene(string name)
        {
            string file = System.IO.Path.Combine(Engine.ResourcesFolder, "Scenes", name + ".json");
            if (!File.Exists(file)) return null;
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), JsonOptions))
            {
                Context ctx = new Context { file = "Scenes/" + name };
                GameObject root = BuildNode(doc.RootElement, null, ctx, name);
                RunDeferred(ctx);
                return root;
            }
        }

        static void RunDeferred(Context ctx)
        {
            foreach (Action a in ctx.deferred) a();
            ctx.deferred.Clear();
        }

        static string Str(JsonElement node, string key)
        {
            JsonElement v;
            if (node.ValueKind == JsonValueKind.Object && node.TryGetProperty(key, out v) && v.ValueKind == JsonValueKind.String) return v.GetString();
            return null;
        }

        static GameObject BuildNode(JsonElement node, Transform parent, Context ctx, string defaultName)
        {
            JsonElement v;
            GameObject go;
            bool fromPrefab = false;
            string prefab = Str(node, "prefab");
            if (prefab != null)
            {
                string p = prefab.StartsWith("@") ? prefab.Substring(1) : prefab;
                GameObject template = Resources.Load<GameObject>(p);
                if (template == null)
                {
                    Debug.LogWarning("Layout " + ctx.file + ": prefab '" + p + "' not found");
                    go = new GameObject(p.Substring(p.LastIndexOf('/') + 1), 0, true);
                }
                else
                {
                    go = Cloner.CloneTree(template, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance));
                    fromPrefab = true;
                }
            }
            else
            {
                go = new GameObject(defaultName ?? "GameObject", 0, true);
            }
            string n = Str(node, "name");
            if (n != null) go.name = n;
            if (ctx.root == null) ctx.root = go;
            if (parent != null)
            {
                go.m_Transform.m_Parent = parent;
                parent.m_Children.Add(go.m_Transform);
            }
            if (node.TryGetProperty("active", out v) && (v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False)) go.m_ActiveSelf = v.GetBoolean();
            if (node.TryGetProperty("layer", out v))
            {
                if (v.ValueKind == JsonValueKind.Number) go.layer = v.GetInt32();
                else if (v.ValueKind == JsonValueKind.String)
                {
                    int layer = LayerMask.NameToLayer(v.GetString());
                    if (layer < 0) Debug.LogWarning("Layout " + ctx.file + ": unknown layer '" + v.GetString() + "'");
                    go.layer = Math.Max(0, layer);
                }
            }
            string tag = Str(node, "tag");
            if (tag != null) go.tag = tag;

            if (node.TryGetProperty("components", out v) && v.ValueKind == JsonValueKind.Array)
            {
                List<Type> added = new List<Type>();
                foreach (JsonElement ce in v.EnumerateArray())
                {
                    string typeName = ce.ValueKind == JsonValueKind.String ? ce.GetString() : Str(ce, "type");
                    Type t = TypeResolver.Resolve(typeName, typeof(Component));
                    if (t == null || t.IsAbstract)
                    {
                        Debug.LogWarning("Layout " + ctx.file + ": unknown component type '" + typeName + "'");
                        continue;
                    }
                    Component c = null;
                    if (typeof(Transform).IsAssignableFrom(t))
                    {
                        c = go.AddComponentInternal(t);
                    }
                    else
                    {
                        if (fromPrefab)
                        {
                            foreach (Component existing in go.m_Components)
                            {
                                if (existing.GetType() == t && !added.Contains(t)) c = existing;
                            }
                        }
                        if (c == null)
                        {
                            c = (Component)Activator.CreateInstance(t, true);
                            c.m_GameObject = go;
                            go.m_Components.Add(c);
                            SerializationRules.FillDefaults(c);
                        }
                    }
                    added.Add(t);
                    if (ce.ValueKind == JsonValueKind.Object) Fill(c, ce, ctx, true);
                }
            }

            Transform tr = go.m_Transform;
            if (node.TryGetProperty("position", out v)) tr.m_LocalPosition = (Vector3)ConvertValue(v, typeof(Vector3), ctx, null);
            if (node.TryGetProperty("rotation", out v))
            {
                Vector3 e = (Vector3)ConvertValue(v, typeof(Vector3), ctx, null);
                tr.m_LocalRotation = Quaternion.Euler(e);
            }
            if (node.TryGetProperty("scale", out v)) tr.m_LocalScale = (Vector3)ConvertValue(v, typeof(Vector3), ctx, null);

            if (node.TryGetProperty("children", out v) && v.ValueKind == JsonValueKind.Array)
            {
                foreach (JsonElement child in v.EnumerateArray()) BuildNode(child, go.m_Transform, ctx, null);
            }
            return go;
        }

        // ---- filling objects ----

        internal sealed class Member
        {
            public FieldInfo fieldInfo;
            public PropertyInfo propertyInfo;
            public System.Type Type { get { return fieldInfo != null ? fieldInfo.FieldType : propertyInfo.PropertyType; } }

            public void Set(object target, object value)
            {
                if (fieldInfo != null) fieldInfo.SetValue(target, value);
                else propertyInfo.SetValue(target, value);
            }
        }

        static readonly Dictionary<string, Member> s_Members = new Dictionary<string, Member>();

        static bool IsCoreBase(Type t)
        {
            return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(Transform);
        }

        internal static Member FindMember(Type type, string name, bool properties)
        {
            string key = type.AssemblyQualifiedName + "|" + name + "|" + properties;
            Member m;
            if (s_Members.TryGetValue(key, out m)) return m;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            foreach (bool ignoreCase in new[] { false, true })
            {
                StringComparison cmp = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
                for (Type t = type; !IsCoreBase(t) && m == null; t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(flags))
                    {
                        if (!f.IsInitOnly && !f.IsLiteral && string.Equals(f.Name, name, cmp))
                        {
                            m = new Member { fieldInfo = f };
                            break;
                        }
                    }
                }
                if (m == null && properties)
                {
                    for (Type t = type; t != null && t != typeof(object) && m == null; t = t.BaseType)
                    {
                        foreach (PropertyInfo p in t.GetProperties(flags))
                        {
                            if (p.CanWrite && p.GetIndexParameters().Length == 0 && p.SetMethod != null && string.Equals(p.Name, name, cmp))
                            {
                                m = new Member { propertyInfo = p };
                                break;
                            }
                        }
                    }
                }
                if (m != null) break;
            }
            s_Members[key] = m;
            return m;
        }

        internal static void Fill(object target, JsonElement obj, Context ctx, bool properties)
        {
            foreach (JsonProperty p in obj.EnumerateObject())
            {
                if (p.Name == "type" && (target is Object)) continue;
                Member m = FindMember(target.GetType(), p.Name, properties);
                if (m == null)
                {
                    Debug.LogWarning("Layout " + (ctx == null ? "" : ctx.file) + ": " + target.GetType().Name + " has no member '" + p.Name + "'");
                    continue;
                }
                try
                {
                    Member member = m;
                    object value = ConvertValue(p.Value, m.Type, ctx, x => member.Set(target, x));
                    if (value != Deferred) m.Set(target, value);
                }
                catch (Exception e)
                {
                    Debug.LogWarning("Layout " + (ctx == null ? "" : ctx.file) + ": cannot set " + target.GetType().Name + "." + p.Name + ": " + (e.InnerException ?? e).Message);
                }
            }
        }

        static float F(JsonElement obj, string key, float def)
        {
            JsonElement v;
            if (obj.ValueKind == JsonValueKind.Object && obj.TryGetProperty(key, out v))
            {
                if (v.ValueKind == JsonValueKind.Number) return v.GetSingle();
                if (v.ValueKind == JsonValueKind.String) return float.Parse(v.GetString(), CultureInfo.InvariantCulture);
            }
            return def;
        }

        static float[] Floats(JsonElement v, string[] keys, float[] defaults)
        {
            float[] r = new float[keys.Length];
            if (v.ValueKind == JsonValueKind.Array)
            {
                int i = 0;
                foreach (JsonElement e in v.EnumerateArray())
                {
                    if (i < r.Length) r[i] = e.GetSingle();
                    i++;
                }
                for (; i < r.Length; i++) r[i] = defaults[i];
                return r;
            }
            for (int i = 0; i < keys.Length; i++) r[i] = F(v, keys[i], defaults[i]);
            return r;
        }

        static readonly string[] XYZW = { "x", "y", "z", "w" };
        static readonly string[] RGBA = { "r", "g", "b", "a" };
        static readonly float[] Zero4 = { 0f, 0f, 0f, 0f };

        internal static object ConvertValue(JsonElement v, Type t, Context ctx, Action<object> deferredSet)
        {
            if (v.ValueKind == JsonValueKind.Null || v.ValueKind == JsonValueKind.Undefined)
            {
                return t.IsValueType ? Activator.CreateInstance(t) : null;
            }
            Type underlying = Nullable.GetUnderlyingType(t);
            if (underlying != null) return ConvertValue(v, underlying, ctx, deferredSet);
            if (t == typeof(string))
            {
                return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
            }
            if (t.IsEnum) return ToEnum(v, t);
            if (t == typeof(bool))
            {
                if (v.ValueKind == JsonValueKind.True) return true;
                if (v.ValueKind == JsonValueKind.False) return false;
                if (v.ValueKind == JsonValueKind.Number) return v.GetDouble() != 0;
                return bool.Parse(v.GetString());
            }
            if (t.IsPrimitive || t == typeof(decimal))
            {
                if (t == typeof(char)) return v.GetString()[0];
                if (v.ValueKind == JsonValueKind.Number)
                {
                    long l;
                    if (t != typeof(float) && t != typeof(double) && t != typeof(decimal) && v.TryGetInt64(out l)) return System.Convert.ChangeType(l, t, CultureInfo.InvariantCulture);
                    return System.Convert.ChangeType(v.GetDouble(), t, CultureInfo.InvariantCulture);
                }
                if (v.ValueKind == JsonValueKind.True || v.ValueKind == JsonValueKind.False) return System.Convert.ChangeType(v.GetBoolean() ? 1 : 0, t);
                return System.Convert.ChangeType(v.GetString(), t, CultureInfo.InvariantCulture);
            }
            if (t == typeof(Vector3))
            {
                float[] f = Floats(v, XYZW, Zero4);
                return new Vector3(f[0], f[1], f[2]);
            }
            if (t == typeof(Vector2))
            {
                float[] f = Floats(v, XYZW, Zero4);
                return new Vector2(f[0], f[1]);
            }
            if (t == typeof(Quaternion))
            {
                JsonElement w;
                float[] f = Floats(v, XYZW, new float[] { 0f, 0f, 0f, 1f });
                bool hasW = v.ValueKind == JsonValueKind.Object ? v.TryGetProperty("w", out w) : v.GetArrayLength() == 4;
                return hasW ? new Quaternion(f[0], f[1], f[2], f[3]) : Quaternion.Euler(f[0], f[1], f[2]);
            }
            if (t == typeof(Color))
            {
                if (v.ValueKind == JsonValueKind.String) return ParseHtmlColor(v.GetString());
                float[] f = Floats(v, RGBA, new float[] { 0f, 0f, 0f, 1f });
                return new Color(f[0], f[1], f[2], f[3]);
            }
            if (t == typeof(Color32))
            {
                if (v.ValueKind == JsonValueKind.String) return (Color32)ParseHtmlColor(v.GetString());
                float[] f = Floats(v, RGBA, new float[] { 0f, 0f, 0f, 255f });
                return new Color32((byte)f[0], (byte)f[1], (byte)f[2], (byte)f[3]);
            }
            if (t == typeof(Rect))
            {
                float[] f = Floats(v, new[] { "x", "y", "width", "height" }, Zero4);
                return new Rect(f[0], f[1], f[2], f[3]);
            }
            if (t == typeof(LayerMask))
            {
                if (v.ValueKind == JsonValueKind.Number) return (LayerMask)v.GetInt32();
                if (v.ValueKind == JsonValueKind.String) return (LayerMask)LayerMask.GetMask(v.GetString().Split(new[] { ',', '|' }, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries));
                if (v.ValueKind == JsonValueKind.Array)
                {
                    List<string> names = new List<string>();
                    foreach (JsonElement e in v.EnumerateArray()) names.Add(e.GetString());
                    return (LayerMask)LayerMask.GetMask(names.ToArray());
                }
                return (LayerMask)(int)F(v, "value", 0f);
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (v.ValueKind != JsonValueKind.String) return null;
                string s = v.GetString();
                if (s.Length == 0) return null;
                if (s.StartsWith("#"))
                {
                    if (ctx == null || deferredSet == null)
                    {
                        Debug.LogWarning("Reference " + s + " has no file to resolve in");
                        return null;
                    }
                    ctx.deferred.Add(() => deferredSet(ResolveReference(ctx, s, t)));
                    return Deferred;
                }
                return ResolveResource(s.StartsWith("@") ? s.Substring(1) : s, t, ctx);
            }
            if (t.IsArray)
            {
                Type et = t.GetElementType();
                if (v.ValueKind != JsonValueKind.Array) return Array.CreateInstance(et, 0);
                Array arr = Array.CreateInstance(et, v.GetArrayLength());
                int i = 0;
                foreach (JsonElement e in v.EnumerateArray())
                {
                    int index = i++;
                    object x = ConvertValue(e, et, ctx, val => arr.SetValue(val, index));
                    if (x != Deferred) arr.SetValue(x, index);
                }
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = t.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(t);
                if (v.ValueKind != JsonValueKind.Array) return list;
                foreach (JsonElement e in v.EnumerateArray())
                {
                    int index = list.Count;
                    list.Add(et.IsValueType ? Activator.CreateInstance(et) : null);
                    object x = ConvertValue(e, et, ctx, val => list[index] = val);
                    if (x != Deferred) list[index] = x;
                }
                return list;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>) && v.ValueKind == JsonValueKind.Object)
            {
                Type[] args = t.GetGenericArguments();
                IDictionary dict = (IDictionary)Activator.CreateInstance(t);
                foreach (JsonProperty p in v.EnumerateObject())
                {
                    object key = args[0] == typeof(string) ? p.Name : ConvertValue(JsonDocument.Parse(JsonSerializer.Serialize(p.Name)).RootElement, args[0], ctx, null);
                    dict[key] = ConvertValue(p.Value, args[1], ctx, null);
                }
                return dict;
            }
            if (t == typeof(object))
            {
                switch (v.ValueKind)
                {
                    case JsonValueKind.String: return v.GetString();
                    case JsonValueKind.Number: return v.GetDouble();
                    case JsonValueKind.True: return true;
                    case JsonValueKind.False: return false;
                    default: return v.GetRawText();
                }
            }
            if (v.ValueKind == JsonValueKind.Object && !t.IsAbstract && !t.IsInterface)
            {
                object instance = Activator.CreateInstance(t, true);
                SerializationRules.FillDefaults(instance);
                Fill(instance, v, ctx, true);
                return instance;
            }
            Debug.LogWarning("Layout " + (ctx == null ? "" : ctx.file) + ": cannot read " + v.GetRawText() + " as " + t.Name);
            return t.IsValueType ? Activator.CreateInstance(t) : null;
        }

        static object ToEnum(JsonElement v, Type t)
        {
            if (v.ValueKind == JsonValueKind.Number) return Enum.ToObject(t, v.GetInt64());
            string s = v.GetString().Replace('|', ',');
            return Enum.Parse(t, s, true);
        }

        internal static Color ParseHtmlColor(string s)
        {
            s = s.Trim().TrimStart('#');
            Func<int, float> hex = i => int.Parse(s.Substring(i, 2), NumberStyles.HexNumber) / 255f;
            if (s.Length >= 6) return new Color(hex(0), hex(2), hex(4), s.Length >= 8 ? hex(6) : 1f);
            return Color.white;
        }

        static Object ResolveReference(Context ctx, string s, Type t)
        {
            string path = s.Substring(1);
            if (ctx.root == null)
            {
                Debug.LogWarning("Layout " + ctx.file + ": reference '" + s + "' outside a layout");
                return null;
            }
            Transform tr = path.Length == 0 ? ctx.root.m_Transform : ctx.root.m_Transform.Find(path);
            if (tr == null)
            {
                Debug.LogWarning("Layout " + ctx.file + ": reference '" + s + "' not found");
                return null;
            }
            Object r = ForType(tr.m_GameObject, t);
            if (r == null) Debug.LogWarning("Layout " + ctx.file + ": '" + s + "' has no " + t.Name);
            return r;
        }

        internal static Object ForType(GameObject go, Type t)
        {
            if (go == null) return null;
            if (t.IsAssignableFrom(typeof(GameObject))) return go;
            if (typeof(Component).IsAssignableFrom(t)) return go.GetComponent(t);
            return null;
        }

        static Object ResolveResource(string path, Type t, Context ctx)
        {
            Object r;
            if (typeof(Component).IsAssignableFrom(t))
            {
                r = ForType(Resources.Load<GameObject>(path), t);
            }
            else if (t == typeof(Object))
            {
                r = Resources.Load(path);
            }
            else
            {
                r = Resources.Load(path, t);
            }
            if (r == null) Debug.LogWarning("Layout " + (ctx == null ? "" : ctx.file) + ": resource '" + path + "' (" + t.Name + ") not found");
            return r;
        }
    }

    // Unity's serialization rules, shared by layouts, Instantiate and JsonUtility.
    internal static class SerializationRules
    {
        internal static readonly Assembly StubAssembly = typeof(Object).Assembly;

        internal static bool IsCoreBase(Type t)
        {
            return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour)
                || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(Transform) || t == typeof(ValueType);
        }

        // Instance fields declared below the engine's base classes.
        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; !IsCoreBase(t); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(flags))
                {
                    if (!f.IsLiteral) yield return f;
                }
            }
        }

        static readonly System.Collections.Concurrent.ConcurrentDictionary<FieldInfo, bool> s_Serialized = new System.Collections.Concurrent.ConcurrentDictionary<FieldInfo, bool>();

        internal static bool IsSerializedField(FieldInfo f) { return s_Serialized.GetOrAdd(f, ComputeSerialized); }

        static bool ComputeSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0) return false;
            if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) return false;
            return IsSerializableType(f.FieldType, 0);
        }

        internal static bool IsSerializableType(Type t, int depth)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsPointer || t.IsInterface) return false;
            if (t.IsArray) return depth == 0 && t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType(), 1);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return depth == 0 && IsSerializableType(t.GetGenericArguments()[0], 1);
            if (t.Assembly == StubAssembly && t.IsValueType) return true;
            if (t.IsAbstract || t.IsGenericTypeDefinition) return false;
            // A closed Dictionary type passes this test, because .NET marks Dictionary as
            // [Serializable] and gives it a parameterless constructor. Unity, by contrast, never
            // serializes dictionary fields.
            return (t.Attributes & TypeAttributes.Serializable) != 0 && (t.IsValueType || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null);
        }

        static bool IsGameType(Type t) { return t.Assembly != StubAssembly && !t.Assembly.GetName().Name.StartsWith("System"); }

        // As after Unity deserializes: game-declared serialized fields are never null (strings "", empty arrays and lists,
        // default [Serializable] objects).
        internal static void FillDefaults(object obj) { FillDefaults(obj, 0); }

        static void FillDefaults(object obj, int depth)
        {
            // Unity's serializer follows nested [Serializable] objects up to ten levels deep. This
            // stub stops creating default instances below depth 7, so null class-typed fields
            // deeper than that stay null.
            if (obj == null || depth > 7) return;
            foreach (FieldInfo f in Fields(obj.GetType()))
            {
                if (!IsGameType(f.DeclaringType) || !IsSerializedField(f)) continue;
                Type t = f.FieldType;
                object value = f.GetValue(obj);
                if (value != null)
                {
                    if (!t.IsValueType && !typeof(Object).IsAssignableFrom(t) && !t.IsArray && t != typeof(string) && !(value is IList)) FillDefaults(value, depth + 1);
                    continue;
                }
                if (typeof(Object).IsAssignableFrom(t)) continue;
                if (t == typeof(string)) f.SetValue(obj, "");
                else if (t.IsArray) f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(obj, Activator.CreateInstance(t));
                else if (!t.IsValueType && depth < 7)
                {
                    object instance;
                    try
                    {
                        instance = Activator.CreateInstance(t, true);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    FillDefaults(instance, depth + 1);
                    f.SetValue(obj, instance);
                }
            }
        }
    }

    internal static class TypeResolver
    {
        static readonly Dictionary<string, Type> s_Cache = new Dictionary<string, Type>();
        static List<Assembly> s_Assemblies;

        static bool IsFramework(string name)
        {
            return name.StartsWith("System") || name.StartsWith("Microsoft") || name == "netstandard" || name == "mscorlib" || name.StartsWith("xunit") || name.StartsWith("testhost");
        }

        // The stubs assembly and every assembly that references it, game and tests included (loaded if needed).
        static List<Assembly> Assemblies(bool refresh)
        {
            if (s_Assemblies != null && !refresh) return s_Assemblies;
            string stubs = SerializationRules.StubAssembly.GetName().Name;
            HashSet<string> seen = new HashSet<string>();
            List<Assembly> result = new List<Assembly>();
            Queue<Assembly> queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            while (queue.Count > 0)
            {
                Assembly a = queue.Dequeue();
                string name = a.GetName().Name;
                if (a.IsDynamic || !seen.Add(name) || IsFramework(name)) continue;
                bool usesStubs = name == stubs;
                foreach (AssemblyName r in a.GetReferencedAssemblies())
                {
                    if (r.Name == stubs) usesStubs = true;
                    if (seen.Contains(r.Name) || IsFramework(r.Name)) continue;
                    try
                    {
                        queue.Enqueue(Assembly.Load(r));
                    }
                    catch (Exception)
                    {
                    }
                }
                if (usesStubs) result.Add(a);
            }
            // The game's assemblies first, then the stand-ins.
            result.Sort((x, y) => (x == SerializationRules.StubAssembly ? 1 : 0) - (y == SerializationRules.StubAssembly ? 1 : 0));
            s_Assemblies = result;
            return result;
        }

        // By full name first, then by unique short name, over the game and stub assemblies.
        public static Type Resolve(string name, Type baseType)
        {
            if (string.IsNullOrEmpty(name)) return null;
            string key = baseType.FullName + "|" + name;
            Type found;
            if (s_Cache.TryGetValue(key, out found)) return found;
            found = Find(name, baseType, Assemblies(false)) ?? Find(name, baseType, Assemblies(true));
            if (found != null) s_Cache[key] = found;
            return found;
        }

        static Type Find(string name, Type baseType, List<Assembly> assemblies)
        {
            foreach (Assembly a in assemblies)
            {
                Type t = a.GetType(name);
                if (t != null && baseType.IsAssignableFrom(t)) return t;
            }
            List<Type> matches = new List<Type>();
            foreach (Assembly a in assemblies)
            {
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = Array.FindAll(e.Types, x => x != null);
                }
                foreach (Type t in types)
                {
                    if (t.Name == name && baseType.IsAssignableFrom(t) && !t.IsGenericTypeDefinition) matches.Add(t);
                }
            }
            if (matches.Count > 1)
            {
                Debug.LogWarning("Type name '" + name + "' is ambiguous (" + matches[0].FullName + ", " + matches[1].FullName + "); using " + matches[0].FullName);
            }
            return matches.Count > 0 ? matches[0] : null;
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        internal static void ClearCache() { s_Cache.Clear(); }

        /// <summary>
        /// Unity's Resources.Load finds assets of any imported kind in any Resources folder. This
        /// stub reads only a .json file at this one path under Engine.ResourcesFolder.
        /// </summary>
        static string FileOf(string path) { return System.IO.Path.Combine(Engine.ResourcesFolder, path + ".json"); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null) return null;
            path = path.Trim().Replace('\\', '/').TrimStart('/');
            Type type = systemTypeInstance ?? typeof(Object);
            Object asset = LoadFile(path);
            if (asset != null)
            {
                if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
                return type.IsInstanceOfType(asset) ? asset : null;
            }
            // Unity returns null for every path that has no asset. This stub returns null only for
            // the types listed here. For any other concrete type with a public parameterless
            // constructor, it goes on to make and cache a placeholder.
            if (type.IsAbstract || type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)
                || typeof(ScriptableObject).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null)
            {
                return null;
            }
            // No file: a blank placeholder named after the path's last part (sprites, clips, textures, materials...).
            string key = path + "|" + type.FullName;
            Object placeholder;
            if (!s_Cache.TryGetValue(key, out placeholder) || placeholder == null)
            {
                placeholder = (Object)Activator.CreateInstance(type);
                placeholder.name = path.Substring(path.LastIndexOf('/') + 1);
                s_Cache[key] = placeholder;
            }
            return placeholder;
        }

        static Object LoadFile(string path)
        {
            Object cached;
            if (s_Cache.TryGetValue(path, out cached)) return cached;
            string file = FileOf(path);
            if (!File.Exists(file)) return null;
            string name = path.Substring(path.LastIndexOf('/') + 1);
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file), Layout.JsonOptions))
            {
                JsonElement root = doc.RootElement;
                JsonElement typeElement;
                if (root.ValueKind == JsonValueKind.Object && root.TryGetProperty("type", out typeElement) && typeElement.ValueKind == JsonValueKind.String)
                {
                    Type t = TypeResolver.Resolve(typeElement.GetString(), typeof(ScriptableObject));
                    if (t == null || t.IsAbstract)
                    {
                        Debug.LogError("Resources: unknown asset type '" + typeElement.GetString() + "' in " + path);
                        return null;
                    }
                    ScriptableObject so = (ScriptableObject)Activator.CreateInstance(t, true);
                    so.name = name;
                    s_Cache[path] = so;
                    SerializationRules.FillDefaults(so);
                    Layout.Context ctx = new Layout.Context { file = path };
                    Layout.Fill(so, root, ctx, true);
                    foreach (Action a in ctx.deferred) a();
                    Engine.ScriptableObjectCreated(so);
                    return so;
                }
                GameObject template = Layout.Build(path, root);
                if (!root.TryGetProperty("name", out typeElement)) template.name = name;
                s_Cache[path] = template;
                return template;
            }
        }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync(path, typeof(Object)); }

        // Done on the next frame.
        public static ResourceRequest LoadAsync(string path, Type type)
        {
            ResourceRequest r = new ResourceRequest();
            // Unity's LoadAsync starts the load in the background and supplies the asset later.
            // Here the asset is loaded at once during this call, and only completion is held back
            // until the next frame.
            r.m_Asset = Load(path, type);
            r.m_DoneFrame = Time.frameCount + 1;
            return r;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Unity's UnloadUnusedAssets actually frees unreferenced assets. This one frees
            // nothing and leaves the Resources cache as it is, and the operation is already
            // complete when it is returned.
            AsyncOperation op = new AsyncOperation();
            op.Complete();
            return op;
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            object obj = Activator.CreateInstance(type, true);
            FromJsonOverwrite(json, ref obj);
            return obj;
        }

        static void FromJsonOverwrite(string json, ref object obj)
        {
            if (string.IsNullOrEmpty(json)) return;
            // Unity's JsonUtility reports malformed JSON with an ArgumentException. Here
            // JsonDocument.Parse throws System.Text.Json's JsonException instead.
            using (JsonDocument doc = JsonDocument.Parse(json, Layout.JsonOptions))
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
                FillSerialized(obj, doc.RootElement);
            }
        }

        static void FillSerialized(object target, JsonElement obj)
        {
            foreach (JsonProperty p in obj.EnumerateObject())
            {
                FieldInfo field = null;
                foreach (FieldInfo f in SerializationRules.Fields(target.GetType()))
                {
                    if (f.Name == p.Name && SerializationRules.IsSerializedField(f))
                    {
                        field = f;
                        break;
                    }
                }
                if (field == null) continue;
                try
                {
                    Type t = field.FieldType;
                    object value;
                    if (!t.IsValueType && t != typeof(string) && !t.IsArray && !typeof(IList).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
                        && p.Value.ValueKind == JsonValueKind.Object)
                    {
                        value = Activator.CreateInstance(t, true);
                        FillSerialized(value, p.Value);
                    }
                    else
                    {
                        value = Layout.ConvertValue(p.Value, t, null, null);
                    }
                    field.SetValue(target, value);
                }
                catch (Exception)
                {
                    // Unity's JsonUtility skips values it cannot read.
                }
            }
        }
    }
}
