using UnityEngine.SceneManagement;

namespace RENLAVO
{
    public static class DDLoadLevel
    {
        /// <summary>
        /// Replaces the open scene with aScene.
        /// </summary>
        public static void LoadRoot(string aScene)
        {
            SceneManager.LoadScene(aScene);
        }
    }
}
