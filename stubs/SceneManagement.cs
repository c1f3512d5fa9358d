// A plain stand-in for Unity's scene loading (namespace UnityEngine.SceneManagement). A load takes
// effect at the end of the frame or command; an async load is held at progress 0.9 until
// allowSceneActivation, then loads at the end of that frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            Engine.LoadScene(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation { scene = sceneName };
            if (Engine.scenes.ContainsKey(sceneName)) Engine.loading = operation;
            else Engine.LoadScene(sceneName);
            return operation;
        }
    }
}
