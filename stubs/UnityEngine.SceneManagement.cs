// Stand-in for Unity's SceneManager: a load takes effect at the end of the frame, when the host
// builds the scene by name; build indexes come from Host.scenes.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Host.next = Find(sceneName);
        public static void LoadScene(int sceneBuildIndex) => Host.next = Find(Host.scenes[sceneBuildIndex]);
        public static AsyncOperation LoadSceneAsync(string sceneName) => Host.loading = new AsyncOperation { scene = Find(sceneName) };
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(Host.scenes[sceneBuildIndex]);
        public static Scene GetActiveScene() => Host.scene;

        static Scene Find(string name) => new Scene { name = name, buildIndex = Array.IndexOf(Host.scenes, name) };
    }
}
