using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's status: name, numbers and the six equipment slots. Active in the layout so that
/// Awake runs; it hides itself at the end of Start.
/// </summary>
public class PlayerStatusPanel : Panel
{
    public StateManager sm;
    public Text playerName;
    public Text gradeText;
    public Text hpText;
    public Text mpText;
    public Text atkText;
    public Text defText;
    public Text expText;

    /// <summary>
    /// This Awake hides Panel's, so it fills slotList too.
    /// </summary>
    private void Awake()
    {
        slotList = GetComponentsInChildren<SlotUI>();
        sm = GameManager._instance.player.GetComponent<StateManager>();
        playerName.text = PlayerPrefs.GetString("RoleName");
    }

    private void Start()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Runs only while the panel shows. Exp is shown against the grade's need, currenGrade × 100.
    /// </summary>
    private void Update()
    {
        gradeText.text = sm.currenGrade.ToString();
        hpText.text = sm.currentHP + "/" + sm.maxHP;
        mpText.text = sm.currentMP + "/" + sm.maxMP;
        atkText.text = sm.ATK.ToString();
        defText.text = sm.DEF.ToString();
        expText.text = sm.exp + "/" + sm.currenGrade * 100;
    }

    public void ChangeATKandDEF(int atk, int def)
    {
        sm.ATK += atk;
        sm.DEF += def;
    }
}
