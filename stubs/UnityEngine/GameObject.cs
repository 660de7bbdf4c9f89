// Stands in for UnityEngine.GameObject: a named, tagged node of the scene with components and an active state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        [NonSerialized] internal readonly List<Component> components = new List<Component>();
        [NonSerialized] internal bool _activeSelf = true, asset;

        public string tag = "Untagged";

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            // Every object starts with a RectTransform here; Unity's new GameObject gets a plain
            // Transform.
            components.Add(new RectTransform { gameObject = this });
            SceneGraph.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return _activeSelf; } }
        public bool activeInHierarchy { get { return _activeSelf && (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy); } }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            _activeSelf = value;
            SceneGraph.ActiveChanged(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            var component = SceneGraph.Attach(this, type);
            SceneGraph.FillFields(component);
            if (activeInHierarchy) SceneGraph.Awake(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return SceneGraph.Tree(this).Where(go => includeInactive || go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var found = t.gameObject.activeInHierarchy ? t.gameObject.GetComponent<T>() : default(T);
                if (found != null) return found;
            }
            return default(T);
        }

        public static GameObject Find(string name)
        {
            // Names match whole here, while Unity reads a name with / as a hierarchy path.
            return SceneGraph.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An undefined tag gives null here, unlike Unity, which throws.
            return SceneGraph.objects.FirstOrDefault(go => go.tag == tag && go.activeInHierarchy);
        }
    }
}
