// Stand-in for the Unity engine: SceneManager (scenes are the builders registered with the Host)
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    // names match ignoring case; during a step the load happens at the end of the step
    public static void LoadScene(string sceneName) => Host.LoadScene(sceneName);
}
