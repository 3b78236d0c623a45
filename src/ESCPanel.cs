/*
 * Pause-menu actions. Save, load and settings close this panel through HidePanel, and BackTitle
 * and Quit save the player first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ESCPanel : Panel
{
    public void BackTitle()
    {
        GameManager._instance.SavePlayerInfo();
        Destroy(GameManager._instance.gameObject);
        Destroy(UIManager._instance.gameObject);

        // Build index 4 is entered with NextScenesName set, the same route SelectPanel and
        // ScenesController use. ScenesController sets isTransition to 1 only for a cross-scene
        // transition point.
        PlayerPrefs.SetInt("isTransition", 0);
        PlayerPrefs.SetString("NextScenesName", "01_Start");
        SceneManager.LoadScene(4);
    }

    public void Save()
    {
        GameManager._instance.SavePlayerInfo();
        HidePanel();
    }

    public void Load()
    {
        GameManager._instance.LoadPlayerInfo();
        HidePanel();
    }

    public void Setting()
    {
        HidePanel();
        UIManager._instance.setp.HidePanel();
    }

    public void Quit()
    {
        GameManager._instance.SavePlayerInfo();
        Application.Quit();
    }
}
