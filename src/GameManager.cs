using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Game root of 03_MainScenes. The player, the main camera and the UI canvases are its children, so
/// they cross scene loads with it.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager _instance;
    public GameObject player;
    /// <summary>
    /// The saved role's weapon type; the Weapon slot takes only this type.
    /// </summary>
    public Weapon.WeaponType weaponType;
    /// <summary>
    /// Each role's starting weapon Ename, indexed by RoleIndex.
    /// </summary>
    public string[] startWeapons;
    private WeaponFactory weaponFactory;

    /// <summary>
    /// 03_MainScenes loaded again brings a second root, which removes itself.
    /// </summary>
    void Awake()
    {
        if (_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        _instance = this;
        DontDestroyOnLoad(gameObject);
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    /// <summary>
    /// A saved game loads after every Start has run (a due Invoke runs in the Update phase), so it
    /// comes after BagPanel.Start adds the saved coins and UIManager.Start binds the shop panel.
    /// </summary>
    void Start()
    {
        weaponFactory = new WeaponFactory(new DataBase());
        weaponType = (Weapon.WeaponType)PlayerPrefs.GetInt("RoleIndex");
        ChangeWeapon(startWeapons[PlayerPrefs.GetInt("RoleIndex")]);
        if (PlayerPrefs.GetInt("DataFromSave") == 1)
            Invoke("LoadPlayerInfo", 0f);
    }

    void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    /// <summary>
    /// After a portal to another scene the player arrives at the destination with the saved DesTag,
    /// where the new scene has one.
    /// </summary>
    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (PlayerPrefs.GetInt("isTransition") != 1)
            return;
        TransitionDestination.DestinationTag desTag = (TransitionDestination.DestinationTag)System.Enum.Parse(typeof(TransitionDestination.DestinationTag), PlayerPrefs.GetString("DesTag"));
        TransitionDestination destination = Singleton<ScenesController>.Instance.Get(desTag);
        if (destination != null)
            LoadTransform(destination.transform.position, destination.transform.rotation);
    }

    /// <summary>
    /// Replaces what the player's right hand holds with a new weapon.
    /// </summary>
    public void ChangeWeapon(string Ename)
    {
        WeaponManager wm = player.GetComponent<ActorManager>().wm;
        foreach (Transform weapon in wm.wcR.transform)
        {
            Destroy(weapon.gameObject);
        }
        wm.UpdateWeaponColR(weaponFactory.CreateWeapon(Ename, true, wm));
    }

    /// <summary>
    /// While any panel is open the cursor is free and the player takes no input.
    /// </summary>
    public void SetSetting(bool isOpen)
    {
        Cursor.lockState = isOpen ? CursorLockMode.None : CursorLockMode.Locked;
        player.GetComponent<UserInput>().AlInput = !isOpen;
    }

    public void SavePlayerInfo()
    {
        StateManager sm = player.GetComponent<StateManager>();
        PlayerPrefs.SetInt("CoinAmount", UIManager._instance.bp.coin);
        PlayerPrefs.SetFloat("PlayerPosX", player.transform.position.x);
        PlayerPrefs.SetFloat("PlayerPosY", player.transform.position.y);
        PlayerPrefs.SetFloat("PlayerPosZ", player.transform.position.z);
        PlayerPrefs.SetFloat("PlayerRotX", player.transform.eulerAngles.x);
        PlayerPrefs.SetFloat("PlayerRotY", player.transform.eulerAngles.y);
        PlayerPrefs.SetFloat("PlayerRotZ", player.transform.eulerAngles.z);
        PlayerPrefs.SetInt("PlayerHP", sm.currentHP);
        PlayerPrefs.SetInt("PlayerMP", sm.currentMP);
        PlayerPrefs.SetInt("PlayerExp", sm.exp);
        PlayerPrefs.SetInt("PlayerGrade", sm.currenGrade);
    }

    /// <summary>
    /// The coins go through BagPanel's own methods, so the bag's and the shop's labels follow.
    /// </summary>
    public void LoadPlayerInfo()
    {
        BagPanel bp = UIManager._instance.bp;
        bp.Consume(bp.coin);
        bp.AddCoin(PlayerPrefs.GetInt("CoinAmount"));
        LoadTransform(new Vector3(PlayerPrefs.GetFloat("PlayerPosX"), PlayerPrefs.GetFloat("PlayerPosY"), PlayerPrefs.GetFloat("PlayerPosZ")),
            Quaternion.Euler(PlayerPrefs.GetFloat("PlayerRotX"), PlayerPrefs.GetFloat("PlayerRotY"), PlayerPrefs.GetFloat("PlayerRotZ")));
        StateManager sm = player.GetComponent<StateManager>();
        sm.currentHP = PlayerPrefs.GetInt("PlayerHP");
        sm.currentMP = PlayerPrefs.GetInt("PlayerMP");
        sm.exp = PlayerPrefs.GetInt("PlayerExp");
        sm.currenGrade = PlayerPrefs.GetInt("PlayerGrade");
    }

    public void LoadTransform(Vector3 pos, Quaternion rot)
    {
        player.transform.position = pos;
        player.transform.rotation = rot;
    }
}
