/*
 * Shows an NPC's lines one at a time and closes itself after the last one. While the panel exists,
 * player input is off and UIManager.isOnDialog is true. Init must follow Awake, since it writes to
 * the Text components Awake finds, and it must get at least one line. On close, the panel ID
 * chooses which panel to toggle or whether to restore input.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// NPC对话框
/// </summary>
public class DialogPanel : MonoBehaviour
{
    public float showSpeed;
    Text nameText;
    Text dialogText;
    string[] dialogTexts;
    int index;

    int panelID;//NPC的ID（1商店，2锻造厂）

    private void Awake() {
        // 限制角色的输入
        GameManager._instance.player.GetComponent<UserInput>().AlInput = false;
        // 通知UIManager,现在正在进行对话
        UIManager._instance.isOnDialog = true;

        // 自动获取对应组件
        nameText = transform.GetChild(0).GetComponent<Text>();
        dialogText = transform.GetChild(1).GetComponent<Text>();
    }
    void Update()
    {
        // 按空格或者回车进入下一段对话
        if(Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space))
        {
            NextText();
        }
    }

    public void Init(string name, string[] dialogs, int id)
    {
        // 初始化对话内容
        nameText.text = name;
        dialogTexts = dialogs;

        dialogText.text = dialogs[0];
        index = 1;

        panelID = id;
    }

    /// <summary>
    /// 进入下一段对话
    /// </summary>
    void NextText()
    {
        if(index < dialogTexts.Length)
        {
            dialogText.text = dialogTexts[index++];
        }
        else
        {
            // 告诉UIManager ，现在对话结束
            UIManager._instance.isOnDialog = false;

            // Only case 3 turns player input back on here. Any ID other than 1, 2 or 3 just ends
            // the dialog.
            switch(panelID){
                case 1:
                    UIManager._instance.sp.HidePanel();
                    break;
                case 2:
                    UIManager._instance.fp.HidePanel();
                    break;
                case 3:
                    // 重新显示交互按钮，并开启角色输入
                    Transform btnUI = transform.parent.Find("btnUI(Clone)");
                    if (btnUI != null)
                    {
                        btnUI.gameObject.SetActive(true);
                    }
                    GameManager._instance.player.GetComponent<UserInput>().AlInput = true;
                    break;
            }

            Destroy(gameObject);
        }

    }
}
