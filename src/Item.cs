/*
 * The base item record shared by all item kinds: identity, type, quality, description, stack
 * limit, prices and icon path, plus the text shown in the tooltip. ItemBase.GetItem builds the
 * subclass that matches the type read from the item data. Equipment replaces SetToolTip with its
 * own layout.
 */
using UnityEngine;

/// <summary>
/// 物品类的实体类
/// </summary>
public class Item
{
    public enum ItemQuality
    {
        ordinary,//普通·白色
        extraordinary,//非凡·蓝色
        rare,//稀有·绿色
        epic,//史诗·紫色
        myth//神话·金色
    } 
    /// <summary>
    /// ItemBase parses these by name from the "type" field; Material is the case it builds as
    /// Materials.
    /// </summary>
    public enum ItemType
    {
        Consumable,//消耗品——血药/魔药
        Equipment,//装备——防具/护甲
        Weapon,//武器
        Material//材料
    } 

    // 通过高级方式，书写一个属性
    public int ID { get; set; }//物品ID
    public string Name { get; set; }//物品名称
    public ItemType itemType { get; set; }//物品类型
    public ItemQuality itemQuality { get; set; }//物品品质
    public string Description { get; set; }//物品描述
    public int Capacity { get; set; }//物品个数上限
    public int BuyPrice { get; set; }//购买价格
    public int SellPrice { get; set; }//出售价格（金币）
    public string icon { get; set; }//物品的icon

    // 默认构造
    public Item(){
        // The parameterless constructor only sets ID to -1; every other property keeps its
        // default.
        ID = -1;
    }

    // 构造函数的重载
    public Item(int id,string name, ItemType itemType, ItemQuality itemQuality
                ,string des, int capacity, int buyPrice, int sellPrice, string icon)
    {
        ID = id;
        Name = name;
        this.itemType = itemType;
        this.itemQuality = itemQuality;
        Description = des;
        Capacity = capacity;
        BuyPrice = buyPrice;
        SellPrice = sellPrice;
        this.icon = icon;
    }

    /// <summary>
    /// Returns Unity rich text: the name in the quality color at size 20, then the type label,
    /// description, buy price and sell price, one per line. Example: a rare consumable starts with
    /// "&lt;color=green&gt;&lt;size=20&gt;", and its second line reads "类型：消耗品".
    /// </summary>
    public virtual string SetToolTip()
    {
        string type = "类型：";
        switch (itemType)
        {
            case ItemType.Consumable://消耗品
                type += "消耗品";
                break;
            case ItemType.Equipment://装备
                type += "装备";
                break;
            case ItemType.Weapon://武器
                type += "武器";
                break;
            case ItemType.Material://材料
                type += "材料";
                break;
        }

        // Each of the five qualities gets a color name; the empty default applies only to a value
        // outside the enum.
        string colorText = "";
        switch (itemQuality)
        {
            case ItemQuality.ordinary://白色·普通
                colorText = "white"; 
                break;
            case ItemQuality.extraordinary://蓝色·非凡
                colorText = "blue";
                break;
            case ItemQuality.rare://绿色·稀有
                colorText = "green";
                break;
            case ItemQuality.epic://紫色·史诗
                colorText = "purple";
                break;
            case ItemQuality.myth://黄色·神话
                colorText = "yellow";
                break;
        }
        return string.Format("<color={0}><size=20>{1}</size></color>\n{2}\n{3}\n购买价格:{4}\n出售价格:{5}"
                            ,colorText,Name,type,Description,BuyPrice,SellPrice);
    }
}
