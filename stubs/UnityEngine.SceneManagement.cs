// Stand-in for Unity's UnityEngine.SceneManagement: loads a scene by build index at the end of the
// frame, through the stand-in's Engine.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.s_sceneToLoad = sceneBuildIndex;
        }
    }
}
