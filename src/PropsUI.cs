using UnityEngine;

/// <summary>
/// The quick-use item: the consumable itemID, with its total in the bag, used by the props key.
/// </summary>
public class PropsUI : FeaturesUI
{
    public PropsItemUI itemUI;
    public int itemID;

    public void Init()
    {
        itemUI.SetItem(ItemBase._instance.GetItem(itemID), UIManager._instance.bp.GetCount(itemID));
    }

    /// <summary>
    /// With at least one in the bag: HP through AddHP, MP up to maxMP, EXP through UpdateExp; then
    /// one leaves the bag and one leaves itemUI.
    /// </summary>
    public void UseProps()
    {
        if (UIManager._instance.bp.GetCount(itemID) < 1)
        {
            return;
        }
        Consumable item = (Consumable)itemUI.Item;
        StateManager sm = UIManager._instance.psp.sm;
        sm.AddHP(item.HP);
        sm.currentMP = Mathf.Clamp(sm.currentMP + item.MP, 0, sm.maxMP);
        sm.UpdateExp(item.EXP);
        UIManager._instance.bp.SetCount(itemID);
        itemUI.AddAmount(-1);
    }
}
