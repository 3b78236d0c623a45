using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's HP bar with the role name.
/// </summary>
public class PlayerHealthUI : MonoBehaviour
{
    public Text textName;
    public Image healthImage;

    private StateManager sm;

    private void Start()
    {
        sm = GameManager._instance.player.GetComponent<StateManager>();
    }

    private void Update()
    {
        healthImage.fillAmount = (float)sm.currentHP / sm.maxHP;
    }
}
