/// <summary>
/// 装备类的实体类
/// </summary>
public class Equipment : Item
{
    /// <summary>
    /// The six slot kinds. An EquipmentSlot accepts an Equipment only when this value equals the
    /// slot's own equipType.
    /// </summary>
    public enum EquipmentType
    {
        Head,Chest,Waist,Leg,Shoulder,Weapon
    }

    // 通过高级方式，书写一个属性
    public int ATK { get; set; }// 攻击力
    public int DEF { get; set; }// 防御力
    public EquipmentType equipType { get; set; }//装备类型

    // 默认构造
    public Equipment(int id, string name, ItemType itemType, ItemQuality itemQuality,
                     string des, int capacity, int buyPrice, int sellPrice, string icon,
                     int atk, int def, EquipmentType equipmentType)
        : base(id,name,itemType,itemQuality,des,capacity,buyPrice,sellPrice,icon)
    {
        ATK = atk;
        DEF = def;
        equipType = equipmentType;
    }

    /// <summary>
    /// Builds the same rich-text block as Item.SetToolTip but without the type line, and with
    /// attack and defense under the name. Format indices follow the argument list: {0} name, {1}
    /// color, {5} ATK, {6} DEF, {2} description, {3} and {4} prices.
    /// </summary>
    public override string SetToolTip()
    {
        string colorText = "";
        // Each of the five qualities maps to a color name; an epic item gets "<color=purple>".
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
        return string.Format("<color={1}><size=20>{0}</size></color>\n攻击力:{5}\n防御力:{6}\n{2}\n购买价格:{3}\n出售价格:{4}"
                            ,Name,colorText,Description,BuyPrice,SellPrice,ATK,DEF);
    }
}
