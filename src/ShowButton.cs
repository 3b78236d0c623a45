/*
 * Shows an interaction prompt while the player is inside this trigger, and for dialog NPCs opens a
 * dialog panel when F is pressed. The prompt is spawned under PlayerHealthCanvas on entry. Each
 * frame it is shown or hidden by the status panel's visibility, but only while no dialog panel
 * exists and no panel is open. It is destroyed on exit, which also clears the manager's dialog
 * flag.
 */
using UnityEngine;

public class ShowButton : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            onEnter = true;
            ////实例化按钮
            uiBar = Instantiate(btnUIPrefab, GameObject.Find("PlayerHealthCanvas").transform).transform;
             // The prompt's third child holds the UpdateUI that receives this trigger's icon and
             // label.
             uiBar.GetChild(2).GetComponent<UpdateUI>().ChangeUI( sprite, text);
        }
        
    }
    private void Update()
    {
        if (onEnter && isDialog && uiBar.gameObject.activeSelf && Input.GetKeyDown(KeyCode.F))
        {
            uiBar.gameObject.SetActive(false);
            dp = Instantiate(dialogPanelPrefab, GameObject.Find("PlayerHealthCanvas").transform).GetComponent<DialogPanel>();
            dp.Init(npcName, dialogTexts, panelID);
        }
        // Destroyed Unity objects compare equal to null, so once the dialog panel is gone the
        // prompt can show again.
        if (onEnter && uiBar != null && dp == null && UIManager._instance.OPpanelList.Count <= 0)
        {
            if (UIManager._instance.psp.gameObject.activeSelf)
            {
                uiBar.gameObject.SetActive(false);
            }           
            else
            {
                uiBar.gameObject.SetActive(true);

            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            onEnter = false;
 
            UIManager._instance.isOnDialog=false;
            // A portal has already destroyed the prompt when the player jumps away through it.
            if (uiBar != null)
            {
                Destroy(uiBar.gameObject);
            }
        }
    }
    public GameObject btnUIPrefab;
    public GameObject dialogPanelPrefab;
    public int panelID;
    public Sprite sprite;
    public string text;
    public string npcName;
    public string[] dialogTexts;
    public Transform uiBar;
    public bool isDialog;

    private DialogPanel dp;
    private bool onEnter = false;
}
