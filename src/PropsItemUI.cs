/*
 * Variant of ItemUI for the props slot, with its own icon and count fields. It writes the count
 * even when it is 1, skips the scale pulse, and its AddAmount never forwards the change anywhere.
 */
using UnityEngine.UI;

/// <summary>
/// 消耗品物品UI脚本
/// </summary>
public class PropsItemUI : ItemUI
{
    public Image itemPIcon; 
    public Text amountPText;

    public override void SetItem(Item item,int amout = 1)
    {
        this.Item = item;
        Amount = amout;

        itemPIcon.sprite = UnityEngine.Resources.Load<UnityEngine.Sprite>(item.icon);
        amountPText.text = Amount.ToString();
    }

    public override void AddAmount(int amount = 1,bool isNotProps = true)
    {
        Amount += amount;
        amountPText.text = Amount.ToString();
    }
}
