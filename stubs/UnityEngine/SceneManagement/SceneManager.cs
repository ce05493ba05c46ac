// Stand-in for Unity's UnityEngine.SceneManagement: scenes are the builders registered with Engine.RegisterScene.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };

        // The load happens at the end of the current frame (see Engine.LoadScene).
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => Engine.LoadScene(sceneName);
    }
}
