// Stand-in for the game engine's UnityEngine.SceneManagement: scenes are not written, a scene is one root object
// carrying the game's scene class for that name (SceneClasses), or nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Scene name to the game's class for its root object (the game fills this at start).</summary>
        public static readonly Dictionary<string, Type> SceneClasses = new Dictionary<string, Type>();
        static Scene active;

        public static Scene GetActiveScene() => active;

        /// <summary>Destroys the scene's objects (all but those kept with DontDestroyOnLoad) and makes the new one.</summary>
        public static void LoadScene(string sceneName)
        {
            EngineLoop.ClearScene();
            active = new Scene { name = sceneName };
            if (SceneClasses.TryGetValue(sceneName, out var type)) Placeholders.NewObject(sceneName).AddComponent(type);
        }
    }
}
