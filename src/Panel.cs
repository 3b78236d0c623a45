using UnityEngine;

/// <summary>
/// Base of the UI panels: the slots under the panel, opening and closing, and storing items.
/// </summary>
public class Panel : MonoBehaviour
{
    public SlotUI[] slotList;
    /// <summary>
    /// Opened from an NPC's prompt; closing shows that prompt again.
    /// </summary>
    public bool isBtn;

    private void Awake()
    {
        slotList = GetComponentsInChildren<SlotUI>();
    }

    /// <summary>
    /// Toggle: an open panel is registered in OPpanelList, a closed one removed from it. The
    /// player's control follows whether any panel is still open.
    /// </summary>
    public virtual void HidePanel()
    {
        if (!gameObject.activeSelf)
        {
            UIManager._instance.OPpanelList.Add(this);
            gameObject.SetActive(true);
        }
        else
        {
            if (isBtn)
            {
                Transform btnUI = transform.parent.Find("btnUI(Clone)");
                if (btnUI != null)
                {
                    btnUI.gameObject.SetActive(true);
                }
            }
            UIManager._instance.OPpanelList.Remove(this);
            gameObject.SetActive(false);
        }
        GameManager._instance.SetSetting(UIManager._instance.OPpanelList.Count > 0);
    }

    public void StorageItem(int id)
    {
        StorageItem(ItemBase._instance.GetItem(id));
    }

    /// <summary>
    /// Stores one unit: on the first stack of the same ID below its Capacity, else in the first
    /// empty slot. A full panel takes nothing.
    /// </summary>
    public void StorageItem(Item item)
    {
        foreach (SlotUI slot in slotList)
        {
            if (slot.transform.childCount > 0)
            {
                ItemUI itemUI = slot.transform.GetChild(0).GetComponent<ItemUI>();
                if (itemUI.Item.ID == item.ID && itemUI.Amount < item.Capacity)
                {
                    slot.StorageItem(item);
                    return;
                }
            }
        }
        foreach (SlotUI slot in slotList)
        {
            if (slot.transform.childCount == 0)
            {
                slot.StorageItem(item);
                return;
            }
        }
    }
}
