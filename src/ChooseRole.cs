/*
 * Role selection screen: one instance of each prefab is spawned at this transform, and only the
 * one at index stays active. Left and right cycle index with wrap-around. OK stores index and the
 * typed name in PlayerPrefs and loads scene 4 with the next scene name, as Escape does for the
 * start scene.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class ChooseRole : MonoBehaviour
{
    public GameObject[] RolePrefabs;
    private GameObject[] RoleGameObjects;

    public AudioClip buttonClip;

    private int index = 0;

    public InputField textName;
    
    private AudioSource audios;

    void Awake()
    {
        audios = GetComponent<AudioSource>();
    }
    // Start is called before the first frame update
    void Start()
    {
        // Needs at least one prefab, since index 0 is shown right away.
        RoleGameObjects = new GameObject[RolePrefabs.Length];
        for (int k = 0; k < RolePrefabs.Length; k++)
        {
            RoleGameObjects[k] = Instantiate(RolePrefabs[k], this.transform.position, this.transform.rotation);
        }
        ChangeChooseRoleUI();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            PlayerPrefs.SetInt("isTransition", 0);
            PlayerPrefs.SetString("NextScenesName", "01_Start");
            SceneManager.LoadScene(4);
        }
    }
    private void ChangeChooseRoleUI()
    {
        RoleGameObjects[index].SetActive(true);
        for (int k = 0; k < RoleGameObjects.Length; k++)
        {
            if (k != index)
            {
                RoleGameObjects[k].SetActive(false);
            }
        }
    }
    public void OnLeftButton()
    {
        audios.PlayOneShot(buttonClip);
        index--;
        if (index < 0)
        {
            // Wraps from the first role to the last; with 3 roles, 0 goes to 2.
            index = RoleGameObjects.Length - 1;
        }
        ChangeChooseRoleUI();
    }
    public void OnRightButton()
    {
        audios.PlayOneShot(buttonClip);
        index++;
        // Modulo wraps past the end; with 3 roles, 2 goes to 0.
        index = index % RoleGameObjects.Length;
        ChangeChooseRoleUI();
    }
    public void OnOKButton()
    {
        audios.PlayOneShot(buttonClip);
        PlayerPrefs.SetInt("RoleIndex", index);
        PlayerPrefs.SetString("RoleName", textName.text);
        PlayerPrefs.SetInt("isTransition", 0);
        PlayerPrefs.SetString("NextScenesName", "03_MainScenes");
        SceneManager.LoadScene(4);
    }
}
