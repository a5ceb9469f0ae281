/*
 * Plain per-weapon record of how many uses are owned and whether the weapon is owned permanently.
 */
using UnityEngine;

public class WeaponSaveData {

    public int weaponCount;
    public bool isForever;
}
