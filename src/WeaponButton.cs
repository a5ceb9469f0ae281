/*
 * Shows the small icon of the weapon at GameData.weaponShowIndex and opens the weapon menu when
 * clicked. The icon is rebuilt only when that index changes, and a used-up weapon triggers a new
 * selection through selectController.
 */
using UnityEngine;

public class WeaponButton : MonoBehaviour
{
    public MenuRootController rootController;
    public UISprite iconUI;

    public WeaponSelectController selectController;

    private int weaponIndex = -1;
    // Use this for initialization
    void Start()
    {
        Update();
    }

    void OnEnable()
    {
        Update();
    }
    // Update is called once per frame
    void Update()
    {
        // A weapon is used up when its count is 0 or less and it is not permanent. Running
        // UpdateSelectedWeapon before the comparison below lets any new weaponShowIndex show up in
        // the icon on the same frame.
        if (weaponIndex == GameData.weaponShowIndex && GameData.weaponDatas[GameData.weaponShowIndex].weaponCount <= 0 && !GameData.weaponDatas[GameData.weaponShowIndex].isForever)
        {
            selectController.UpdateSelectedWeapon();
        }
        if (weaponIndex != GameData.weaponShowIndex)
        {
            weaponIndex = GameData.weaponShowIndex;
            // Types other than these four keep the previous sprite.
            switch (selectController.weapons[weaponIndex].type)
            {
                case WeaponType.Boots:
                    iconUI.spriteName = "Icon_Weapon_Boots_Small";
                    break;
                case WeaponType.Bat:
                    iconUI.spriteName = "Icon_Weapon_Bat_Small";
                    break;
                case WeaponType.Chain:
                    iconUI.spriteName = "Icon_Weapon_Chain_Small";
                    break;
                case WeaponType.Cactus:
                    iconUI.spriteName = "Icon_Weapon_Cactus_Small";
                    break;

                default:
                    break;
            }

        }
    }


    public void OnClick()
    {
        rootController.ShowMenu(MenuType.WEAPON);
        // During the menu guide, the current guide step is closed and replaced by
        // START_SELECT_WEAPON.
        if (GameData.isShowMenuGuide)
        {
            GuideExeMessage.instance.CloseGuide();
            GuideExeMessage.instance.ShowGuide(GuideType.START_SELECT_WEAPON);
        }
    }
}
