/*
 * Loads the WeaponData text asset from Resources at construction and parses it into a read-only
 * JSONObject.
 */
using UnityEngine;


/// <summary>
/// 静态数据（装备、道具读取器）
/// </summary>
public class DataBase  
{
    public readonly JSONObject weaponData;
    string weaponDataFileName = "WeaponData";

    public DataBase()
    {
        TextAsset text = Resources.Load(weaponDataFileName) as TextAsset;
        weaponData = new JSONObject(text.text);
    }
}
