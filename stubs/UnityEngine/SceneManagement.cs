// Stand-in for UnityEngine.SceneManagement: scenes are those the example registers with StandIn.Engine,
// in build order; a load takes effect at the end of the frame.
using StandIn;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public class AsyncOperation { }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.RequestLoad(Engine.SceneIndex(sceneName));
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex);

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Engine.RequestLoad(sceneBuildIndex);
            return new AsyncOperation();
        }

        public static Scene GetActiveScene() =>
            new Scene { name = Engine.SceneName(Engine.activeScene), buildIndex = Engine.activeScene };
    }
}
