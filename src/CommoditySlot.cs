/*
 * A shop slot. Right-clicking it with an empty hand buys its item, and left-clicking it while
 * holding an item sells what is held. Buying spends coins through the bag's Consume before
 * storing, so nothing is stored when coins are short.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// 商品脚本
/// </summary>
public class CommoditySlot : SlotUI
{
    public override void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Right)
        {
            // 如果手上没有物品，并且当前商品插槽不是空
            if (!UIManager._instance.IsPickItem && transform.childCount>0)
            {
                BuyItem(transform.GetChild(0).GetComponent<ItemUI>().Item);
            }
        }
        else if (eventData.button == PointerEventData.InputButton.Left)
        {
            // 如果当前手上有物品
            if (UIManager._instance.IsPickItem)
            {
                SellItem();
            }
        }
    }

    /// <summary>
    /// 购买选中物品
    /// </summary>
    void BuyItem(Item item)
    {
        if(UIManager._instance.bp.Consume(item.BuyPrice))//如果玩家钱包够，就直接购买
        {
            UIManager._instance.bp.StorageItem(item);//在玩家背包中存储选中物品

            // If the props slot shows the same item, its count goes up by one to match the bag.
            if(UIManager._instance.propsUI.itemUI.Item != null && item.ID == UIManager._instance.propsUI.itemUI.Item.ID)
            {
                UIManager._instance.propsUI.itemUI.AddAmount(1,true);
            }
        }
    }

    /// <summary>
    /// 出售选中的物品
    /// </summary>
    void SellItem()
    {
        // 获得移花接木中正在操作的，物品的数量
        int amount = UIManager._instance.pickItem.Amount;

        // 如果按下左ctrl,出售一个
        if(Input.GetKey(KeyCode.LeftControl))
        {
            // Holding left Ctrl sells one unit; otherwise the whole held stack is sold. Example: 5
            // held at sell price 3 gives 15 coins, or 3 with Ctrl.
            amount = 1;
        }

        // 出售物品增加金币
        UIManager._instance.bp.AddCoin(amount * UIManager._instance.pickItem.Item.SellPrice);

        // 根据出售个数，移除物品UI管理者中的物品--移除详情--在方法内部
        UIManager._instance.RemoveOneItem(amount,true);
    }
}
