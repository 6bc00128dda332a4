// Stand-in for the Unity engine: build settings the host registers and asynchronous scene loads.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal readonly int sceneIndex;
        internal int framesLoaded;

        internal AsyncOperation(int sceneIndex) { this.sceneIndex = sceneIndex; }

        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>The build settings: a builder per scene index, which creates that scene's objects.</summary>
        public static readonly Dictionary<int, Action> BuildSettings = new Dictionary<int, Action>();
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        static Scene active = new Scene { buildIndex = -1, name = "" };

        public static Scene GetActiveScene() => active;

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode)
        {
            if (!BuildSettings.ContainsKey(sceneBuildIndex))
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " is not in the build settings");
                return null;
            }
            AsyncOperation op = new AsyncOperation(sceneBuildIndex);
            loading.Add(op);
            return op;
        }

        /// <summary>Loads a scene at once: what the engine does with the first scene.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            // The builder runs and the scene becomes active within this call, whereas Unity
            // finishes a LoadScene in the next frame.
            Engine.Activate(sceneBuildIndex);
            active = new Scene { buildIndex = sceneBuildIndex, name = "Scene" + sceneBuildIndex };
        }

        // Loads advance a step a frame up to 0.9, then wait for allowSceneActivation.
        internal static void AdvanceLoads()
        {
            foreach (AsyncOperation op in loading.ToArray())
            {
                if (op.progress < 0.9f)
                {
                    op.framesLoaded++;
                    // Progress here climbs by 0.3 a frame (0.3, 0.6, then 0.9), unlike Unity,
                    // where it follows the real load.
                    op.progress = Math.Min(0.9f, op.framesLoaded * 0.3f);
                    continue;
                }
                if (!op.allowSceneActivation) continue;
                loading.Remove(op);
                LoadScene(op.sceneIndex);
                op.progress = 1f;
                op.isDone = true;
            }
        }
    }
}
