/// <summary>
/// 材料类的实体类
/// </summary>
public class Materials : Item
{

    // 默认构造
    public Materials(int id, string name, ItemType itemType, ItemQuality itemQuality,
                      string des, int capacity, int buyPrice, int sellPrice, string icon)
        : base(id,name,itemType,itemQuality,des,capacity,buyPrice,sellPrice,icon)
    {

    }
}
