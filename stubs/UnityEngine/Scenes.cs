// Unity の代用品（スタンドイン）: UI のテキストとシーンの切り替え
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // シーン名からそのシーンを組み立てるコードへ（例が埋める）
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string next;
        private static Scene active;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(string sceneName) => next = sceneName;

        internal static void Change()
        {
            active.name = next;
            next = null;
            // Unregistered names throw KeyNotFoundException here; Unity only logs an error.
            scenes[active.name]();
        }
    }
}
