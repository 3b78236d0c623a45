/// <summary>
/// 消耗品类的物品实体类
/// </summary>
public class Consumable : Item
{
    // 通过高级方式，书写一个属性
    public int HP { get; set; }// 生命药水回复血量
    public int MP { get; set; }// 魔法药水回复魔法值
    public int EXP { get; set; }// 经验药水提升经验值

    // 默认构造
    public Consumable(int id, string name, ItemType itemType, ItemQuality itemQuality,
                      string des, int capacity, int buyPrice, int sellPrice, string icon,
                      int hp, int mp, int exp)
        : base(id,name,itemType,itemQuality,des,capacity,buyPrice,sellPrice,icon)
    {
        // The nine shared fields go to Item. ItemBase.GetItem supplies these three from the "hp",
        // "mp" and "exp" keys of the item data.
        HP = hp;
        MP = mp;
        EXP = exp;
    }
}
