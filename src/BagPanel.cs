/*
 * Keeps the player's coin total and answers item-count queries over the bag's slots. Coin changes
 * go through Consume and AddCoin, which also rewrite the shop panel's coin text so both displays
 * show the same number. Each slot is read through its first child ItemUI.
 */
using UnityEngine.UI;
using UnityEngine;

public class BagPanel : Panel
{
    public Text coinText;
    public int coin;

    void Start()
    {
        // Slots are gathered here, so GetCount and SetCount only work after Start has run.
        slotList = GetComponentsInChildren<SlotUI>();
        coinText = transform.Find("Coin").GetComponentInChildren<Text>();
        // A saved total is added to the inspector value of coin through AddCoin, which refreshes
        // both texts. Without a save, only this panel's text is set.
        if(PlayerPrefs.HasKey("CoinAmount"))
            AddCoin(PlayerPrefs.GetInt("CoinAmount"));
        else
            coinText.text = coin.ToString();
    }

    /// <summary>
    /// 扣钱
    /// </summary>
    public bool Consume(int value)
    {
        // Example: with 50 coins, a price of 60 returns false and changes nothing, while a price
        // of 50 leaves 0.
        if(coin >= value)
        {
            coin -= value;
            coinText.text = coin.ToString();
            UIManager._instance.sp.coinText.text = coin.ToString();
            return true;
        }
        return false;
    }

    /// <summary>
    /// 细攒钱
    /// </summary>
    public void AddCoin(int value)
    {
        coin += value;
        coinText.text = coin.ToString();
        UIManager._instance.sp.coinText.text = coin.ToString();
    }

    /// <summary>
    /// 获取背包中某物品的总数量
    /// </summary>
    public int GetCount(int id)
    {
        int amount = 0;
        // Sums every stack of the ID, so stacks of 3 and 4 give 7.
        foreach (SlotUI slot in slotList)
        {
            if(slot.transform.childCount > 0)
            {
                ItemUI thisItemUI = slot.transform.GetChild(0).GetComponent<ItemUI>();
                if(thisItemUI.Item.ID == id)
                {
                    amount += thisItemUI.Amount;
                }
            }
        }
        return amount;
    }

    /// <summary>
    /// Removes one unit from the first stack with this ID and destroys that stack when it reaches
    /// zero. Nothing happens if no stack matches.
    /// </summary>
    public void SetCount(int id)
    {
        foreach (SlotUI slot in slotList)
        {
            if(slot.transform.childCount > 0)
            {
                ItemUI thisItemUI = slot.transform.GetChild(0).GetComponent<ItemUI>();
                if(thisItemUI.Item.ID == id)
                {
                    // Passing false keeps ItemUI.AddAmount from also lowering the props slot.
                    thisItemUI.AddAmount(-1,false);
                    if(thisItemUI.Amount <= 0)
                    {
                        Destroy(thisItemUI.gameObject);
                    }
                    return;
                }
            }
        }
    }
}
