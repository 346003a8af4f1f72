/*
 * Adds weapon fields to PartInfo: a float scale, an attach name, a parent Transform and a weapon
 * type, with no behaviour.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class WeaponPartInfo : PartInfo
{
    public WeaponPartInfo()
    {
    }

    public float m_fScale;
    public string m_AttachBiped;
    public Transform m_parentTrans;
    public eWeaponType m_eWeaponType;
}
