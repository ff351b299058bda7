// Stand-in for the Unity engine, which is not rebuilt here: only the types and members that src/ and
// example/ call, doing the engine's plain runtime work (objects, hierarchy, frame loop, messages) so
// that the game's own scripts run. Rotation and scale are kept but not applied to positions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aliveA = a, aliveB = b;
            if (!aliveA || !aliveB)
                return aliveA == aliveB;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj)
                Engine.destroyQueue.Add(obj);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Clone(original, parent, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Clone(original, null, true, position, rotation);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Clone(original, parent, true, position, rotation);
        }

        /// <summary>
        /// Copies the hierarchy with its components' fields; references into the copied tree point
        /// at the copies. Awake and OnEnable run once the copy is in place.
        /// </summary>
        static T Clone<T>(T original, Transform parent, bool placed, Vector3 position, Quaternion rotation) where T : Object
        {
            // Only GameObjects and components can be copied here; any other Object, such as a
            // Material, fails on the cast. Unity's Instantiate copies any Object.
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Engine.loading++;
            GameObject copy = CopyTree(source, parent, map);
            copy.name = source.name + "(Clone)";
            if (placed)
            {
                copy.transform.position = position;
                copy.transform.localRotation = rotation;
            }
            foreach (var pair in map)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                    CopyFields((Component)pair.Key, (Component)pair.Value, map);
            }
            Engine.loading--;
            if (copy.activeInHierarchy)
                Engine.Activate(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.active = source.active;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.Attach(parent);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (var component in source.components)
            {
                if (!(component is Transform))
                    map[component] = copy.AddComponent(component.GetType());
            }
            foreach (var child in source.transform.children)
                CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        /// <summary>
        /// Every instance field is copied, including private fields that are not serialized.
        /// Unity's Instantiate copies only serialized fields and leaves the rest at their defaults.
        /// </summary>
        static void CopyFields(Component source, Component copy, Dictionary<Object, Object> map)
        {
            if (source is Behaviour)
                ((Behaviour)copy).isEnabled = ((Behaviour)source).isEnabled;
            for (Type type = source.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    field.SetValue(copy, Remap(field.GetValue(source), map));
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            Object copy;
            if (value is Object && map.TryGetValue((Object)value, out copy))
                return copy;
            var array = value as Array;
            if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
            {
                var copied = (Array)array.Clone();
                for (int i = 0; i < copied.Length; i++)
                    copied.SetValue(Remap(array.GetValue(i), map), i);
                return copied;
            }
            // Lists, and arrays whose elements are not Objects, are shared with the original by
            // reference. Unity gives the copy its own serialized collections.
            return value;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            var found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (var go in Engine.objects.ToArray())
            {
                if (!go.activeInHierarchy)
                    continue;
                if (go is T)
                    found.Add(go as T);
                foreach (var component in go.components)
                {
                    if (component is T)
                        found.Add(component as T);
                }
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal bool active = true;
        internal List<Component> components = new List<Component>();
        readonly Transform ownTransform;

        public GameObject(string name)
        {
            this.name = name;
            tag = "Untagged";
            ownTransform = new Transform();
            ownTransform.gameObject = this;
            components.Add(ownTransform);
            Engine.objects.Add(this);
        }

        public Transform transform { get { return ownTransform; } }
        public GameObject gameObject { get { return this; } }
        public string tag { get; set; }
        public int layer { get; set; }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (activeInHierarchy && !was)
                Engine.Activate(this);
            else if (was && !activeInHierarchy)
                Engine.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy)
                Engine.Activate(this);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var component in components)
            {
                if (component is T && !component.destroyed)
                    return (T)(object)component;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
                return;
            foreach (var component in components)
            {
                if (component is T)
                    found.Add((T)(object)component);
            }
            foreach (var child in transform.children)
                child.gameObject.Collect(found, includeInactive);
        }

        /// <summary>
        /// An active object by name, or by a path of names from a root such as "Canvas/Play".
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (var go in Engine.objects)
            {
                if (go.activeInHierarchy && go.PathEndsWith(name))
                    return go;
            }
            return null;
        }

        bool PathEndsWith(string path)
        {
            int slash = path.LastIndexOf('/');
            if (slash < 0)
                return name == path;
            return name == path.Substring(slash + 1) && transform.parent != null && transform.parent.gameObject.PathEndsWith(path.Substring(0, slash));
        }

        /// <summary>
        /// Calls the method, public or private, on each behaviour of the object, with the argument
        /// where it takes one.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            // Nothing happens when no behaviour has the method. Unity's SendMessage requires a
            // receiver by default and logs an error in that case.
            if (!activeInHierarchy)
                return;
            foreach (var component in components.ToArray())
            {
                if (component is MonoBehaviour && !component.destroyed)
                    Engine.Call(component, methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        /// <summary>
        /// Rotation is the same as localRotation here. In Unity it combines the parents' rotations
        /// into a world rotation.
        /// </summary>
        public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

        /// <summary>
        /// The parent's position plus localPosition.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        /// <summary>
        /// Setting it keeps the world position.
        /// </summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                bool was = gameObject.activeInHierarchy;
                Attach(value);
                position = world;
                if (gameObject.activeInHierarchy && !was)
                    Engine.Activate(gameObject);
                else if (was && !gameObject.activeInHierarchy)
                    Engine.Deactivate(gameObject);
            }
        }

        internal void Attach(Transform newParent)
        {
            if (newParent == parentTransform)
                return;
            if (parentTransform != null)
                parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null)
                newParent.children.Add(this);
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// The translation is added to localPosition as given. Unity's Translate by default moves
        /// along the object's own axes, turned by its rotation.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            localPosition += translation;
        }

        public void Translate(float x, float y, float z)
        {
            Translate(new Vector3(x, y, z));
        }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true, awoken, started, enabledState;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                if (value && awoken && !enabledState && gameObject.activeInHierarchy)
                {
                    enabledState = true;
                    Engine.Call(this, "OnEnable", null);
                }
                else if (!value && enabledState)
                {
                    enabledState = false;
                    Engine.Call(this, "OnDisable", null);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine up to its first yield now, then on later frames as it asks.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal bool done;
        readonly IEnumerator routine;
        double resumeAt;
        int resumeFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        /// <summary>
        /// The next frame, or the first frame once a WaitForSeconds has run out.
        /// </summary>
        internal bool Ready
        {
            get { return Engine.frameCount >= resumeFrame && Time.now + 1e-9 >= resumeAt; }
        }

        internal void Step()
        {
            resumeFrame = Engine.frameCount + 1;
            try
            {
                done = !routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogError(e.ToString());
                done = true;
            }
            // Only WaitForSeconds delays the routine; any other yielded value, a Coroutine
            // included, resumes it on the next frame. Unity waits for a yielded Coroutine to
            // finish.
            var wait = done ? null : routine.Current as WaitForSeconds;
            resumeAt = wait != null ? Time.now + wait.seconds : 0;
        }
    }
}
