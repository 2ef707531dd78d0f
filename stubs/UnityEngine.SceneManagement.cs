// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): it keeps the build's scene list
// that the player gives it, by build index and name, and the active scene; Engine loads them.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static readonly List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        internal static int active = -1;

        public static Scene GetActiveScene()
        {
            return active < 0 ? new Scene { buildIndex = -1 } : new Scene { name = scenes[active].name, buildIndex = active };
        }

        // The load happens when the frame ends.
        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }
        public static void LoadScene(string sceneName) { LoadScene(scenes.FindIndex(s => s.name == sceneName)); }
    }
}
