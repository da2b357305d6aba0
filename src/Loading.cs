using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Loading scene: loads the scene asked for by LoadScene after a short delay.</summary>
public class Loading : MonoBehaviour
{
    public static string targetScene;
    public float delay = 1f;

    public static void LoadScene(string sceneName, string loadingSceneName)
    {
        targetScene = sceneName;
        SceneManager.LoadScene(loadingSceneName);
    }

    void Update()
    {
        delay -= Time.unscaledDeltaTime;
        if (delay <= 0 && targetScene != null)
        {
            string scene = targetScene;
            targetScene = null;
            SceneManager.LoadScene(scene);
        }
    }
}
