/*
 * A tooltip that hides on wake and shows the same text in its own Text and in its second child's
 * Text. UIManager places it in parent-local coordinates.
 */
using UnityEngine;
using UnityEngine.UI;
//物品提示（显示物品信息和拥有效果）
public class ToolTip : MonoBehaviour
{
    private void Awake()
    {
        toolTipText = GetComponent<Text>();
        contentText = transform.GetChild(1).GetComponent<Text>();
        gameObject.SetActive(false);
    }

    public void Show(string text)
    {
        toolTipText.text = text;
        contentText.text = text;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }


    public void SetLocalPosition(Vector2 pos)
    {
        transform.localPosition = pos;
    }
    public  Text toolTipText;
    public Text contentText;
}
