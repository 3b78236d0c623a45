/// <summary>
/// A weapon item. Equipping it in the Weapon slot changes the weapon in the player's hand.
/// </summary>
public class Weapon : Item
{
    /// <summary>
    /// One type for each role: Sword for RoleIndex 0, Axe for RoleIndex 1.
    /// </summary>
    public enum WeaponType
    {
        Sword,
        Axe
    }

    public int ATK { get; set; }
    public int DEF { get; set; }
    public WeaponType weaponType { get; set; }
    public string Ename { get; set; }// the weapon's key in WeaponData and its prefab's name

    public Weapon(int id, string name, ItemType itemType, ItemQuality itemQuality,
                  string des, int capacity, int buyPrice, int sellPrice, string icon,
                  int atk, int def, WeaponType weaponType, string ename)
        : base(id,name,itemType,itemQuality,des,capacity,buyPrice,sellPrice,icon)
    {
        ATK = atk;
        DEF = def;
        this.weaponType = weaponType;
        Ename = ename;
    }
}
