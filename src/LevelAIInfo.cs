/*
 * Serializable AI opponent setup: motor type, AI level and weapon.
 */
using System;
using UnityEngine;
 
[Serializable]
public class LevelAIInfo {
	public MotorType motorType;
    public AILevel aiLevel;
	public WeaponType weaponType;
}
