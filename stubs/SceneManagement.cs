// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): the scenes are those that the
// host registers with Host.AddScene; a load takes effect at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Host.Request(sceneName); }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            AsyncOperation operation = new AsyncOperation();
            Host.Request(Host.NameOf(sceneBuildIndex), operation);
            return operation;
        }
    }
}
