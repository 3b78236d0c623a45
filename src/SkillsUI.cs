/*
 * A skill button that starts its cooldown only after the player controller accepts the skill.
 * While cooling, it shrinks its mask and updates its countdown label every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillsUI : FeaturesUI
{
    private void Awake()
    {
        if(PlayerPrefs.GetInt("RoleIndex")==1)
        {
            GetComponent<Image>().material = skillIcon;
        }
    }
    public void UseSkill(int value)
    {
        if (isUse||UIManager._instance.OPpanelList.Count>0) 
            return;
        bool enough=true;
        // Only skill 2 is gated on mana: the result of GetMP(100) decides whether it may fire, and
        // other skills skip the check.
        if(value==2)
            enough= UIManager._instance.psp.sm.GetMP(100);
        if (enough)
        {
            if (GameManager._instance.player.GetComponent<PlayerControllerT>().UseSkill(value))
            {
                timer = CoolingTime;
                isUse = true;
                mask.gameObject.SetActive(true);
            }
        }
        else
        {
            UIManager._instance.hint.GetComponent<Text>().text = "能量不足释放！";
            UIManager._instance.hint.gameObject.SetActive(true);
        }

    }

    private void Update()
    {
        if (isUse)
        {
            timer -= Time.deltaTime;
            text.text = timer.ToString("F2");
            // The mask fill is the fraction of cooldown left. A CoolingTime of 5 with 3 seconds
            // left gives a fill of 0.6 and the text 3.00.
            mask.fillAmount = timer / CoolingTime;
            if (timer <= 0)
            {
                mask.gameObject.SetActive(false);
                isUse = false;
            }
        }
    }
    public Material skillIcon;
    private float timer;
}
