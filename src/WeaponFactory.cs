/*
 * Instantiates weapon prefabs from Resources by name and attaches a WeaponData whose ATK comes
 * from the weapon database, cast to int (12.7 becomes 12).
 */
using UnityEngine;

public class WeaponFactory 
{
    private DataBase weaponDB;
    public WeaponFactory(DataBase dataBase)
    {
        this.weaponDB = dataBase;
    }
    public GameObject CreateWeapon(string weaponName)
    {

        //实例化武器
        GameObject weapon = Object.Instantiate(Resources.Load(weaponName) as GameObject, Vector3.zero, Quaternion.identity);
        weapon.AddComponent<WeaponData>().ATK= (int)weaponDB.weaponData[weaponName]["ATK"].f;
        //设置武器信息
        return weapon;
    }
    /// <summary>
    /// Picks the right or left controller by isRight and parents the weapon there at zero local
    /// position and rotation. It then links the weapon's WeaponData to that controller and returns
    /// the weapon's Collider.
    /// </summary>
    public Collider CreateWeapon(string weaponName,bool isRight,WeaponManager wm)
    {
        Weaponcontroller wc;
		if(isRight)
		{
			wc=wm.wcR;
		}
        else
		{
			wc=wm.wcL;
		}
        //实例化武器
        GameObject weapon = Object.Instantiate(Resources.Load(weaponName) as GameObject);
        //指定父物体
        weapon.transform.parent = wc.transform;
        weapon.transform.localPosition = Vector3.zero;
        weapon.transform.localRotation = Quaternion.identity;
        //设置武器信息
        WeaponData wd= weapon.AddComponent<WeaponData>();
		wd.ATK = (int)weaponDB.weaponData[weaponName]["ATK"].f;
        wc.wd=wd;
        return weapon.GetComponent<Collider>();
    }
    
}
