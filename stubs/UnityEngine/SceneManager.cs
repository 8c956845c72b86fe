// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): loads the scenes that the host holds.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene { name = EngineHost.sceneName };
        }

        // The scene replaces the current one at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            EngineHost.LoadScene(sceneName, 0, null);
        }

        // The same, one frame later.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            EngineHost.LoadScene(sceneName, 1, operation);
            return operation;
        }
    }
}
