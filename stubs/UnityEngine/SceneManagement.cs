// Stands in for UnityEngine.SceneManagement: loading the scene clears the engine and lets the host build it
// again; and for UnityEngine.U2D.SpriteAtlas, which gives blank named sprites.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        private static Scene _active = new Scene { name = "Main", buildIndex = 0 };

        // Set by the host: builds the scene's objects.
        public static Action SceneLoader { get; set; }

        public static Scene GetActiveScene() { return _active; }
        public static void LoadScene(int sceneBuildIndex) { Load(new Scene { name = _active.name, buildIndex = sceneBuildIndex }); }
        public static void LoadScene(string sceneName) { Load(new Scene { name = sceneName, buildIndex = _active.buildIndex }); }

        private static void Load(Scene scene)
        {
            _active = scene;
            EngineLoop.LoadScene();
        }
    }
}

namespace UnityEngine.U2D
{
    public class SpriteAtlas : Object
    {
        public Sprite GetSprite(string name) { return new Sprite { name = name }; }
    }
}
