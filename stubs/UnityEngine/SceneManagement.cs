// Stand-in for Unity's UnityEngine.SceneManagement: a build list of named scene builders (Unity can't be had here).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(string name)
        {
            this.name = name;
        }

        public string name { get; }
    }

    /// <summary>
    /// Loads scenes from the build list: loading removes the scene's objects and builds the next.
    /// </summary>
    public static class SceneManager
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();    //The active scene's objects
        internal static IEnumerable<GameObject> shown => objects.Where(o => o.activeInHierarchy);
        private static readonly List<(string name, Action build)> buildList = new List<(string, Action)>();
        private static string activeName;
        private static int pending = -1;

        public static void AddToBuildList(string name, Action build)    //Host: the next scene of the build list
        {
            buildList.Add((name, build));
        }

        public static Scene GetActiveScene()
        {
            return new Scene(activeName);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            pending = sceneBuildIndex;
            if (!Engine.inFrame)
            {
                LoadPending();
            }
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(buildList.FindIndex(s => s.name == sceneName));
        }

        internal static void LoadPending()
        {
            if (pending < 0)
            {
                return;
            }
            (string name, Action build) = buildList[pending];
            pending = -1;
            objects.ForEach(o => o.destroyed = true);
            objects.Clear();
            Engine.Clear();
            activeName = name;
            build();
        }
    }
}
