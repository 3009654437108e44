// Stand-in for the Unity engine (UnityEngine): objects, components, game objects and transforms.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    public class Object
    {
        [NonSerialized] string objectName;
        [NonSerialized] internal bool destroyed;

        public string name
        {
            get
            {
                Component c = this as Component;
                return c != null && c.go != null ? c.go.name : objectName;
            }
            set
            {
                Component c = this as Component;
                if (c != null && c.go != null)
                {
                    c.go.name = value;
                }
                else
                {
                    objectName = value;
                }
            }
        }

        internal virtual bool alive { get { return !destroyed; } }

        // Unity's null: a destroyed object, or a component never attached, equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || !a.alive;
            bool bNull = (object)b == null || !b.alive;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return o != null; }

        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static Object Instantiate(Object original)
        {
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp == null)
            {
                Object copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject root = Scene.Clone(go ?? comp.go, map);
            return go != null ? root : map[comp];
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object copy = Instantiate(original);
            Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
            // The copy has already been woken inside Instantiate before this position and rotation
            // are set, so its Awake sees the source's place; in Unity the copy is placed first and
            // Awake sees the final position and rotation.
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (obj != null && !Scene.pendingDestroy.Contains(obj))
            {
                Scene.pendingDestroy.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? ((Component)obj).go;
            go.keep = true;
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        [NonSerialized] internal bool awoken;

        internal override bool alive { get { return !destroyed && go != null && !go.destroyed; } }

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public Renderer renderer { get { return go.renderer; } }
        public Rigidbody rigidbody { get { return go.rigidbody; } }
        public Camera camera { get { return go.camera; } }
        public AudioSource audio { get { return go.audio; } }
        public Collider collider { get { return go.collider; } }

        public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public Component GetComponent(string type) { return go.GetComponent(type); }
        public T[] GetComponentsInChildren<T>() where T : Component { return go.GetComponentsInChildren<T>(); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            go.SendMessage(methodName, value, options);
        }

        // What an engine component does when it wakes (an AudioSource playing on awake).
        internal virtual void EngineAwake()
        {
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so setting it runs nothing here; in Unity, changing enabled on a
        /// behaviour sends OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool started;
        [NonSerialized] internal int order;
    }

    public sealed class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool isAsset;
        [NonSerialized] internal bool keep;
        [NonSerialized] internal bool activeSelfValue = true;
        [NonSerialized] Transform transformValue;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            isAsset = Scene.buildingAsset > 0;
            transformValue = new Transform();
            transformValue.go = this;
            components.Add(transformValue);
            if (!isAsset)
            {
                Scene.objects.Add(this);
            }
        }

        public Transform transform { get { return transformValue; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get { return activeSelfValue && (transformValue.parentValue == null || transformValue.parentValue.go.activeInHierarchy); }
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        /// <summary>
        /// Here activation leads only to Awake, for components not yet woken, and deactivation
        /// sends nothing; Unity also sends OnEnable on activation and OnDisable on deactivation.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelfValue = value;
            if (value && activeInHierarchy)
            {
                Scene.Awaken(this);
            }
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className) { return AddComponent(Scene.FindType(className)); }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(req.m_Type1) == null)
                {
                    AddComponent(req.m_Type1);
                }
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (Scene.cloning == 0 && activeInHierarchy)
            {
                Scene.Awaken(c);
            }
            return c;
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && !isAsset)
            {
                mb.order = ++Scene.counter;
                Scene.behaviours.Add(mb);
            }
        }

        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        }

        public Component GetComponent(string type)
        {
            return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type);
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            List<T> found = new List<T>();
            Collect(transformValue, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found) where T : Component
        {
            if (!t.go.activeInHierarchy)
            {
                return;
            }
            found.AddRange(t.go.components.OfType<T>().Where(c => !c.destroyed));
            foreach (Transform child in t.children)
            {
                Collect(child, found);
            }
        }

        /// <summary>
        /// The options argument is ignored: a message with no receiver passes silently here even
        /// with RequireReceiver, where Unity logs an error that the message has no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToList())
            {
                Scene.Call(mb, methodName, value);
            }
        }

        /// <summary>
        /// Only whole names are matched here, so a name with slashes finds nothing unless an object
        /// carries that exact name; Unity's GameObject.Find treats a name containing slashes as a
        /// path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Scene.objects.FirstOrDefault(o => !o.destroyed && o.name == name && o.activeInHierarchy);
        }
    }

    public sealed class Transform : Component
    {
        [NonSerialized] internal Transform parentValue;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        [NonSerialized] internal Vector3 localPositionValue;
        [NonSerialized] internal Quaternion localRotationValue = Quaternion.identity;
        [NonSerialized] internal Vector3 localScaleValue = Vector3.one;

        public Vector3 localPosition { get { return localPositionValue; } set { localPositionValue = value; } }
        public Quaternion localRotation { get { return localRotationValue; } set { localRotationValue = value; } }
        public Vector3 localScale { get { return localScaleValue; } set { localScaleValue = value; } }
        public Vector3 localEulerAngles { get { return localRotationValue.eulerAngles; } set { localRotationValue = Quaternion.Euler(value); } }
        public int childCount { get { return children.Count; } }

        public Transform parent
        {
            get { return parentValue; }
            set
            {
                // As in Unity, the object keeps its place, turn and size in the world.
                Vector3 pos = position;
                Quaternion rot = rotation;
                Vector3 scale = lossyScale;
                SetParentKeepLocal(value);
                position = pos;
                rotation = rot;
                Vector3 ps = value == null ? Vector3.one : value.lossyScale;
                localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
            }
        }

        static float Div(float a, float b) { return b == 0 ? a : a / b; }

        internal void SetParentKeepLocal(Transform value)
        {
            if (parentValue != null)
            {
                parentValue.children.Remove(this);
            }
            parentValue = value;
            if (value != null)
            {
                value.children.Add(this);
            }
            if (go.activeInHierarchy)
            {
                Scene.Awaken(go);
            }
        }

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(localPositionValue, localRotationValue, localScaleValue);
                return parentValue == null ? local : parentValue.localToWorldMatrix * local;
            }
        }

        public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

        public Vector3 position
        {
            get { return parentValue == null ? localPositionValue : parentValue.localToWorldMatrix.MultiplyPoint(localPositionValue); }
            set { localPositionValue = parentValue == null ? value : parentValue.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentValue == null ? localRotationValue : parentValue.rotation * localRotationValue; }
            set { localRotationValue = parentValue == null ? value : Quaternion.Inverse(parentValue.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale
        {
            get { return parentValue == null ? localScaleValue : Vector3.Scale(parentValue.lossyScale, localScaleValue); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }

        public Vector3 InverseTransformPoint(Vector3 p) { return worldToLocalMatrix.MultiplyPoint(p); }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void Rotate(Vector3 eulerAngles) { localRotationValue = localRotationValue * Quaternion.Euler(eulerAngles); }
        public void Translate(Vector3 translation) { position = position + TransformDirection(translation); }

        public void LookAt(Transform target) { LookAt(target.position); }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 dir = worldPosition - position;
            if (dir != Vector3.zero)
            {
                rotation = Quaternion.LookRotation(dir);
            }
        }

        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        public Transform FindChild(string name) { return Find(name); }
        public Transform GetChild(int index) { return children[index]; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type1;

        public RequireComponent(Type requiredComponent)
        {
            m_Type1 = requiredComponent;
        }
    }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }

    public sealed class NotConvertedAttribute : Attribute
    {
    }

    public sealed class NotRenamedAttribute : Attribute
    {
    }

    // The engine's scene: what is live, in creation order, and the work left for the frame's end.
    internal static class Scene
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static List<Object> pendingDestroy = new List<Object>();
        internal static int buildingAsset;
        internal static int cloning;
        internal static int counter;
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static void Awaken(GameObject go)
        {
            foreach (Component c in go.components.ToList())
            {
                Awaken(c);
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.go.activeSelf)
                {
                    Awaken(child.go);
                }
            }
        }

        internal static void Awaken(Component c)
        {
            if (c.awoken || c.go.isAsset || c.destroyed)
            {
                return;
            }
            c.awoken = true;
            if (c is MonoBehaviour)
            {
                Call((MonoBehaviour)c, "Awake", null);
            }
            else
            {
                c.EngineAwake();
            }
        }

        static MethodInfo Find(Type type, string name)
        {
            string key = type.FullName + "." + name;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = type; t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                }
                methods[key] = m;
            }
            return m;
        }

        // A message by name, private or public, with 0 or 1 argument; an exception is printed and the frame goes on.
        internal static void Call(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = Find(mb.GetType(), name);
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Host.Errors.Add(e.InnerException);
                Host.Print(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + mb.GetType().Name + "." + name + ")\n" + e.InnerException.StackTrace);
            }
        }

        internal static Type FindType(string name)
        {
            Type t = typeof(Scene).Assembly.GetType("UnityEngine." + name);
            if (t != null)
            {
                return t;
            }
            return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .First(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
        }

        // Instantiate: copies the tree; references inside it, arrays included, point at the copies.
        internal static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
        {
            cloning++;
            List<KeyValuePair<Component, Component>> copies = new List<KeyValuePair<Component, Component>>();
            GameObject root;
            try
            {
                root = CloneTree(source, null, map, copies);
                root.name = source.name + "(Clone)";
                foreach (KeyValuePair<Component, Component> pair in copies)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            finally
            {
                cloning--;
            }
            if (root.activeInHierarchy)
            {
                Awaken(root);
            }
            return root;
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> copies)
        {
            GameObject dst = new GameObject(src.name);
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.activeSelfValue = src.activeSelfValue;
            Transform st = src.transform, dt = dst.transform;
            dt.localPositionValue = st.localPositionValue;
            dt.localRotationValue = st.localRotationValue;
            dt.localScaleValue = st.localScaleValue;
            if (parent != null)
            {
                dt.parentValue = parent;
                parent.children.Add(dt);
            }
            map[src] = dst;
            map[st] = dt;
            foreach (Component c in src.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                dst.Attach(copy);
                map[c] = copy;
                copies.Add(new KeyValuePair<Component, Component>(c, copy));
            }
            foreach (Transform child in st.children)
            {
                CloneTree(child.go, dt, map, copies);
            }
            return dst;
        }

        static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Scene).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Fields declared by script types outside the engine assembly are copied only
                    // when public; Unity also copies private fields marked SerializeField. Values
                    // that are not engine Objects or arrays, such as lists or plain class
                    // instances, are shared by reference between source and copy here, while Unity
                    // gives the copy its own deserialized lists and serializable class values.
                    if (f.IsNotSerialized || f.IsInitOnly || (!engine && !f.IsPublic))
                    {
                        continue;
                    }
                    f.SetValue(dst, Remap(f.GetValue(src), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object o = value as Object;
            if ((object)o != null)
            {
                Object copy;
                return map.TryGetValue(o, out copy) ? copy : o;
            }
            Array array = value as Array;
            if (array == null)
            {
                return value;
            }
            Array result = (Array)array.Clone();
            if (typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                for (int i = 0; i < array.Length; i++)
                {
                    result.SetValue(Remap(array.GetValue(i), map), i);
                }
            }
            return result;
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (obj.destroyed)
            {
                return;
            }
            if ((object)go == null)
            {
                Component c = (Component)obj;
                c.destroyed = true;
                if (c.go != null)
                {
                    c.go.components.Remove(c);
                }
                return;
            }
            if (go.transform.parentValue != null)
            {
                go.transform.parentValue.children.Remove(go.transform);
                go.transform.parentValue = null;
            }
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                MarkDestroyed(child.go);
            }
        }
    }
}
