// Stand-in for UnityEngine.SceneManagement: LoadScene asks the engine stand-in to build the named
// scene through the host's registered builder (Engine.Scenes), at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
    }
}
