// Stand-in for the Unity engine's SceneManager: loads a scene through the engine's level loading.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string aSceneName)
        {
            Application.LoadLevel(aSceneName);
        }
    }
}
