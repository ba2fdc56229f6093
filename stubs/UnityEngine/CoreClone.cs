// Stand-in for Unity's engine core (UnityEngine): Instantiate — clones object trees with their components' serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (ReferenceEquals(original, null) || original.m_Destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go)
            {
                return InstantiateTree(go, parent, worldStays, position, rotation, null);
            }
            if (original is Component c)
            {
                Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
                InstantiateTree(c.m_GameObject, parent, worldStays, position, rotation, map);
                return (Object)map[c];
            }
            Object clone = CloneAsset(original);
            if (clone is ScriptableObject so) Engine.ScriptableObjectCreated(so);
            return clone;
        }

        static GameObject InstantiateTree(GameObject src, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation, Dictionary<Object, Object> map)
        {
            if (map == null) map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Transform st = src.m_Transform;
            GameObject clone = CloneTree(src, map);
            clone.name = src.name + "(Clone)";
            Transform ct = clone.m_Transform;
            if (parent != null && !parent.m_Destroyed)
            {
                ct.m_Parent = parent;
                parent.m_Children.Add(ct);
                if (position.HasValue)
                {
                    ct.position = position.Value;
                    ct.rotation = rotation ?? Quaternion.identity;
                }
                else if (worldStays)
                {
                    ct.position = st.position;
                    ct.rotation = st.rotation;
                }
            }
            else
            {
                clone.m_Scene = Engine.ActiveSceneHandle;
                Engine.AddRoot(clone);
                if (position.HasValue)
                {
                    ct.m_LocalPosition = position.Value;
                    ct.m_LocalRotation = rotation ?? Quaternion.identity;
                }
                else
                {
                    ct.m_LocalPosition = st.position;
                    ct.m_LocalRotation = st.rotation;
                }
            }
            Engine.RefreshActive(clone);
            return clone;
        }

        // A copy of the tree in no scene, without messages; map gets source → clone for objects and components.
        internal static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject clone = CloneNode(src, null, map);
            foreach (KeyValuePair<Object, Object> pair in new List<KeyValuePair<Object, Object>>(map))
            {
                if (pair.Key is Component sc) CopyFields(sc, (Component)pair.Value, map);
            }
            return clone;
        }

        static GameObject CloneNode(GameObject s, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(s.name, 0, true);
            g.m_ActiveSelf = s.m_ActiveSelf;
            g.layer = s.layer;
            g.tag = s.tag;
            map[s] = g;
            if (s.m_Transform.GetType() != typeof(Transform)) g.AddComponentInternal(s.m_Transform.GetType());
            Transform st = s.m_Transform, gt = g.m_Transform;
            gt.m_LocalPosition = st.m_LocalPosition;
            gt.m_LocalRotation = st.m_LocalRotation;
            gt.m_LocalScale = st.m_LocalScale;
            map[st] = gt;
            foreach (Component c in s.m_Components)
            {
                if (c == (Component)st || c.m_Destroyed) continue;
                Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
                nc.m_GameObject = g;
                g.m_Components.Add(nc);
                if (c is Behaviour b) ((Behaviour)nc).m_Enabled = b.m_Enabled;
                map[c] = nc;
            }
            if (parent != null)
            {
                gt.m_Parent = parent;
                parent.m_Children.Add(gt);
            }
            foreach (Transform child in st.m_Children)
            {
                if (!child.m_Destroyed) CloneNode(child.m_GameObject, gt, map);
            }
            return g;
        }

        // Per type: the fields Instantiate copies (true = stub rule, false = Unity's serialization rule).
        static readonly Dictionary<Type, KeyValuePair<FieldInfo, bool>[]> s_Plans = new Dictionary<Type, KeyValuePair<FieldInfo, bool>[]>();

        static KeyValuePair<FieldInfo, bool>[] PlanOf(Type type)
        {
            KeyValuePair<FieldInfo, bool>[] plan;
            if (s_Plans.TryGetValue(type, out plan)) return plan;
            List<KeyValuePair<FieldInfo, bool>> list = new List<KeyValuePair<FieldInfo, bool>>();
            foreach (FieldInfo f in SerializationRules.Fields(type))
            {
                if (f.IsStatic || f.IsInitOnly) continue;
                if (f.DeclaringType.Assembly == SerializationRules.StubAssembly)
                {
                    if (IsStubCopyable(f.FieldType)) list.Add(new KeyValuePair<FieldInfo, bool>(f, true));
                }
                else if (SerializationRules.IsSerializedField(f))
                {
                    list.Add(new KeyValuePair<FieldInfo, bool>(f, false));
                }
            }
            plan = list.ToArray();
            s_Plans[type] = plan;
            return plan;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (KeyValuePair<FieldInfo, bool> p in PlanOf(src.GetType()))
            {
                object v = p.Key.GetValue(src);
                p.Key.SetValue(dst, p.Value ? CopyStub(v, map) : CopySerialized(v, map, 0));
            }
            if (dst is Component dc && dc.GetType().Assembly != SerializationRules.StubAssembly) SerializationRules.FillDefaults(dst);
        }

        static bool IsPlain(Type t)
        {
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t);
        }

        static bool IsStubCopyable(Type t)
        {
            if (IsPlain(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsPlain(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsPlain(t.GetGenericArguments()[0]);
            return false;
        }

        static object Remap(object v, Dictionary<Object, Object> map)
        {
            Object target;
            if (v is Object o && map.TryGetValue(o, out target)) return target;
            return v;
        }

        static object CopyStub(object v, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            if (v is Array arr)
            {
                Array copy = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(Remap(arr.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object x in list) copy.Add(Remap(x, map));
                return copy;
            }
            return Remap(v, map);
        }

        static object CopySerialized(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object) return Remap(v, map);
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is decimal) return v;
            if (v is Array arr)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) copy.SetValue(CopySerialized(arr.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (v is IList list && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object x in list) copy.Add(CopySerialized(x, map, depth + 1));
                return copy;
            }
            // Below a nesting depth of eight, the same instance is handed back, so the clone and
            // the original share it. Unity's Instantiate never shares such serialized plain
            // objects with the original.
            if (depth > 7) return v;
            if (t.IsValueType && t.Assembly == SerializationRules.StubAssembly) return v;
            object clone;
            try
            {
                clone = Activator.CreateInstance(t, true);
            }
            catch (Exception)
            {
                // A type that cannot be constructed is also shared with the original rather than
                // copied, unlike Unity.
                return v;
            }
            foreach (KeyValuePair<FieldInfo, bool> p in PlanOf(t))
            {
                object fv = p.Key.GetValue(v);
                p.Key.SetValue(clone, p.Value ? CopyStub(fv, map) : CopySerialized(fv, map, depth + 1));
            }
            return clone;
        }

        static Object CloneAsset(Object original)
        {
            Object clone = (Object)Activator.CreateInstance(original.GetType(), true);
            CopyFields(original, clone, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance));
            clone.name = original.name + "(Clone)";
            return clone;
        }
    }
}
