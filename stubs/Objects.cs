// Stand-in for the Unity engine: objects, game objects, components, scripts and transforms.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool Alive => !destroyed;

        public static implicit operator bool(Object o)
        {
            return o is not null && o.Alive;
        }

        public static Object Instantiate(Object original)
        {
            GameObject copy = ((GameObject)original).Copy(null);
            Engine.Awaken(copy.Tree().SelectMany(o => o.components));
            return copy;
        }

        public static void Destroy(Object obj)
        {
            Engine.doomed.Add((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            Component[] found = Engine.ActiveComponents().Where(type.IsInstanceOfType).ToArray();
            Array array = Array.CreateInstance(type, found.Length);
            Array.Copy(found, array, found.Length);
            return (Object[])array;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool activeSelf = true, inScene, kept;
        public string tag = "Untagged";
        public int layer;
        public Transform transform;

        public GameObject()
        {
            name = "New Game Object";
            transform = AddComponent<Transform>();
            inScene = true;
            Engine.Objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parentTransform == null || transform.parentTransform.gameObject.activeInHierarchy);

        public static GameObject Find(string name)
        {
            return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public T GetComponent<T>() where T : Component
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (inScene)
                Engine.Awaken(new Component[] { component });
            return component;
        }

        public void SetActive(bool value)
        {
            List<MonoBehaviour> before = LiveScripts();
            activeSelf = value;
            List<MonoBehaviour> after = LiveScripts();
            foreach (MonoBehaviour script in before.Except(after))
                Engine.Send(script, "OnDisable");
            foreach (MonoBehaviour script in after.Except(before))
                Engine.Send(script, "OnEnable");
        }

        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                Engine.Send(script, methodName);
        }

        List<MonoBehaviour> LiveScripts()
        {
            return Tree().SelectMany(o => o.components).OfType<MonoBehaviour>().Where(s => s.Live).ToList();
        }

        /// <summary>
        /// This object and every object below it.
        /// </summary>
        internal List<GameObject> Tree()
        {
            List<GameObject> tree = new List<GameObject> { this };
            foreach (Transform child in transform.children)
                tree.AddRange(child.gameObject.Tree());
            return tree;
        }

        /// <summary>
        /// Copies this object, its components (fields as they are) and its children into the scene.
        /// </summary>
        internal GameObject Copy(Transform parent)
        {
            GameObject copy = (GameObject)MemberwiseClone();
            copy.components = components.Select(c => c.CopyTo(copy)).ToList();
            copy.transform = copy.GetComponent<Transform>();
            copy.transform.children = new List<Transform>();
            copy.transform.parentTransform = parent;
            parent?.children.Add(copy.transform);
            copy.inScene = true;
            Engine.Objects.Add(copy);
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public AudioSource audio => GetComponent<AudioSource>();

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        internal override bool Alive => gameObject is not null && !gameObject.destroyed;

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return gameObject.Tree().SelectMany(o => o.components).OfType<T>().ToArray();
        }

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        bool on = true;
        internal bool awoken;

        /// <summary>
        /// Receives messages: awake, enabled, on an active object in the scene.
        /// </summary>
        internal bool Live => on && awoken && gameObject.inScene && gameObject.activeInHierarchy;

        public bool enabled
        {
            get { return on; }
            set
            {
                bool was = Live;
                on = value;
                if (was != Live)
                    Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Engine.time + time));
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => i.script == this && i.name == methodName);
        }
    }

    public class Transform : Component
    {
        internal Vector3 localPosition;
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        float angle;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public Vector3 right => new Vector3((float)Math.Cos(angle), (float)Math.Sin(angle), 0);

        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }

        public void Rotate(Vector3 eulerAngles)
        {
            angle += eulerAngles.z * (float)Math.PI / 180;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
