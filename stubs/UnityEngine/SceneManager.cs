// Stand-in for Unity's scene loading: the host registers a function that builds each scene, as the
// editor's scene files would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static int active, pending = -1;

        internal static readonly List<Transform> roots = new List<Transform>();

        public static void Register(int buildIndex, Action build)
        {
            scenes[buildIndex] = build;
        }

        /// <summary>
        /// The scene is loaded at the start of the next frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
        }

        public static Scene GetActiveScene() => new Scene { buildIndex = active };

        /// <summary>
        /// Takes a root object out of the scene to serve as a prefab: not updated, not found.
        /// </summary>
        public static GameObject MakePrefab(GameObject root)
        {
            roots.Remove(root.transform);
            return root;
        }

        /// <summary>
        /// Drops every object of the scene with its coroutines, builds the scene asked for, then
        /// wakes its active objects.
        /// </summary>
        internal static void LoadPending()
        {
            if (pending < 0)
                return;
            active = pending;
            pending = -1;
            roots.Clear();
            PlayerLoop.routines.Clear();
            PlayerLoop.loading = true;
            try
            {
                scenes[active]();
            }
            finally
            {
                PlayerLoop.loading = false;
            }
            foreach (var root in roots.ToList())
                PlayerLoop.Enter(root.gameObject);
        }
    }
}
