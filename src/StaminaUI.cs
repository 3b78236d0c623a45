/*
 * Fills the first child image with current over maximum stamina, so 30/60 gives 0.5, and hides
 * itself when full; UIManager shows it again.
 */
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
        slider.fillAmount = sm.currentStamina/sm.maxStamina;
        if (sm.currentStamina == sm.maxStamina) {
            gameObject.SetActive(false);
        }
    }
    private Image slider;
}
