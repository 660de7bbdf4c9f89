using System;
using System.Collections.Generic;

namespace Melsatra {
    /// <summary>
    /// The service container: the start registers each service and manager once, and the views
    /// find them by type. Clear empties it before a scene is loaded again.
    /// </summary>
    public static class SC {
        private static Dictionary<Type, object> _instances = new Dictionary<Type, object>();

        public static void Register<T>(T instance) {
            _instances[typeof(T)] = instance;
        }

        /// <summary>
        /// Throws when nothing of that type is registered.
        /// </summary>
        public static T Resolve<T>() {
            object instance;
            if (!_instances.TryGetValue(typeof(T), out instance)) {
                throw new InvalidOperationException(typeof(T).Name + " is not registered");
            }
            return (T) instance;
        }

        /// <summary>
        /// Leaves the default value (null for a class) when nothing of that type is registered.
        /// </summary>
        public static bool TryResolve<T>(out T instance) {
            object registered;
            var found = _instances.TryGetValue(typeof(T), out registered);
            instance = found ? (T) registered : default(T);
            return found;
        }

        public static void Clear() {
            _instances.Clear();
        }
    }
}
