/*
 * Title menu. It unlocks the cursor, resets the time scale and shows the menu after one second.
 * NewGame and OldGame differ only in DataFromSave (0 or 1) and the next scene name; both load
 * build index 4 with isTransition 0. Setting, Manual and Back swap which of the three objects is
 * visible.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SelectPanel : MonoBehaviour
{
    public GameObject selectPanel;
    public GameObject settingPanel;
    public GameObject manualText;
    void Start()
    {
        Cursor.lockState = CursorLockMode.None;
        // The time scale is set back to 1 because Invoke's one-second delay runs in scaled time.
        Time.timeScale = 1;

        Invoke("ShowPanel", 1);
    }

    void ShowPanel()
    {
        selectPanel.SetActive(true);
    }

    public void NewGame()
    {
        PlayerPrefs.SetInt("DataFromSave", 0);
        PlayerPrefs.SetInt("isTransition", 0);
        PlayerPrefs.SetString("NextScenesName", "02_ChooseRole");
        SceneManager.LoadScene(4);
    }

    public void OldGame()
    {
        PlayerPrefs.SetInt("DataFromSave", 1);
        PlayerPrefs.SetInt("isTransition", 0);
        PlayerPrefs.SetString("NextScenesName", "03_MainScenes");
        SceneManager.LoadScene(4);

    }

    public void Setting()
    {
        selectPanel.SetActive(false);
        settingPanel.SetActive(true);
    }

    public void Manual()
    {
        selectPanel.SetActive(false);
        manualText.SetActive(true);
    }

    public void Back()
    {
        selectPanel.SetActive(true);
        settingPanel.SetActive(false);
        manualText.SetActive(false);
    }

    public void Quit()
    {
        Application.Quit();
    }
}
