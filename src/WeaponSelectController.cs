/*
 * Tracks the selected weapon and handles buying and rewarding weapons. The selection is written to
 * each WeaponData's isSelected flag, to GameData.weaponShowIndex and to saved data. Buying stores
 * the index in buyIndex, then either charges the cost or, during the menu guide, calls CostSuccess
 * directly. CostSuccess reloads the saved count, adds one, saves it and selects the bought weapon.
 * Start also fills the static instance.
 */
using UnityEngine;

public class WeaponSelectController : MonoBehaviour {

    public WeaponData[] weapons;

    public LotteryBoardController lotteryController;

    public static WeaponSelectController instance;

    public int selectedIndex;

    private int buyIndex;

    void Start()
    {
        instance = this;
        SelectByIndex(GameData.weaponShowIndex);
    }

    void OnEnable()
    {
        SelectByIndex(GameData.weaponShowIndex);
    }

    //奖励武器
    public void AddWeaponUseCount(WeaponType type, int count)
    {
        // Each weapon whose type matches gets count more uses, added to the saved count; a saved 2
        // plus a reward of 3 stores 5.
        for (int i = 0; i < weapons.Length; i++)
        {
            if (weapons[i].type == type)
            {
                GameAnalytics.PropBonusAnaytics("Weapon_" + type.ToString(), count, weapons[i].buyCost.type, weapons[i].buyCost.value, Umeng.GA.BonusSource.Spree);
                GameData.weaponDatas[weapons[i].weaponIndex].weaponCount = CommonUtil.GetDataInt("Weapon" + weapons[i].weaponIndex + "Count", 0);
                GameData.weaponDatas[weapons[i].weaponIndex].weaponCount += count;
                CommonUtil.SetDataInt("Weapon" + weapons[i].weaponIndex + "Count", GameData.weaponDatas[weapons[i].weaponIndex].weaponCount);
            }
        }
    }

    public void UpdateSelectedWeapon()
    {
        // Scans from the last weapon down, so the highest-index weapon with at least one use or
        // permanent ownership is selected. If none qualifies, the previous index is kept and
        // applied again.
        for (int i = weapons.Length - 1; i >= 0; i--)
        {
            weapons[i].UpdateValue();
            if (weapons[i].weaponCount >= 1 || weapons[i].isForever)
            {
                GameData.weaponShowIndex = i;
                break;
            }
        }
        SelectByIndex(GameData.weaponShowIndex);
    }

    public WeaponData SelectedWeapon()
    {
        // Reads GameData.weaponShowIndex, which SelectByIndex keeps equal to selectedIndex.
        return weapons[GameData.weaponShowIndex];
    }

    public void SelectByIndex(int index)
    {
        selectedIndex = index;
        for (int i = 0; i < weapons.Length; i++)
        {
            if (i == index)
            {
                weapons[i].isSelected = true;
            }
            else
            {
                weapons[i].isSelected = false;
            }
        }
        GameData.weaponShowIndex = index;
        CommonUtil.SetDataInt("WeaponShowIndex", GameData.weaponShowIndex);
    }

    public void LotteryWeapon()
    {
        lotteryController.ShowDiamond();
    }

    public void BuySelectedWeapon()
    {
        BuyWeapon(buyIndex);
    }

    public void BuyWeapon(int index)
    {
        buyIndex = index;
        GameAnalytics.EventAnaytics("Button_Click_BuyWeapon_" + weapons[buyIndex].type.ToString());
        if (GameData.isShowMenuGuide)
        {
            CostSuccess();
        }
        else
        {
            if (weapons[buyIndex].buyCost.type == CostType.Diamond)
            {
                // Diamond purchases are also queued with DiamondBuyQueue before the cost is
                // charged.
                DiamondBuyQueue.instance.AddBuyCactus(weapons[buyIndex].buyCost.value, this);
            }
            weapons[buyIndex].buyCost.Cost(gameObject);
        }
    }

    public void CostSuccess()
    {
        GameAnalytics.BuyPropAnaytics("Weapon_" + weapons[buyIndex].type.ToString(), weapons[buyIndex].buyCost.type, weapons[buyIndex].buyCost.value);
        // buyIndex is used both as a position in weapons and as the index into
        // GameData.weaponDatas and the save key, so these must line up; AddWeaponUseCount uses
        // weaponIndex instead.
        GameData.weaponDatas[buyIndex].weaponCount = CommonUtil.GetDataInt("Weapon" + buyIndex + "Count", 0);
        GameData.weaponDatas[buyIndex].weaponCount++;
        CommonUtil.SetDataInt("Weapon" + buyIndex + "Count", GameData.weaponDatas[buyIndex].weaponCount);
        SoundManager.instance.PlayBuySuccess();
        SelectByIndex(buyIndex);
    }
}
