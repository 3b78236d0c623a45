using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// One slot of a panel. Its item is an ItemUI child made from itemPrefab; a left click moves items
/// between the slot and the stack held on the cursor.
/// </summary>
public class SlotUI : MonoBehaviour, IPointerDownHandler
{
    public GameObject itemPrefab;

    /// <summary>
    /// Adds exactly one unit. A new item is made at the root and then parented, so that its Awake
    /// runs even when the slot is hidden (the shop and the forge store into a closed bag).
    /// </summary>
    public void StorageItem(Item item)
    {
        if (transform.childCount == 0)
        {
            GameObject itemObject = Instantiate(itemPrefab);
            itemObject.transform.SetParent(transform);
            itemObject.transform.localPosition = Vector3.zero;
            itemObject.GetComponent<ItemUI>().SetItem(item);
        }
        else
        {
            transform.GetChild(0).GetComponent<ItemUI>().AddAmount(1);
        }
    }

    /// <summary>
    /// Left button only: picks up the slot's stack, puts the held stack down, tops up a stack of the
    /// same ID up to its Capacity, or exchanges two different items. Moving items between slots
    /// leaves the bag's total unchanged, so the quick item's count does not follow.
    /// </summary>
    public virtual void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.button != PointerEventData.InputButton.Left)
        {
            return;
        }
        UIManager uiManager = UIManager._instance;
        if (!uiManager.IsPickItem)
        {
            if (transform.childCount > 0)
            {
                ItemUI itemUI = transform.GetChild(0).GetComponent<ItemUI>();
                uiManager.PickUpItem(itemUI.Item, itemUI.Amount);
                uiManager.pickItemSlotUI = this;
                Destroy(itemUI.gameObject);
            }
        }
        else if (transform.childCount == 0)
        {
            int amount = uiManager.pickItem.Amount;
            StorageItem(uiManager.pickItem.Item);
            transform.GetChild(0).GetComponent<ItemUI>().AddAmount(amount - 1, false);
            uiManager.RemoveOneItem(amount, false);
        }
        else
        {
            ItemUI itemUI = transform.GetChild(0).GetComponent<ItemUI>();
            if (itemUI.Item.ID == uiManager.pickItem.Item.ID)
            {
                int amount = Mathf.Clamp(uiManager.pickItem.Amount, 0, itemUI.Item.Capacity - itemUI.Amount);
                itemUI.AddAmount(amount, false);
                uiManager.RemoveOneItem(amount, false);
            }
            else
            {
                uiManager.pickItem.Exchange(itemUI);
            }
        }
    }
}
