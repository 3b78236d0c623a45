using UnityEngine;
using UnityEngine.UI;

public class StaminaUI : MonoBehaviour
{
    public StateManager sm;
    private void Start()
    {
        slider=transform.GetChild(0).GetComponent<Image>();
        sm = GameManager._instance.player.GetComponent<StateManager>();
    }
    private void Update()
    {
        // The cast keeps the ratio fractional if the stamina fields are integers.
        slider.fillAmount = (float)sm.currentStamina/sm.maxStamina;
        // The bar hides itself at full stamina. UIManager shows it again below max.
        if (sm.currentStamina == sm.maxStamina) {
            gameObject.SetActive(false);
        }
    }
    private Image slider;
}
