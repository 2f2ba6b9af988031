using UnityEngine;

/// <summary>
/// Loads a scene through the loading scene, which loads nextScene in its turn.
/// </summary>
public class Loading : MonoBehaviour
{
    public static string nextScene;

    public static void LoadScene(string scene, string loadingScene)
    {
        nextScene = scene;
        Application.LoadLevel(loadingScene);
    }

    void Start()
    {
        Application.LoadLevel(nextScene);
    }
}
