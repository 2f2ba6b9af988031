// Stand-in for the Unity engine's object model (UnityEngine): objects, game objects, components,
// transforms and the scripts' life cycle. It is not Unity: it holds only what the game's scripts call,
// so that they run outside the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        private string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a, bNull = !b;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        /// <summary>
        /// Gives the bare name, whereas Unity's Object.ToString adds the type in brackets after the
        /// name.
        /// </summary>
        public override string ToString() { return name; }

        public static Object Instantiate(Object original)
        {
            GameObject go = original as GameObject;
            if (go != null) return go.Clone();
            Component c = (Component)original;
            return c.gameObject.Clone().components[c.gameObject.components.IndexOf(c)];
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

        /// <summary>
        /// Unity destroys the object at the end of the current frame, but this removes it at once,
        /// so it is gone for the rest of the same frame.
        /// </summary>
        public static void Destroy(Object obj) { DestroyImmediate(obj); }

        public static void DestroyImmediate(Object obj)
        {
            if (!obj) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                obj.destroyed = true;
                ((Component)obj).gameObject.components.Remove((Component)obj);
                return;
            }
            foreach (Transform child in go.transform.children.ToArray()) DestroyImmediate(child.gameObject);
            go.transform.SetParent(null, false);
            foreach (Component c in go.components) c.destroyed = true;
            go.destroyed = true;
            GameObject.scene.Remove(go);
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>(false).FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>(bool includeInactive) where T : Object
        {
            return GameObject.scene.Where(g => includeInactive || g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;
        public int layer;
        public string tag = "Untagged";

        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            if (inScene) scene.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Activation here only runs Awake on scripts not yet awoken; Unity also calls OnEnable
            // on activation and OnDisable on deactivation, and this stub never calls either.
            active = value;
            if (activeInHierarchy) AwakeAll();
        }

        private void AwakeAll()
        {
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray()) m.DoAwake();
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.active) child.gameObject.AwakeAll();
        }

        private void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            if (type == typeof(RectTransform) || typeof(UI.Graphic).IsAssignableFrom(type)) MakeRect();
            if (type == typeof(RectTransform)) return transform;
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            MonoBehaviour m = c as MonoBehaviour;
            if (m != null && activeInHierarchy) m.DoAwake();
            return c;
        }

        /// <summary>UI objects carry a RectTransform in place of the plain Transform.</summary>
        private void MakeRect()
        {
            if (transform is RectTransform) return;
            Transform old = transform;
            RectTransform rect = new RectTransform();
            rect.gameObject = this;
            rect.localPosition = old.localPosition;
            rect.localRotation = old.localRotation;
            rect.localScale = old.localScale;
            rect.parentTransform = old.parentTransform;
            if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rect;
            rect.children.AddRange(old.children);
            foreach (Transform child in rect.children) child.parentTransform = rect;
            components[components.IndexOf(old)] = rect;
            transform = rect;
        }

        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T[] GetComponentsInChildren<T>()
        {
            if (!activeInHierarchy) return new T[0];
            return GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }

        /// <summary>Calls the method on every script of this object; nothing happens without a receiver.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray())
            {
                // With no receiver this stays silent, unlike Unity, whose default SendMessage logs
                // an error.
                MethodInfo method = MonoBehaviour.FindMethod(m.GetType(), methodName, 1) ?? MonoBehaviour.FindMethod(m.GetType(), methodName, 0);
                if (method != null) method.Invoke(m, method.GetParameters().Length == 1 ? new[] { value } : null);
            }
        }

        internal GameObject Clone()
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(map);
            foreach (Object clone in map.Values)
            {
                if (!(clone is MonoBehaviour)) continue;
                for (Type t = clone.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object value = f.GetValue(clone) as Object;
                        if (value != null && map.ContainsKey(value)) f.SetValue(clone, map[value]);
                    }
            }
            if (copy.activeInHierarchy) copy.AwakeAll();
            return copy;
        }

        private GameObject CloneTree(Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(map.Count == 0 ? name + "(Clone)" : name);
            copy.active = active;
            copy.layer = layer;
            copy.tag = tag;
            if (transform is RectTransform) copy.MakeRect();
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            copy.transform.localScale = transform.localScale;
            map[this] = copy;
            map[transform] = copy.transform;
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                Component clone = c.CloneComponent();
                copy.Attach(clone);
                map[c] = clone;
            }
            foreach (Transform child in transform.children)
                child.gameObject.CloneTree(map).transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }

        public T[] GetComponentsInChildren<T>() { return gameObject.GetComponentsInChildren<T>(); }

        public void SendMessage(string methodName, object value = null) { gameObject.SendMessage(methodName, value); }

        /// <summary>
        /// MemberwiseClone copies every field, private and unserialized ones too, and the copy
        /// shares list and array objects with the original; Unity's Instantiate copies serialized
        /// fields only and gives the copy its own collections.
        /// </summary>
        internal virtual Component CloneComponent() { return (Component)MemberwiseClone(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        private class RunState
        {
            public bool awoken, started;
            public readonly List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();
            public readonly List<IEnumerator> coroutines = new List<IEnumerator>();
        }

        private RunState run = new RunState();

        internal override Component CloneComponent()
        {
            MonoBehaviour clone = (MonoBehaviour)base.CloneComponent();
            clone.run = new RunState();
            return clone;
        }

        internal static MethodInfo FindMethod(Type type, string name, int parameterCount)
        {
            for (; type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameterCount);
                if (m != null) return m;
            }
            return null;
        }

        internal void Call(string methodName)
        {
            MethodInfo m = FindMethod(GetType(), methodName, 0);
            if (m != null) m.Invoke(this, null);
        }

        internal void DoAwake()
        {
            if (run.awoken) return;
            run.awoken = true;
            Call("Awake");
        }

        internal void DoStart()
        {
            if (run.started) return;
            run.started = true;
            Call("Start");
        }

        internal void RunInvokes()
        {
            foreach (KeyValuePair<string, float> due in run.invokes.Where(i => i.Value <= Time.time).ToArray())
            {
                run.invokes.Remove(due);
                Call(due.Key);
            }
        }

        /// <summary>
        /// Each routine moves one step a frame whatever it yields, so a yielded wait or nested
        /// routine does not hold it back as it would in Unity.
        /// </summary>
        internal void StepCoroutines()
        {
            foreach (IEnumerator routine in run.coroutines.ToArray())
                if (!routine.MoveNext()) run.coroutines.Remove(routine);
        }

        public void Invoke(string methodName, float time)
        {
            run.invokes.Add(new KeyValuePair<string, float>(methodName, Time.time + time));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) run.coroutines.Add(routine);
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
            }
        }

        public Vector3 lossyScale { get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
            set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parent == null ? localRotation : parent.rotation * localRotation; }
            set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

        public Vector3 TransformPoint(Vector3 point) { return position + rotation * Vector3.Scale(lossyScale, point); }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            Vector3 v = Quaternion.Inverse(rotation) * (point - position);
            Vector3 s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        /// <summary>
        /// Only a direct child with that exact name matches; Unity's Transform.Find also takes
        /// slash-separated paths to deeper children.
        /// </summary>
        public Transform Find(string childName) { return children.FirstOrDefault(c => c.name == childName); }

        public void LookAt(Transform target)
        {
            Vector3 direction = target.position - position;
            if (direction.sqrMagnitude > 0) rotation = Quaternion.LookRotation(direction);
        }
    }

    public class RectTransform : Transform { }
}
