// Stand-in for Unity: objects, components and the scripts' base classes, only as far as the scripts use
// them. Unity itself cannot run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        // Like Unity, a destroyed object tests false.
        public static implicit operator bool(Object obj) { return obj != null && !obj.destroyed; }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            // Only a GameObject can be copied here: any other original reaches Copy as null and
            // fails. Unity instead copies a component's whole GameObject and returns the copied
            // component.
            GameObject copy = Copy(original as GameObject);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy as T;
        }

        public static void Destroy(Object obj, float t = 0f) { Engine.Destroy(obj, t); }

        public static T[] FindObjectsOfType<T>() {
            return Engine.All().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        // Copies the hierarchy with its components; references inside it are pointed at the copies.
        private static GameObject Copy(GameObject original) {
            var map = new Dictionary<Object, Object>();
            foreach (GameObject go in original.Hierarchy()) {
                map[go] = (GameObject)go.MemberwiseClone();
                foreach (Component c in go.components) { map[c] = c.Clone(); }
            }
            foreach (Object copy in map.Values) {
                for (Type type = copy.GetType(); type != null; type = type.BaseType) {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        field.SetValue(copy, Remap(field.GetValue(copy), map));
                    }
                }
            }
            GameObject root = (GameObject)map[original];
            root.name = original.name + "(Clone)";
            root.transform.parent = null;
            return root;
        }

        private static object Remap(object value, Dictionary<Object, Object> map) {
            if (value is Object obj) { return map.TryGetValue(obj, out Object copy) ? copy : obj; }
            if (value is Object[] array) {
                array = (Object[])array.Clone();
                for (int i = 0; i < array.Length; i++) { array[i] = (Object)Remap(array[i], map); }
                return array;
            }
            if (value is IList list && value.GetType().GetGenericArguments().FirstOrDefault()?.IsSubclassOf(typeof(Object)) == true) {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) { copy.Add(Remap(item, map)); }
                return copy;
            }
            return value;
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        public int layer;
        internal List<Component> components = new List<Component>();

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.roots.Add(this);
        }

        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new() {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        // Like Unity, the message goes to disabled scripts too.
        public void SendMessage(string methodName, object value = null) {
            object[] args = value == null ? new object[0] : new[] { value };
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList()) { Engine.Send(script, methodName, args); }
        }

        public static GameObject Find(string name) { return Engine.All().FirstOrDefault(g => g.activeInHierarchy && g.name == name); }
        /// <summary>
        /// Tags are only compared as strings, so a tag that is not defined gives null in this stub,
        /// where Unity throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) { return Engine.All().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

        internal IEnumerable<GameObject> Hierarchy() {
            return new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.Hierarchy()));
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        /// <summary>
        /// Inactive objects are searched too here, whereas Unity's GetComponentInParent returns
        /// only components on active GameObjects.
        /// </summary>
        public T GetComponentInParent<T>() {
            for (Transform t = transform; t != null; t = t.parent) {
                T found = t.GetComponent<T>();
                if (found != null) { return found; }
            }
            return default;
        }

        internal virtual Component Clone() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;

        /// <summary>
        /// Returns nothing here, where Unity gives back a Coroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class Header : Attribute {
        public Header(string header) { }
    }
}
