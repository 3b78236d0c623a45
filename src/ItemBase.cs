using UnityEngine;

/// <summary>
/// 数据处理类
/// </summary>
public class ItemBase
{
    private string ItemDataFileName = "Items";// 数据在Resources目录下的路径

    /// <summary>
    /// Each new ItemBase loads and parses the Items resource again.
    /// </summary>
    public readonly JSONObject itemData;

    /// <summary>
    /// The one ItemBase of the game, made on first use, so the file is parsed once.
    /// </summary>
    public static readonly ItemBase _instance = new ItemBase();

    /// <summary>
    /// 默认构造
    /// </summary>
    public ItemBase()
    {
        // 读取本地的JSON信息
        TextAsset mData = Resources.Load(ItemDataFileName) as TextAsset;
        // 将JSON信息类型从TextAsset转为字符串，在转为JSONObject
        itemData = new JSONObject(mData.text);
    }

    /// <summary>
    /// Builds the Item with this ID as the class its type names: Consumable, Equipment, Weapon or
    /// Materials. Enum values are written by name in the file.
    /// </summary>
    public Item GetItem(int id)
    {
        foreach (JSONObject data in itemData.list)
        {
            if ((int)data["id"].n != id)
            {
                continue;
            }
            string name = data["name"].str;
            Item.ItemType type = (Item.ItemType)System.Enum.Parse(typeof(Item.ItemType), data["type"].str);
            Item.ItemQuality quality = (Item.ItemQuality)System.Enum.Parse(typeof(Item.ItemQuality), data["quality"].str);
            string des = data["description"].str;
            int capacity = (int)data["capacity"].n;
            int buyPrice = (int)data["buyPrice"].n;
            int sellPrice = (int)data["sellPrice"].n;
            string icon = data["icon"].str;
            switch (type)
            {
                case Item.ItemType.Consumable:
                    return new Consumable(id, name, type, quality, des, capacity, buyPrice, sellPrice, icon,
                                          (int)data["hp"].n, (int)data["mp"].n, (int)data["exp"].n);
                case Item.ItemType.Equipment:
                    return new Equipment(id, name, type, quality, des, capacity, buyPrice, sellPrice, icon,
                                         (int)data["atk"].n, (int)data["def"].n,
                                         (Equipment.EquipmentType)System.Enum.Parse(typeof(Equipment.EquipmentType), data["equipType"].str));
                case Item.ItemType.Weapon:
                    return new Weapon(id, name, type, quality, des, capacity, buyPrice, sellPrice, icon,
                                      (int)data["atk"].n, (int)data["def"].n,
                                      (Weapon.WeaponType)System.Enum.Parse(typeof(Weapon.WeaponType), data["weaponType"].str),
                                      data["ename"].str);
                default:
                    return new Materials(id, name, type, quality, des, capacity, buyPrice, sellPrice, icon);
            }
        }
        return null;
    }
}
