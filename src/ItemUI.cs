/*
 * The visual for one item stack in a slot. It holds the Item and its Amount, shows the icon and
 * count, pulses in size when filled or changed, and shows or hides the shared tooltip on hover. A
 * decrease made through AddAmount is also applied to the props slot when that slot holds the same
 * item, so its count follows the bag. Awake must run before SetItem, since SetItem writes to the
 * components Awake finds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 物品UI的脚本
/// </summary>
public class ItemUI : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    // 存储对应ItemUI身上的Image组件与Text组件
    Image itemIcon; 
    Text amountText;

    /// <summary>
    /// Resting scale. Each SetItem or AddAmount jumps to animScale, and Update eases back to this
    /// value.
    /// </summary>
    float targetScale = 1f;
    Vector3 animScale = new Vector3(1.4f,1.4f,1.4f);

    public Item Item { get; set; }

    public int Amount { get; set; }//个数

    // 当前组件被唤醒时
    private void Awake()
    {
        // 获取对应组件
        itemIcon = GetComponent<Image>();
        amountText = GetComponentInChildren<Text>();
    }

    /// <summary>
    /// 动态物品图标的大小
    /// </summary>
    private void Update() {
        if(transform.localScale.x != targetScale)
        {
            // Moves 5% of the gap per frame: 1.4 becomes 1.38, then 1.361. Once within 0.05 of 1,
            // it snaps to 1 and Update stops changing the scale.
            float scale = Mathf.Lerp(transform.localScale.x,targetScale,0.05f);
            transform.localScale = new Vector3(scale,scale,scale);
            if(Mathf.Abs(transform.localScale.x - targetScale) < 0.05f)
            {
                transform.localScale = new Vector3(targetScale,targetScale,targetScale);
            }
        }
    }

    /// <summary>
    /// 储存物品
    /// </summary>
    public virtual void SetItem(Item item, int amout = 1)
    {
        transform.localScale = animScale;

        this.Item = item;
        Amount = amout;

        // 动态加载icon组件对应的C#中的Sprite类型的icon
        itemIcon.sprite = Resources.Load<Sprite>(item.icon);

        // 默认数量设置为空---兼容武器/装备
        amountText.text = "";
        // A single unit shows no number; only counts of 2 or more are written.
        if (Amount > 1)//同一ID代表的是同一物品，只需将Amount相加即可
        {
            amountText.text = Amount.ToString();
        }
    }

    /// <summary>
    /// 增加某个物品的数量
    /// </summary>
    public virtual void AddAmount(int amount = 1,bool isNotProps = true)
    {
        transform.localScale = animScale;

        // Only a decrease with isNotProps true is forwarded to the props slot. BagPanel.SetCount
        // passes false, and an increase is never forwarded.
        Amount += amount;

        // 当物品减少时，且插槽E中有物品（有消耗品，并且为消耗的消耗品恰好和E位物品一样）
        if(amount < 0 & isNotProps && UIManager._instance.propsUI.itemUI.Item != null)
        {
            // 当插槽E中物品ID与配药配到的一样时
            if(Item.ID == UIManager._instance.propsUI.itemUI.Item.ID)
            {
                UIManager._instance.propsUI.itemUI.AddAmount(amount);
            }
        }

        amountText.text = "";
        if (Amount > 1)//同一ID代表的是同一物品，只需将Amount相加即可
        {
            amountText.text = Amount.ToString();
        }
    }

    /// <summary>
    /// 和另一个物品进行位置交换
    /// </summary>
    public void Exchange(ItemUI itemUI)
    {
        // The other stack's values are read first, because itemUI.SetItem overwrites them. Each
        // side then gets the other's item and amount, along with a scale pulse.
        Item item = itemUI.Item;
        int amount = itemUI.Amount;

        itemUI.SetItem(Item,Amount);
        SetItem(item,amount);
    }

    /// <summary>
    /// 鼠标移入ItemUI显示信息板
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        // Item must already be set when the pointer enters.
        UIManager._instance.ShowToolTip(Item.SetToolTip());
    }

    /// <summary>
    /// 鼠标移出ItemUI隐藏信息板
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        UIManager._instance.HideToolTip();
    }

    /// <summary>
    /// 显示物品
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
    }

    /// <summary>
    /// 隐藏物品
    /// </summary>
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 设置位置
    /// </summary>
    public void SetLocalPosition(Vector3 pos)
    {
        transform.localPosition = pos;
    }

}
