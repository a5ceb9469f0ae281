/*
 * Displays one weapon card: name, attribute text, damage, count, purchase controls and selection
 * highlight. Name, attribute, damage and buttons are set once in Start. Count and selection are
 * checked every frame and on enable against cached state. SelectWeapon decides what a click does:
 * it selects an owned or free weapon, opens the lottery for an unowned lottery weapon, or buys the
 * weapon through WeaponSelectController.
 */
using UnityEngine;

public class WeaponShowController : MonoBehaviour {

    public WeaponData weaponData;
    public WeaponSelectController selectController;

    public UILabel nameLabel;
    public UILabel countLabel;
    public UILabel damageLabel;
    public UILabel attributeLabel;

    public GameObject buyButton;
    public GameObject lotteryButton;

    public GameObject[] costIcons;
    public UILabel costLabel;

    public GameObject foreverTag;

    public GameObject selectedTag;
    public GameObject selectedLight;
    public GameObject normalLight;

    /// <summary>
    /// -1 makes the first UpdateCount always write the label.
    /// </summary>
    private int weaponCount = -1;

    // Use this for initialization
    void Start()
    {
        ShowInfo();
        ShowButton();
        Update();
    }

    void OnEnable()
    {
        Update();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateCount();
        UpdateSelected();
    }

    //刷新静态显示值
    private void ShowInfo()
    {
        nameLabel.text = weaponData.weaponName;

        // Fixed attribute text by type: none for Boots, 30% more starting nitro for Bat, 20% gold
        // bonus for Chain, automatic nitro recovery for Cactus, and Error for any other type.
        switch (weaponData.type)
        {
            case WeaponType.Boots:
                attributeLabel.text = "无";
                break;
            case WeaponType.Bat:
                attributeLabel.text = "氮气初始量增加30%";
                break;
            case WeaponType.Chain:
                attributeLabel.text = "金币加成20%";
                break;
            case WeaponType.Cactus:
                attributeLabel.text = "自动恢复氮气";
                break;
            default:
                attributeLabel.text = "Error";
                break;
        }

        damageLabel.text = weaponData.damageValue + string.Empty;
    }

    //刷新购买逻辑显示
    private void ShowButton()
    {
        // Gold and Diamond weapons show the buy button with their price. Lottery weapons show the
        // forever tag once owned permanently, and the lottery button otherwise. CostType.None
        // shows the forever tag. This runs only from Start, so a later change to isForever does
        // not change these buttons.
        switch (weaponData.buyCost.type)
        {
            case CostType.Gold:
                buyButton.SetActive(true);
                foreverTag.SetActive(false);
                lotteryButton.SetActive(false);
                weaponData.buyCost.UpdateIcon(costIcons);
                weaponData.buyCost.UpdateLabel(costLabel);
                break;
            case CostType.Diamond:
                buyButton.SetActive(true);
                foreverTag.SetActive(false);
                lotteryButton.SetActive(false);
                weaponData.buyCost.UpdateIcon(costIcons);
                weaponData.buyCost.UpdateLabel(costLabel);
                break;
            case CostType.Lottery:
                if (weaponData.isForever)
                {
                    buyButton.SetActive(false);
                    foreverTag.SetActive(true);
                    lotteryButton.SetActive(false);
                }
                else
                {
                    buyButton.SetActive(false);
                    foreverTag.SetActive(false);
                    lotteryButton.SetActive(true);
                }
                break;
            case CostType.None:
                buyButton.SetActive(false);
                foreverTag.SetActive(true);
                lotteryButton.SetActive(false);
                break;
            default:
                break;
        }
    }

    //刷新武器个数的显示
    private void UpdateCount()
    {
        if (weaponCount != weaponData.weaponCount)
        {
            weaponCount = weaponData.weaponCount;
            // Boots always shows the text for unlimited, whatever count is stored.
            if (weaponData.type == WeaponType.Boots)
            {
                countLabel.text = "无限";
            }
            else
            {
                countLabel.text = weaponCount + string.Empty;
            }
        }
    }

    //刷新选择状态的显示
    private void UpdateSelected()
    {
        // Each object is toggled only when its state differs from the wanted one, so SetActive is
        // not called every frame.
        if (weaponData.isSelected)
        {
            if (!selectedTag.activeInHierarchy)
            {
                selectedTag.SetActive(true);
            }
            if (!selectedLight.activeInHierarchy)
            {
                selectedLight.SetActive(true);
            }
            if (normalLight.activeInHierarchy)
            {
                normalLight.SetActive(false);
            }
        }
        else
        {
            if (selectedTag.activeInHierarchy)
            {
                selectedTag.SetActive(false);
            }
            if (selectedLight.activeInHierarchy)
            {
                selectedLight.SetActive(false);
            }
            if (!normalLight.activeInHierarchy)
            {
                normalLight.SetActive(true);
            }
        }
    }

    //选择本武器至GameData
    public void SelectWeapon()
    {
        // Order matters. Owned uses, a free weapon or permanent ownership select the weapon first.
        // Only after that does an unowned lottery weapon open the lottery, and everything else is
        // bought. The !isForever test below always holds, because the first branch already took
        // permanently owned weapons.
        if (weaponData.weaponCount > 0 || weaponData.buyCost.type == CostType.None || weaponData.isForever)
        {
            selectController.SelectByIndex(weaponData.weaponIndex);
        }
        else if (weaponData.buyCost.type == CostType.Lottery && !weaponData.isForever)
        {
            LotteryWeapon();
        }
        else
        {
            BuyWeapon();
        }
    }

    //购买本武器
    public void BuyWeapon()
    {
        selectController.BuyWeapon(weaponData.weaponIndex);
        // During the guide, BuyWeapon has already granted the weapon through CostSuccess, and the
        // guide moves on to its end-of-weapon step.
        if (GameData.isShowMenuGuide)
        {
            GuideExeMessage.instance.CloseGuide();
            GuideExeMessage.instance.ShowGuide(GuideType.END_SELECT_WEAPON);
        }
    }

    //抽奖购买本武器
    public void LotteryWeapon()
    {
        selectController.LotteryWeapon();
    }
}
