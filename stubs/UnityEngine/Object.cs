// Stand-in of the Unity engine's API, for running the game's scripts here: the object model.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>False for null or destroyed, as the engine's objects test.</summary>
        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        /// <summary>Clones a GameObject, or a component's GameObject and returns the matching component.</summary>
        public static Object Instantiate(Object original)
        {
            Component component = original as Component;
            GameObject clone = Clone(component != null ? component.gameObject : (GameObject)original, null);
            clone.name += "(Clone)";
            Engine.AwakeAll(clone);
            return component != null ? (Object)clone.GetComponent(component.GetType()) : clone;
        }

        static GameObject Clone(GameObject source, Transform parent)
        {
            GameObject go = new GameObject(source.name);
            go.active = source.active;
            go.layer = source.layer;
            go.transform.position = source.transform.position;
            go.transform.rotation = source.transform.rotation;
            go.transform.localScale = source.transform.localScale;
            go.transform.parent = parent;
            foreach (Component c in source.components)
            {
                if (c is Transform)
                    continue;
                // A shallow copy: fields pointing at the source's objects still point at them,
                // unlike Unity, which re-points references inside the cloned hierarchy to the
                // clones.
                Component copy = (Component)c.MemberwiseClone();
                copy.gameObject = go;
                if (copy is MonoBehaviour)
                    ((MonoBehaviour)copy).awoken = ((MonoBehaviour)copy).started = false;
                go.components.Add(copy);
            }
            foreach (Transform child in source.transform)
                Clone(child.gameObject, go.transform);
            return go;
        }

        public static void Destroy(Object obj)
        {
            // Destruction takes effect at once, unlike Unity, which delays it until after the
            // current Update loop.
            GameObject go = obj as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform)
                    Destroy(child.gameObject);
                foreach (Component c in go.components.ToArray())
                    Destroy(c);
                go.transform.parent = null;
                Engine.objects.Remove(go);
            }
            else if (obj is Component)
            {
                ((Component)obj).gameObject.components.Remove((Component)obj);
                if (obj is MonoBehaviour && ((MonoBehaviour)obj).awoken)
                    Engine.Call((MonoBehaviour)obj, "OnDestroy");
            }
            obj.destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.kept = true;
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.objects)
                if (go.active && go.GetComponent(type) != null)
                    return go.GetComponent(type);
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        /// <summary>The object's own flag, as in the 3.x engine: a parent's flag does not reach it.</summary>
        public bool active = true;
        public int layer;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public Animation animation { get { return GetComponent(typeof(Animation)) as Animation; } }
        public GUITexture guiTexture { get { return GetComponent(typeof(GUITexture)) as GUITexture; } }
        public Renderer renderer { get { return GetComponent(typeof(Renderer)) as Renderer; } }

        public void SetActiveRecursively(bool state)
        {
            active = state;
            foreach (Transform child in transform)
                child.gameObject.SetActiveRecursively(state);
        }

        public Component GetComponent(Type type)
        {
            return components.Find(c => type.IsInstanceOfType(c));
        }

        /// <summary>For the host. A component added outside a scene's loading gets Awake at once.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            Engine.Added(component as MonoBehaviour);
            return component;
        }

        /// <summary>"A/B" finds an active B whose parent is named A.</summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            foreach (GameObject go in Engine.objects)
            {
                Transform t = go.transform;
                int i = path.Length - 1;
                while (i >= 0 && t != null && t.name == path[i])
                {
                    t = t.parent;
                    i--;
                }
                if (go.active && i < 0)
                    return go;
            }
            return null;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Camera camera { get { return GetComponent(typeof(Camera)) as Camera; } }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }
    }

    public class Transform : Component, IEnumerable
    {
        /// <summary>
        /// A plain field: moving a parent does not move its children, unlike Unity, where position
        /// follows the parent's transform.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        List<Transform> children = new List<Transform>();
        Transform _parent;

        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Transform parent
        {
            get { return _parent; }
            set
            {
                if (_parent != null)
                    _parent.children.Remove(this);
                _parent = value;
                if (value != null)
                    value.children.Add(this);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            // Returns nothing, unlike Unity, whose StartCoroutine returns a Coroutine that can be
            // yielded to wait for it.
            Engine.Step(new Engine.Routine { owner = this, body = routine });
        }
    }
}
