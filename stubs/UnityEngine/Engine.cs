// Stand-in for the Unity engine: the frame loop that the host drives. Messages (Awake, Start,
// Update, ...) are found by reflection, as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// The fixed time step of one frame, so a run repeats exactly.
        /// </summary>
        public const float FrameTime = 0.02f;

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static int loading;
        internal static int frameCount;
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        /// <summary>
        /// A fresh start: no objects, the clock at 0, PlayerPrefs read back from their file.
        /// </summary>
        public static void Reset()
        {
            objects.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            loading = 0;
            frameCount = 0;
            Time.Reset();
            // The seed is reset to 0 every time, so each run draws the same numbers. Unity seeds
            // its generator differently from one launch to the next.
            Random.InitState(0);
            Input.Reset();
            AudioListener.pause = false;
            UnityEngine.SceneManagement.SceneManager.Reset();
            PlayerPrefs.Load();
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / FrameTime);
            for (int i = 0; i < frames; i++)
                Frame();
        }

        public static void Frame()
        {
            frameCount++;
            // Every frame advances the clock by exactly FrameTime. In Unity the step follows the
            // real time each frame took.
            Time.Advance(FrameTime);
            UnityEngine.SceneManagement.SceneManager.Progress();
            var behaviours = new List<Behaviour>();
            foreach (var go in objects.ToArray())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (var component in go.components)
                {
                    if (component is MonoBehaviour)
                        behaviours.Add((Behaviour)component);
                }
            }
            foreach (var behaviour in behaviours)
            {
                if (Runs(behaviour) && !behaviour.started && behaviour.awoken)
                {
                    behaviour.started = true;
                    var routine = Call(behaviour, "Start", null) as IEnumerator;
                    if (routine != null)
                        ((MonoBehaviour)behaviour).StartCoroutine(routine);
                }
            }
            // FixedUpdate is never sent here. Unity calls it on its own fixed physics step,
            // alongside Update.
            Message(behaviours, "Update");
            foreach (var coroutine in coroutines.ToArray())
            {
                if (!coroutine.done && coroutine.owner && coroutine.Ready)
                    coroutine.Step();
            }
            coroutines.RemoveAll(c => c.done || !c.owner);
            Message(behaviours, "LateUpdate");
            // OnGUI is sent once per frame here. Unity can call it several times a frame, once for
            // each GUI event.
            Message(behaviours, "OnGUI");
            Input.EndFrame();
            ProcessDestroyQueue();
        }

        internal static void ProcessDestroyQueue()
        {
            var queue = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (var obj in queue)
                DestroyNow(obj);
        }

        static bool Runs(Behaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.isEnabled && behaviour.gameObject.activeInHierarchy;
        }

        static void Message(List<Behaviour> behaviours, string name)
        {
            foreach (var behaviour in behaviours)
            {
                if (Runs(behaviour) && behaviour.started)
                    Call(behaviour, name, null);
            }
        }

        /// <summary>
        /// Awake, then OnEnable, for each behaviour of the active part of the tree that has not had
        /// them yet.
        /// </summary>
        internal static void Activate(GameObject go)
        {
            if (loading > 0 || !go.activeInHierarchy)
                return;
            foreach (var component in go.components.ToArray())
            {
                var behaviour = component as Behaviour;
                if (behaviour == null || !(behaviour is MonoBehaviour) || behaviour.destroyed)
                    continue;
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake", null);
                }
                if (behaviour.isEnabled && !behaviour.enabledState && go.activeInHierarchy)
                {
                    behaviour.enabledState = true;
                    Call(behaviour, "OnEnable", null);
                }
            }
            foreach (var child in go.transform.children.ToArray())
                Activate(child.gameObject);
        }

        /// <summary>
        /// OnDisable for each enabled behaviour of the tree; its coroutines stop.
        /// </summary>
        internal static void Deactivate(GameObject go)
        {
            foreach (var component in go.components.ToArray())
            {
                var behaviour = component as Behaviour;
                if (behaviour == null)
                    continue;
                coroutines.RemoveAll(c => ReferenceEquals(c.owner, behaviour));
                if (behaviour.enabledState)
                {
                    behaviour.enabledState = false;
                    Call(behaviour, "OnDisable", null);
                }
            }
            foreach (var child in go.transform.children.ToArray())
            {
                if (child.gameObject.active)
                    Deactivate(child.gameObject);
            }
        }

        /// <summary>
        /// Neither a destroyed component nor a destroyed object receives OnDestroy here. Unity
        /// calls it on each MonoBehaviour it destroys.
        /// </summary>
        static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
                return;
            var go = obj as GameObject;
            if (go == null)
            {
                var component = (Component)obj;
                var behaviour = component as Behaviour;
                if (behaviour != null && behaviour.enabledState)
                {
                    behaviour.enabledState = false;
                    Call(behaviour, "OnDisable", null);
                }
                coroutines.RemoveAll(c => ReferenceEquals(c.owner, component));
                component.gameObject.components.Remove(component);
                component.destroyed = true;
                return;
            }
            if (go.activeInHierarchy)
                Deactivate(go);
            go.transform.Attach(null);
            MarkDestroyed(go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (var component in go.components)
            {
                component.destroyed = true;
                coroutines.RemoveAll(c => ReferenceEquals(c.owner, component));
            }
            foreach (var child in go.transform.children)
                MarkDestroyed(child.gameObject);
        }

        /// <summary>
        /// Calls the named method, public or private, with no argument or with the one given. An
        /// exception is logged and the frame goes on, as in the engine.
        /// </summary>
        internal static object Call(Component target, string name, object argument)
        {
            Type type = target.GetType();
            string key = type.FullName + "." + name;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    foreach (var candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (candidate.Name == name && candidate.GetParameters().Length <= 1)
                            method = candidate;
                    }
                }
                methods[key] = method;
            }
            if (method == null)
                return null;
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 1 ? new[] { argument } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException.ToString());
                return null;
            }
        }

        internal static IEnumerable<GameObject> Roots()
        {
            foreach (var go in objects.ToArray())
            {
                if (go.transform.parent == null)
                    yield return go;
            }
        }
    }
}
