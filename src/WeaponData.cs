/*
 * Holds one weapon's settings and copies its count and permanent-ownership flag from
 * GameData.weaponDatas at weaponIndex. It refreshes on start, on enable and every frame.
 */
using UnityEngine;

public class WeaponData : MonoBehaviour {
	
	//每个武器的数据类，从GameData刷新本武器的数据

    public int weaponIndex;
    public string weaponName;
    public WeaponType type;
    public CostInfo buyCost;
    public int damageValue;

    public int weaponCount;
    public bool isSelected;
    public bool isForever;

    void Start()
    {
        Update();
    }

    void OnEnable()
    {
        Update();
    }

    void Update()
    {
        UpdateValue();
    }

    public void UpdateValue()
    {
        weaponCount = GameData.weaponDatas[weaponIndex].weaponCount;
        isForever = GameData.weaponDatas[weaponIndex].isForever;
    }
}
