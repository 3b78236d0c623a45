using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The script of the loading scene (build index 4): it goes on to the scene named in PlayerPrefs
/// NextScenesName.
/// </summary>
public class LoadingScenes : MonoBehaviour
{
    void Start()
    {
        SceneManager.LoadScene(PlayerPrefs.GetString("NextScenesName"));
    }
}
