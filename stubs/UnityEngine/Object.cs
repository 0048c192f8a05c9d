// Stand-in for the Unity engine (UnityEngine): the object model. Not Unity; written from Unity's documented behaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's object model over the object list kept by EngineLoop: a GameObject
    /// registers itself when built, its components attach to it, scripts also go into EngineLoop's
    /// script list, and the implicit bool and == treat a destroyed object as null.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            if (!a || !b)
                return !a && !b;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static void Destroy(Object obj)
        {
            if (!obj)
                return;
            // Destruction takes effect at once here, while Unity waits until the end of the
            // current frame, so a destroyed object reads as null within the same frame.
            obj.destroyed = true;
            if (obj is Component)
                ((Component)obj).gameObject.components.Remove((Component)obj);
            if (obj is GameObject)
            {
                GameObject gameObject = (GameObject)obj;
                foreach (Transform child in gameObject.transform.children.ToArray())
                    Destroy(child.gameObject);
                foreach (Component c in gameObject.components)
                    c.destroyed = true;
                EngineLoop.objects.Remove(gameObject);
            }
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return EngineLoop.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;
        public int layer;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, new Type[0])
        {
        }

        /// <summary>
        /// As in Unity, a RectTransform among the types takes the place of the Transform.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
                Attach((Component)Activator.CreateInstance(type));
            EngineLoop.objects.Add(this);
        }

        public static GameObject Find(string name)
        {
            return EngineLoop.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        private Component Attach(Component component)
        {
            component.gameObject = this;
            // The name is copied once, so renaming the GameObject later leaves its components'
            // names behind, unlike Unity, where a component's name is its GameObject's.
            component.name = name;
            components.Add(component);
            MonoBehaviour script = component as MonoBehaviour;
            if (script != null)
                EngineLoop.scripts.Add(script);
            return component;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Attach(new T());
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy)
                return default(T);
            T found = GetComponent<T>();
            if (found != null)
                return found;
            foreach (Transform child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Calls the method of that name, private ones too, on every script of this object; a value
        /// goes to a method that takes one parameter.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
                received |= EngineLoop.Call(script, methodName, value);
            if (!received)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal System.Collections.IEnumerator routine;
        internal double resumeAt;
        internal int resumeFrame;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        /// <summary>
        /// Runs the IEnumerator method of that name up to its first yield, then on in the loop.
        /// </summary>
        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo method = EngineLoop.Find(GetType(), methodName);
            if (method == null || !typeof(System.Collections.IEnumerator).IsAssignableFrom(method.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            object[] args = method.GetParameters().Length == 1 ? new object[] { value } : new object[0];
            Coroutine coroutine = new Coroutine { owner = this, routine = (System.Collections.IEnumerator)method.Invoke(this, args) };
            if (EngineLoop.Advance(coroutine))
                EngineLoop.coroutines.Add(coroutine);
            return coroutine;
        }
    }

    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>
        /// Setting the parent keeps the world position and rotation, as in Unity.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 worldPosition = position;
                Quaternion worldRotation = rotation;
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                position = worldPosition;
                rotation = worldRotation;
            }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Vector3 position
        {
            // Parent scale is ignored here and in InverseTransformPoint, while Unity scales the
            // local position by the parents' scale.
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        public void Rotate(Vector3 eulers)
        {
            Rotate(eulers.x, eulers.y, eulers.z, Space.Self);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo)
        {
            Quaternion turn = Quaternion.Euler(xAngle, yAngle, zAngle);
            if (relativeTo == Space.Self)
                localRotation = localRotation * turn;
            else
                rotation = turn * rotation;
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            return Quaternion.Inverse(rotation) * (point - position);
        }

        public Vector3 InverseTransformDirection(Vector3 direction)
        {
            return Quaternion.Inverse(rotation) * direction;
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect;
    }
}
