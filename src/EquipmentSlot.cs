/*
 * A slot for worn gear that keeps the player's attack and defense in step with what it holds.
 * Whenever an item enters the slot, its ATK and DEF are added through psp.ChangeATKandDEF, and
 * whenever one leaves, they are subtracted. Right-click sends the worn item to the bag, left-click
 * with a held item equips or swaps it, and left-click with an empty hand picks the worn item up.
 * IsRightItem decides what fits, and it also switches the game's weapon when it accepts a Weapon.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class EquipmentSlot : SlotUI
{
    // 不同类型的装备插槽，装备类型区分
    public Equipment.EquipmentType equipType;

    public override void OnPointerDown(PointerEventData eventData)
    {
        // 判断是否是右键
        if(eventData.button == PointerEventData.InputButton.Right)
        {
            // 如果手上没有物品，并且装备格中有物品
            if(!UIManager._instance.IsPickItem && transform.childCount > 0)
            {
                ItemUI thisItemUI = transform.GetChild(0).GetComponent<ItemUI>();
                //已穿 武器/装备 ，储存到背包
                UIManager._instance.bp.StorageItem(thisItemUI.Item);
                // Anything that is not an Equipment is cast to Weapon here, so the slot holds only
                // those two kinds.
                if(thisItemUI.Item is Equipment)
                {
                    // 脱掉状态面板上的属性
                    UIManager._instance.psp.ChangeATKandDEF(-((Equipment)thisItemUI.Item).ATK, -((Equipment)thisItemUI.Item).DEF);
                }
                else
                {
                    UIManager._instance.psp.ChangeATKandDEF(-((Weapon)thisItemUI.Item).ATK, -((Weapon)thisItemUI.Item).DEF);
                }
                Destroy(thisItemUI.gameObject);

                // The pointer was over the ItemUI just destroyed, so its tooltip is closed.
                UIManager._instance.HideToolTip();
            }
            return;
        }

        // 判断是否是左键
        if(eventData.button == PointerEventData.InputButton.Left)
        {
            // 如果手上有物品
            if(UIManager._instance.IsPickItem)
            {
                Item item = UIManager._instance.pickItem.Item;//取出手上物品
                // 装备栏 有物品
                if(transform.childCount > 0)
                {
                    ItemUI thisItemUI = transform.GetChild(0).GetComponent<ItemUI>();//先取出当前隶属于装备插槽的物品
                    // If the held item does not fit, the click does nothing and the item stays in
                    // hand.
                    if(IsRightItem(item))//手持装备类物品
                    {
                        // The old item is kept before Exchange overwrites the slot's ItemUI, so
                        // the stat change can be the difference. Example: swapping an ATK 5 piece
                        // for an ATK 8 piece adds 3.
                        Item oldItem = thisItemUI.Item;//交换前装备栏中的物品
                        // 执行移花接木
                        UIManager._instance.pickItem.Exchange(thisItemUI);

                        //两件装备或武器互换，改变状态面板
                        if(oldItem is Equipment)
                        {
                            // The held item is cast to the same class as the old one.
                            UIManager._instance.psp.ChangeATKandDEF(((Equipment)item).ATK - ((Equipment)oldItem).ATK, ((Equipment)item).DEF - ((Equipment)oldItem).DEF);
                        }
                        else
                        {
                            UIManager._instance.psp.ChangeATKandDEF(((Weapon)item).ATK - ((Weapon)oldItem).ATK, ((Weapon)item).DEF - ((Weapon)oldItem).DEF);
                        }
                        return;
                    }
                }
                else//如果装备栏没有物品
                {
                    // For an empty slot, a fitting item is placed with SlotUI.StorageItem, its
                    // stats are added, and one unit leaves the hand through RemoveOneItem.
                    if(IsRightItem(item))//判断手持物品是否为正确装备
                    {
                        // 1.存储物品(虽然存储的诧异名字是StorageItem,但是装备不是存储在背包的)
                        StorageItem(item);
                        //改变状态面板
                        if(item is Equipment)
                        {
                            UIManager._instance.psp.ChangeATKandDEF(((Equipment)item).ATK, ((Equipment)item).DEF);
                        }
                        else
                        {
                            UIManager._instance.psp.ChangeATKandDEF(((Weapon)item).ATK, ((Weapon)item).DEF);
                        }
                        // 2.根据放入物品个数，移除物品浏览器中的物品
                        UIManager._instance.RemoveOneItem(1,true);
                    }
                }
            }//手上为空，装备栏有装备，就直接取用，放上手上
            else if(transform.childCount > 0)
            {
                // Picking up records this slot as the source in pickItemSlotUI, then removes the
                // stats and the ItemUI, so the slot is empty while the item is held.
                ItemUI thisItemUI = transform.GetChild(0).GetComponent<ItemUI>();
                //取用插槽中装备
                UIManager._instance.PickUpItem(thisItemUI.Item,thisItemUI.Amount);
                // 手上物品来自，装备插槽
                UIManager._instance.pickItemSlotUI = this;
                //武器/装备 脱掉
                if(thisItemUI.Item is Equipment)
                {
                    UIManager._instance.psp.ChangeATKandDEF(-((Equipment)thisItemUI.Item).ATK, -((Equipment)thisItemUI.Item).DEF);
                }
                else
                {
                    UIManager._instance.psp.ChangeATKandDEF(-((Weapon)thisItemUI.Item).ATK, -((Weapon)thisItemUI.Item).DEF);
                }
                Destroy(thisItemUI.gameObject);
            }
        }
    }

    /// <summary>
    /// Accepts an Equipment whose equipType equals this slot's, or a Weapon when this is the weapon
    /// slot and its weaponType equals GameManager.weaponType. Each accepting call with a Weapon
    /// also calls ChangeWeapon with its Ename, so even a check changes the weapon.
    /// </summary>
    public bool IsRightItem(Item item)
    {
        // 当手持物品是装备，并且是匹配类型装备，
        // 并且手持物品是武器，当前插槽装备类型是武器，
        // 当前装备武器类型是玩家手持武器类型
        if((item is Equipment && ((Equipment)item).equipType == equipType)
        || (item is Weapon && equipType == Equipment.EquipmentType.Weapon && ((Weapon)item).weaponType == GameManager._instance.weaponType))
        {
            if(item is Weapon)
            {
                GameManager._instance.ChangeWeapon(((Weapon)item).Ename);
            }
            return true;
        }
        return false;
    }
    
}
