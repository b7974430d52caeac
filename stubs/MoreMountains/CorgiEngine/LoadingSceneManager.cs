// Stand-in for the Corgi Engine's LoadingSceneManager (MoreMountains.CorgiEngine): loads the scene asked for
// (there is no loading screen scene here).
using UnityEngine.SceneManagement;

namespace MoreMountains.CorgiEngine
{
    public static class LoadingSceneManager
    {
        public static void LoadScene(string sceneToLoad)
        {
            SceneManager.LoadScene(sceneToLoad);
        }
    }
}
