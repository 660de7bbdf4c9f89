// Stands in for UnityEngine.Object: the base of engine objects, with Instantiate and Destroy.
using System;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized] internal bool destroyed;
        [NonSerialized] private string _name;

        public virtual string name { get { return _name; } set { _name = value; } }

        public static T Instantiate<T>(T original) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var clone = SceneGraph.Clone(source);
            return original is GameObject ? (T)(Object)clone : (T)(Object)clone.GetComponent(original.GetType());
        }

        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) SceneGraph.Destroy(go);
            else if (obj is Component c && !c.destroyed)
            {
                (c as MonoBehaviour)?.StopAllCoroutines();
                (c as MonoBehaviour)?.CancelInvoke();
                // Removed at once here; Unity's Destroy waits until after the current Update loop.
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else if (obj != null) obj.destroyed = true;
        }

        // A destroyed object equals null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return base.GetHashCode(); }
        /// <summary>
        /// Gives the name alone; Unity adds the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }
    }
}
