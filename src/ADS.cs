using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

/// <summary>
/// Interstitial manager, present in each screen. Every button press adds to countADS; a screen
/// change shows a video once the count has reached limitADS, then the count restarts.
/// </summary>
public class ADS : MonoBehaviour
{
    public static int countADS = 0;
    public static string currentScene = string.Empty;

    public int limitADS = 10;

    void Awake()
    {
        currentScene = SceneManager.GetActiveScene().name;
    }

    public void Show(string scene)
    {
        if (countADS >= limitADS && Advertisement.IsReady("video"))
        {
            Advertisement.Show("video");
            countADS = 0;
        }
        SceneManager.LoadScene(scene);
    }

    /// <summary>
    /// The back buttons and the Escape key change screens the same way.
    /// </summary>
    public void ShowBack(string scene)
    {
        Show(scene);
    }
}
