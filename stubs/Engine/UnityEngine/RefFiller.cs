// Stand-in for the engine: fills the serialized references a built scene object or prefab would have had from the
// editor. Each null serialized field (public or [SerializeField], not [HideInInspector]) of the game's components:
//  - GameObject / Transform / component: a descendant named exactly after the field (carrying that component; a
//    concrete component is added to it if missing); for a scene object, else the one scene object carrying that
//    game component if there is exactly one; else a new child of that name carrying it, filled the same way down
//    to a small depth;
//  - asset (Sprite, AudioClip, Texture, Material...): a blank placeholder named after the field;
//  - arrays and lists: empty; strings: ""; [Serializable] classes: a new instance (as the engine's deserializer does).
// Components added at run time with AddComponent are not filled, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class RefFiller
    {
        const int MaxDepth = 3;

        internal static void Fill(GameObject root, bool sceneObject)
        {
            // new children join the template, or wait with their Awake like the rest of the scene object
            if (sceneObject) Runtime.deferDepth++; else Runtime.templateDepth++;
            try
            {
                foreach (var go in root.Walk(true).ToList())
                    foreach (var c in go.components.ToArray())
                        FillComponent(c, sceneObject, 0);
            }
            finally { if (sceneObject) Runtime.deferDepth--; else Runtime.templateDepth--; }
        }

        static void FillComponent(Component c, bool sceneObject, int level)
        {
            if (c == null || c is Transform || Cloner.IsEngineType(c.GetType())) return;
            for (var t = c.GetType(); t != null && !Cloner.IsEngineType(t); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!Serialization.IsSerializedField(f) || f.GetCustomAttribute<HideInInspector>() != null) continue;
                    if (f.GetValue(c) != null) continue;
                    var ft = f.FieldType;
                    object value = null;
                    if (ft.IsArray) value = Array.CreateInstance(ft.GetElementType(), 0);
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) value = Activator.CreateInstance(ft);
                    else if (ft == typeof(string)) value = "";
                    else if (typeof(Object).IsAssignableFrom(ft)) value = Reference(c, f.Name, ft, sceneObject, level);
                    else if (!ft.IsValueType && ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                        value = Activator.CreateInstance(ft, true);
                    if (value != null) f.SetValue(c, value);
                }
            }
        }

        static object Reference(Component owner, string name, Type ft, bool sceneObject, int level)
        {
            bool isObjectRef = ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft);
            if (!isObjectRef)
            {
                if (ft.IsAbstract || ft == typeof(Object)) return null;
                var asset = (Object)Activator.CreateInstance(ft, true);
                asset.name = name;
                return asset;
            }
            var named = Descendant(owner.gameObject, name);
            if (named != null)
            {
                if (ft == typeof(GameObject)) return named;
                var comp = named.GetComponent(ft);
                if (comp != null) return comp;
                if (!ft.IsAbstract)
                {
                    comp = named.AddComponent(ft);
                    if (level < MaxDepth) FillComponent(comp, sceneObject, level + 1);
                    return comp;
                }
            }
            if (sceneObject && ft != typeof(GameObject) && ft != typeof(Transform) && !Cloner.IsEngineType(ft))
            {
                var found = Runtime.SceneObjects().Where(g => g != owner.gameObject).Select(g => g.GetComponent(ft)).Where(x => x != null).ToList();
                if (found.Count == 1) return found[0];
            }
            if (level >= MaxDepth || ft.IsAbstract) return null;
            var child = new GameObject(name);
            child.transform.SetParent(owner.transform, false);
            if (ft == typeof(GameObject)) return child;
            if (ft == typeof(Transform)) return child.transform;
            var nc = child.AddComponent(ft);
            FillComponent(nc, sceneObject, level + 1);
            return nc;
        }

        static GameObject Descendant(GameObject go, string name)
        {
            var q = new Queue<Transform>();
            foreach (var c in go.transform.children) q.Enqueue(c);
            while (q.Count > 0)
            {
                var t = q.Dequeue();
                if (t.name == name) return t.gameObject;
                foreach (var c in t.children) q.Enqueue(c);
            }
            return null;
        }
    }
}
