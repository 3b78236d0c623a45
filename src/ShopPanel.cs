/*
 * A shop panel that fills itself at start by passing each entry of itemArray to StorageItem, shows
 * the bag's coin count, then hides itself. A left click on the panel while an item is held sells
 * it: coins go to the bag and the held stack shrinks through RemoveOneItem.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShopPanel : Panel, IPointerDownHandler
{
    private void Start()
    {
        InitShop();
        //获取金币数量	
        coinText = transform.Find("Coin").GetComponentInChildren<Text>();

        coinText.text = UIManager._instance.bp.coin.ToString();
        gameObject.SetActive(false);

    }

    /// <summary>
    /// 初始化商品
    /// </summary>
    private void InitShop()
    {
        foreach (var item in itemArray)
        {
            //存储物品
            StorageItem(item);
        }
    }
    //点击出售物品 
    public void OnPointerDown(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left && UIManager._instance.IsPickItem)
        {
            //卖了多少个
            SellItem();
        }
    }
    //出售物品
    private void SellItem()
    {
        int amount = UIManager._instance.pickItem.Amount;
        // Holding Left Shift sells a single unit. With 5 held at a sell price of 20, a plain click
        // gives 100 coins and a shift-click gives 20.
        if (Input.GetKey(KeyCode.LeftShift))
        {
            amount = 1;
        }
        //添加金币
        UIManager._instance.bp.AddCoin(amount * UIManager._instance.pickItem.Item.SellPrice);
        //移除物品
        UIManager._instance.RemoveOneItem(amount, isNotProps: true);
    }
    public int[] itemArray;
    public Text coinText;
}
