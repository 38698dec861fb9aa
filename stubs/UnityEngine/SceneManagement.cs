// Stand-in for Unity's UnityEngine.SceneManagement: SceneManager and Scene over the scenes that the
// host registers (Host.RegisterScene), in build order.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings { get { return Host.scenes.Count; } }

        public static Scene GetActiveScene()
        {
            int i = Host.activeScene;
            return new Scene { buildIndex = i, name = i < Host.scenes.Count ? Host.scenes[i].name : "" };
        }

        // Loaded at the end of the current frame.
        public static void LoadScene(int sceneBuildIndex) { Host.pendingLoad = () => Host.LoadScene(sceneBuildIndex); }
        public static void LoadScene(string sceneName) { Host.pendingLoad = () => Host.LoadScene(sceneName); }
    }
}
