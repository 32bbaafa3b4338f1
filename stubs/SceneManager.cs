// Stands in for the Unity engine: the build list of scenes and loading them.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
        public string name;
    }

    public static class SceneManager
    {
        // Scene files are not written: each scene is a name and a method that builds its objects
        private static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        private static Scene activeScene = new Scene { buildIndex = -1 };
        internal static int? pendingIndex;

        /// <summary>
        /// The host adds the scenes in build order.
        /// </summary>
        public static void AddToBuild(string name, Action build)
        {
            scenes.Add((name, build));
        }

        public static Scene GetActiveScene()
        {
            return activeScene;
        }

        /// <summary>
        /// Loads at the end of the current frame.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            pendingIndex = sceneBuildIndex;
        }

        public static void LoadScene(string sceneName)
        {
            pendingIndex = scenes.FindIndex(s => s.name == sceneName);
        }

        internal static void LoadPending()
        {
            if (pendingIndex is int index)
            {
                pendingIndex = null;
                Engine.Unload();
                activeScene = new Scene { buildIndex = index, name = scenes[index].name };
                scenes[index].build();
            }
        }

        internal static void Reset()
        {
            scenes.Clear();
            activeScene = new Scene { buildIndex = -1 };
            pendingIndex = null;
        }
    }
}
