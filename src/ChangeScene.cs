/*
 * Makes a one-off object with a black Image and fades its alpha in, using unscaled time so a
 * paused game still fades. When the time is up, it disables itself and loads the named scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>Fades a black overlay in over the given time (unscaled), then loads the scene.</summary>
public class ChangeScene : MonoBehaviour
{
    public string sceneName;
    public float time;
    public float passed;
    public Image mask;

    public static void StartChange(string sceneName, float time)
    {
        GameObject obj = new GameObject("ChangeScene");
        ChangeScene change = obj.AddComponent<ChangeScene>();
        change.sceneName = sceneName;
        change.time = time;
        change.mask = obj.AddComponent<Image>();
        change.mask.color = new Color(0, 0, 0, 0);
    }

    void Update()
    {
        passed += Time.unscaledDeltaTime;
        // The alpha is passed / time capped at 1. With time 2, one second in gives 0.5.
        mask.color = new Color(0, 0, 0, System.Math.Min(1f, passed / time));
        if (passed >= time)
        {
            // Disabling the component first makes the load happen only once.
            enabled = false;
            SceneManager.LoadScene(sceneName);
        }
    }
}
