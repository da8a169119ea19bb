// Plain stand-in for Unity's objects, components and hierarchy, written from this project's calls.
// Host plays the engine's part: it runs frames and finds Awake, Start, FixedUpdate, Update,
// OnDrawGizmos and OnDestroy by name. Rotation is stored, not applied; anchors and pivots are stored,
// and anchoredPosition is localPosition's x and y.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine.UI;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static GameObject Instantiate(GameObject original)
        {
            GameObject copy = GameObject.Copy(original, null);
            copy.name += "(Clone)";
            if (copy.activeInHierarchy) copy.Wake();
            return copy;
        }

        /// <summary>Destroys a GameObject and its children at once, sending OnDestroy.</summary>
        public static void Destroy(Object obj)
        {
            // This stub destroys at once and takes only a GameObject, unlike Unity, which destroys
            // at the end of the frame and also accepts a single component; here a component makes
            // the cast throw.
            var go = (GameObject)obj;
            go.transform.SetParent(null, false);
            go.Kill();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        bool destroyed;
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            all.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy =>
            active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent, unlike Unity, which sends them as the object
            // becomes active or inactive in the hierarchy.
            active = value;
            if (activeInHierarchy) Wake();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(required.type.IsInstanceOfType)) AddComponent(required.type);
            if (type == typeof(RectTransform)) return transform as RectTransform ?? ToRect();
            var component = (Component)Activator.CreateInstance(type);
            Attach(component);
            if (activeInHierarchy) Wake();
            return component;
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        /// <summary>Turns the Transform into a RectTransform in the same place of the hierarchy.</summary>
        RectTransform ToRect()
        {
            Transform old = transform;
            var rect = new RectTransform { gameObject = this, parent = old.parent, children = old.children,
                localPosition = old.localPosition, localScale = old.localScale, localEulerAngles = old.localEulerAngles };
            foreach (Transform child in rect.children) child.parent = rect;
            if (rect.parent != null) rect.parent.children[rect.parent.children.IndexOf(old)] = rect;
            components[0] = rect;
            return rect;
        }

        /// <summary>Calls Awake once on each component not yet awake, down the active hierarchy.</summary>
        internal void Wake()
        {
            foreach (Component component in components.ToArray())
                if (!component.awoken)
                {
                    component.awoken = true;
                    Host.Send(component, "Awake");
                }
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeSelf) child.gameObject.Wake();
        }

        internal void Kill()
        {
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Kill();
            foreach (Component component in components)
                if (component.awoken) Host.Send(component, "OnDestroy");
            destroyed = true;
            all.Remove(this);
        }

        internal static GameObject Copy(GameObject source, Transform parent)
        {
            var go = new GameObject(source.name) { layer = source.layer, active = source.active };
            go.components.Clear();
            foreach (Component component in source.components) go.Attach(component.Clone());
            go.transform.children = new List<Transform>();
            go.transform.parent = null;
            go.transform.SetParent(parent, false);
            foreach (Transform child in source.transform.children) Copy(child.gameObject, go.transform);
            return go;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Components of type T on this object and its children, active objects only.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            if (!activeInHierarchy) return;
            found.AddRange(components.OfType<T>());
            foreach (Transform child in transform.children) child.gameObject.Collect(found);
        }

        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray()) Host.Send(component, methodName);
        }

        /// <summary>Walks a path such as "a/b/c" by names from a root object.</summary>
        public static GameObject Find(string name)
        {
            // A name with no slash matches only root objects here, unlike Unity, which looks for
            // that name anywhere in the active hierarchy.
            string[] names = name.Split('/');
            foreach (GameObject root in all.Where(g => g.transform.parent == null && g.name == names[0]))
            {
                Transform t = root.transform;
                foreach (string part in names.Skip(1)) t = t?.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            return null;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        /// <summary>A copy with the same field values, not yet awake or started.</summary>
        internal Component Clone()
        {
            // Every field is copied shallowly, so a reference to an object inside the original
            // hierarchy still points there in the copy, unlike Unity's Instantiate, which points
            // it at the copied object.
            var copy = (Component)MemberwiseClone();
            copy.awoken = copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component { }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        public Transform parent { get; internal set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 localEulerAngles { get; set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            Vector3 world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays) position = world;
        }

        Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        /// <summary>World position: the parent's position plus its world scale times localPosition.</summary>
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent == null)
                {
                    localPosition = value;
                    return;
                }
                Vector3 scale = parent.lossyScale, offset = value - parent.position;
                localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
            }
        }
    }

    public class RectTransform : Transform
    {
        public enum Edge { Left, Right, Top, Bottom }
        /// <summary>
        /// These are independent fields here, unlike Unity, where sizeDelta, offsetMin and
        /// offsetMax are derived from each other and from the anchors, so setting one changes the
        /// others.
        /// </summary>
        public Vector2 sizeDelta, anchorMin, anchorMax, offsetMin, offsetMax;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);

        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }

        /// <summary>Anchors to one edge of the parent, inset from it, with the given size along that axis.</summary>
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            int axis = edge == Edge.Left || edge == Edge.Right ? 0 : 1;
            bool far = edge == Edge.Right || edge == Edge.Top;
            anchorMin[axis] = anchorMax[axis] = far ? 1 : 0;
            sizeDelta[axis] = size;
            Vector2 anchored = anchoredPosition;
            anchored[axis] = far ? -inset - size * (1 - pivot[axis]) : inset + size * pivot[axis];
            anchoredPosition = anchored;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class ExecuteInEditMode : Attribute { }
    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    /// <summary>The engine's part: one Frame call runs one frame of the scene.</summary>
    public static class Host
    {
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            List<MonoBehaviour> live = GameObject.all.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in live)
                if (!behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            // FixedUpdate runs exactly once per Frame here, unlike Unity, which runs it as many
            // times as the fixed timestep fits the elapsed time, even none; LateUpdate is never
            // sent.
            Run(live, "FixedUpdate");
            DOTween.Update(deltaTime);
            Run(live, "Update");
            foreach (GridLayoutGroup grid in live.OfType<GridLayoutGroup>())
                if (grid.gameObject.activeInHierarchy) grid.Place();
            Input.keysUp.Clear();
        }

        /// <summary>Unloads the scene: destroys every root object and drops running tweens and gizmos.</summary>
        public static void Clear()
        {
            foreach (GameObject root in GameObject.all.Where(g => g.transform.parent == null).ToArray()) Object.Destroy(root);
            DOTween.Clear();
            Gizmos.drawn.Clear();
        }

        static void Run(List<MonoBehaviour> live, string methodName)
        {
            foreach (MonoBehaviour behaviour in live)
                if (behaviour.gameObject.activeInHierarchy) Send(behaviour, methodName);
        }

        /// <summary>Calls the parameterless method of that name, public or not, declared nearest the type.</summary>
        internal static void Send(object target, string methodName)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public |
                    BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method == null) continue;
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
                return;
            }
        }
    }
}
