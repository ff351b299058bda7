// Stand-in for the Unity engine: scenes are registered by the host as the code that builds them.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        /// <summary>
        /// How many frames an asynchronous load takes before the new scene replaces the old one.
        /// </summary>
        public const int LoadFrames = 25;

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pending;
        static int pendingFrames;
        static AsyncOperation operation;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void Register(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>
        /// Replaces the current scene's objects with the new scene's at once.
        /// </summary>
        public static void LoadScene(string name)
        {
            foreach (var root in Engine.Roots())
                Object.Destroy(root);
            Engine.ProcessDestroyQueue();
            Engine.loading++;
            scenes[name]();
            Engine.loading--;
            foreach (var root in Engine.Roots())
                Engine.Activate(root);
            Time.LevelLoaded();
            if (sceneLoaded != null)
                sceneLoaded(new Scene(), LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string name)
        {
            pending = name;
            pendingFrames = LoadFrames;
            operation = new AsyncOperation();
            return operation;
        }

        internal static void Progress()
        {
            if (pending == null || --pendingFrames > 0)
                return;
            string name = pending;
            pending = null;
            LoadScene(name);
            operation.isDone = true;
        }

        internal static void Reset()
        {
            pending = null;
            sceneLoaded = null;
        }
    }
}
