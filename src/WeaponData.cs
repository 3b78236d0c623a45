/*
 * Unity component that only stores one public integer, ATK, on its GameObject.
 */
using UnityEngine;

public class WeaponData : MonoBehaviour
{
    public int ATK;
}
