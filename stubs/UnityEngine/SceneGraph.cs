// Stands in for the engine's scene: live objects, Awake on activation, the fields a loaded scene would wire,
// cloning for Instantiate, and destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class SceneGraph
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (var child in root.transform.children.ToList())
                foreach (var go in Tree(child.gameObject)) yield return go;
        }

        internal static Component Attach(GameObject go, Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = go;
            go.components.Add(component);
            return component;
        }

        internal static void Awake(Component component)
        {
            if (component is MonoBehaviour b && !b.awoken && !b.destroyed)
            {
                b.awoken = true;
                EngineLoop.Call(b, EngineLoop.FindMethod(b.GetType(), "Awake"));
            }
        }

        // Awake runs when a tree becomes active; coroutines stop when it becomes inactive.
        internal static void ActiveChanged(GameObject root)
        {
            // Only Awake is called on activation here; Unity also calls OnEnable and OnDisable
            // when a tree turns on or off.
            foreach (var go in Tree(root).ToList())
                foreach (var c in go.components.ToList())
                    if (go.activeInHierarchy) Awake(c);
                    else if (c is MonoBehaviour b) b.StopAllCoroutines();
        }

        // Each empty public field of an engine type gets a child object named like the field, as a loaded
        // scene would; fields named ...Prefab and fields of the game's own types are left to the host.
        internal static void FillFields(Component component)
        {
            if (!(component is MonoBehaviour)) return;
            foreach (var f in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                var t = f.FieldType;
                if (f.IsInitOnly || f.GetValue(component) != null) continue;
                if (t.IsArray) f.SetValue(component, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(component, Activator.CreateInstance(t));
                else if ((t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)) && !t.IsAbstract && !f.Name.EndsWith("Prefab") && !IsGameType(t))
                {
                    var child = new GameObject(f.Name);
                    child.transform.SetParent(component.transform, false);
                    f.SetValue(component, t == typeof(GameObject) ? child : typeof(Transform).IsAssignableFrom(t) ? child.transform : (object)child.AddComponent(t));
                }
            }
        }

        private static bool IsGameType(Type t)
        {
            for (; t != null; t = t.BaseType)
                if (t.Namespace != null && t.Namespace.StartsWith("EVL")) return true;
            return false;
        }

        // A clone has new components of the same types with the source's fields; references into the source
        // tree point to the clones.
        internal static GameObject Clone(GameObject source)
        {
            var map = new Dictionary<Object, Object>();
            var root = CloneTree(source, null, map);
            root.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component c) CopyFields(c, (Component)pair.Value, map);
            ActiveChanged(root);
            return root;
        }

        private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, _activeSelf = source.activeSelf };
            map[source] = go;
            map[source.transform] = go.transform;
            if (parent != null) go.transform.SetParent(parent, false);
            foreach (var c in source.components.Skip(1)) map[c] = Attach(go, c.GetType());
            foreach (Transform child in source.transform) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        private static void CopyFields(Component source, Component target, Dictionary<Object, Object> map)
        {
            for (var t = source.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (f.IsPublic || t.Assembly == typeof(Object).Assembly))
                        f.SetValue(target, Remap(f.GetValue(source), map));
        }

        private static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return o != null && map.TryGetValue(o, out var clone) ? clone : value;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(Remap(array.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) copy.Add(Remap(item, map));
                return copy;
            }
            return value;
        }

        internal static void Destroy(GameObject root)
        {
            if (root.destroyed) return;
            root.transform.parent?.children.Remove(root.transform);
            foreach (var go in Tree(root).ToList())
            {
                foreach (var c in go.components)
                {
                    if (c is MonoBehaviour b)
                    {
                        if (b.awoken) EngineLoop.Call(b, EngineLoop.FindMethod(b.GetType(), "OnDestroy"));
                        b.StopAllCoroutines();
                        b.CancelInvoke();
                    }
                    c.destroyed = true;
                }
                go.destroyed = true;
                objects.Remove(go);
            }
        }
    }
}
