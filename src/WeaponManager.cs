using UnityEngine;

/// <summary>
/// On the actor's model. Keeps the colliders of the held weapons off except between the attack
/// states' WeaponEnable event and ActorManager.AttackExit. A hand the model lacks, or one holding
/// nothing, is skipped.
/// </summary>
public class WeaponManager : IActorManagerInterface
{
    public GameObject weaponHandleR;
    public GameObject weaponHandleL;
    public Weaponcontroller wcR;
    public Weaponcontroller wcL;
    private Collider weaponColR;
    private Collider weaponColL;

    void Awake()
    {
        Transform handR = transform.DeepFind("weaponHandleR");
        if (handR != null)
        {
            weaponHandleR = handR.gameObject;
            wcR = BindWeaponcontroller(weaponHandleR);
            weaponColR = weaponHandleR.GetComponentInChildren<Collider>();
        }
        Transform handL = transform.DeepFind("weaponHandleL");
        if (handL != null)
        {
            weaponHandleL = handL.gameObject;
            wcL = BindWeaponcontroller(weaponHandleL);
            weaponColL = weaponHandleL.GetComponentInChildren<Collider>();
        }
        WeaponDisable();
    }

    private Weaponcontroller BindWeaponcontroller(GameObject hand)
    {
        Weaponcontroller wc = hand.GetComponent<Weaponcontroller>();
        if (wc == null)
        {
            wc = hand.AddComponent<Weaponcontroller>();
        }
        wc.wm = this;
        return wc;
    }

    /// <summary>
    /// Takes the collider of the weapon just put in the right hand, off until the next WeaponEnable.
    /// </summary>
    public void UpdateWeaponColR(Collider col)
    {
        weaponColR = col;
        weaponColR.enabled = false;
    }

    public void WeaponEnable()
    {
        SetWeaponCollider(true);
    }

    public void WeaponDisable()
    {
        SetWeaponCollider(false);
    }

    private void SetWeaponCollider(bool value)
    {
        if (weaponColR != null)
            weaponColR.enabled = value;
        if (weaponColL != null)
            weaponColL.enabled = value;
    }
}
