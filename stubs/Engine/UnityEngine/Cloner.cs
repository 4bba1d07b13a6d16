// Stand-in for the engine: Instantiate's copy of a hierarchy and of its components' serialized field values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Assembly engine = typeof(Object).Assembly;

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<object, object>());
                copy.name = original.name + "(Clone)";
                return copy;
            }

            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var root = CopyTree(srcGo, map);
            foreach (var kv in map.ToList())
                if (kv.Key is Component sc && !(kv.Key is Transform)) CopyFields(sc, (Component)kv.Value, map);
            root.name = srcGo.name + "(Clone)";

            // place it
            if (pos.HasValue)
            {
                if (parent != null) root.transform.SetParentRaw(parent);
                root.transform.position = pos.Value;
                root.transform.rotation = rot.Value;
            }
            else if (parent != null)
            {
                if (worldStays)
                {
                    Vector3 wp = srcGo.transform.position; Quaternion wr = srcGo.transform.rotation;
                    root.transform.SetParentRaw(parent);
                    root.transform.position = wp; root.transform.rotation = wr;
                }
                else root.transform.SetParentRaw(parent);
            }

            if (Runtime.templateDepth == 0 && (parent == null || parent.gameObject.inScene))
            {
                Runtime.RegisterTree(root);
                Runtime.Refresh(root);
            }
            return map[original] as Object;
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var dst = new GameObject(src.name, true);
            dst.layer = src.layer;
            dst.tag = src.tag;
            dst.SetActiveRaw(src.activeSelf);
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            dst.transform.localScale = src.transform.localScale;
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = dst.AddComponentRaw(c.GetType());
                map[c] = nc;
            }
            foreach (var child in src.transform.children)
            {
                if (child.destroyed) continue;
                var cc = CopyTree(child.gameObject, map);
                cc.transform.SetParentRaw(dst.transform);
            }
            return dst;
        }

        // ---- field copy ----
        internal static bool IsEngineType(Type t) { return t.Assembly == engine; }

        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        // the fields Instantiate copies: Unity's serialized fields (public or [SerializeField], not [NonSerialized],
        // of a serializable type); on the stand-in's own component types every instance field not [NonSerialized]
        internal static List<FieldInfo> CopiedFields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                if (t == typeof(Object) || t == typeof(Component) || t == typeof(MonoBehaviour) || t == typeof(Transform) || t == typeof(GameObject)) continue;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly && !IsEngineType(t)) continue;
                    if (t == typeof(Behaviour)) { if (f.Name == "enabledFlag") list.Add(f); continue; }
                    if (IsEngineType(t) && Serialization.IsSerializableType(f.FieldType)) { list.Add(f); continue; }
                    if (Serialization.IsSerializedField(f)) list.Add(f);
                }
            }
            fieldCache[type] = list;
            return list;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            foreach (var f in CopiedFields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
            var t = v.GetType();
            // Values nested deeper than ten levels are returned as they are, so the clone and the
            // original share them, unlike Unity, whose copy does not share plain serializable
            // objects with the original.
            if (t.IsPrimitive || t.IsEnum || v is string || depth > 10) return v;
            if (v is Array arr)
            {
                var na = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) nl.Add(CopyValue(e, map, depth + 1));
                return nl;
            }
            if (t.IsValueType) return v;
            if (Serialization.IsSerializableClass(t) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
            {
                var n = Activator.CreateInstance(t, true);
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(f => IsEngineType(t) ? !f.IsDefined(typeof(NonSerializedAttribute), false) : Serialization.IsSerializedField(f)))
                    f.SetValue(n, CopyValue(f.GetValue(v), map, depth + 1));
                return n;
            }
            return v;
        }
    }
}
