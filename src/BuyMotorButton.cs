/*
 * Controls the buy button for the motor shown in the garage carousel and starts the unlock
 * animation after a purchase. Update re-reads the shown motor and enables the button and side
 * light only for a locked motor whose unlock cost is not Lottery. It shows either the promo price
 * with its gift tag (isHandsel) or the normal unlock price. BuyMotor charges promoCost or
 * unLockCost, which calls CostSuccess back; that saves the motor as owned, grants any gift and
 * starts the unlock animation. EndAnimation clears the lock and hire flags in memory, restores
 * menu clicks and switches to MOTOR_VIEW.
 */
using UnityEngine;

public class BuyMotorButton : MonoBehaviour {

    public MenuRootController menuController;
    public DialogRootController dialogController;
    public MotorShowController showController;
    public UIButton uiButton;
    public UILabel costLabel;
    public GameObject[] costIcons;
    public GameObject handselTag;
    public UILabel handselLabel;
    public GameObject[] handselIcons;
    public MotorLockTag motorLockTag;
    public GameObject sideLight;


    private MotorData motorData;
    /// <summary>
    /// -1 never matches a valid index, so the first UpdateCurrentMotor call always loads motorData.
    /// The cost and gift caches below let the icons and labels be redrawn only when the shown
    /// values change.
    /// </summary>
    private int showIndex = -1;
    private CostType costType = CostType.None;
    private int costValue = -1;
    private CostType handselType = CostType.None;
    private int handselValue = -1;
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
        UpdateCurrentMotor();
        // A hired motor disables the button and light and returns early, so its price display is
        // not refreshed.
        if (motorData.isHired)
        {
            if (uiButton.isEnabled)
            {
                uiButton.isEnabled = false;
            }
            if (sideLight.activeInHierarchy)
            {
                sideLight.SetActive(false);
            }
            return;
        }

        if (motorData.isLock)
        {
            // Lottery-only motors cannot be bought here, so the button stays disabled;
            // LotteryButton enables itself for this case. Both locked branches fall through to the
            // price refresh.
            if (motorData.unLockCost.type == CostType.Lottery)
            {
                if (uiButton.isEnabled)
                {
                    uiButton.isEnabled = false;
                }
                if (sideLight.activeInHierarchy)
                {
                    sideLight.SetActive(false);
                }
            }
            else
            {
                if (!uiButton.isEnabled)
                {
                    uiButton.isEnabled = true;
                }
                if (!sideLight.activeInHierarchy)
                {
                    sideLight.SetActive(true);
                }
            }
        }
        else {
            if (uiButton.isEnabled)
            {
                uiButton.isEnabled = false;
            }
            if (sideLight.activeInHierarchy)
            {
                sideLight.SetActive(false);
            }
            return;
        }
        

        // isHandsel motors are sold at promoCost and come with a gift drawn from handselCost.
        // Other motors use unLockCost and hide the gift tag.
        if (motorData.isHandsel)
        {
            // The costType and costValue caches are shared by the promo and unlock branches, so
            // the display is redrawn only when the type or value actually differs from what was
            // last drawn.
            if (costType != motorData.promoCost.type)
            {
                costType = motorData.promoCost.type;
                motorData.promoCost.UpdateIcon(costIcons);
            }

            if (costValue != motorData.promoCost.value)
            {
                costValue = motorData.promoCost.value;
                motorData.promoCost.UpdateLabel(costLabel);
            }

            if (!handselTag.activeInHierarchy)
            {
                handselTag.SetActive(true);
            }
            if (handselType != motorData.handselCost.type)
            {
                handselType = motorData.handselCost.type;
                motorData.handselCost.UpdateIcon(handselIcons);
            }

            if (handselValue != motorData.handselCost.value)
            {
                handselValue = motorData.handselCost.value;
                motorData.handselCost.UpdateLabel(handselLabel);
            }
        }
        else
        {
            if (costType != motorData.unLockCost.type)
            {
                costType = motorData.unLockCost.type;
                motorData.unLockCost.UpdateIcon(costIcons);
            }

            if (costValue != motorData.unLockCost.value)
            {
                costValue = motorData.unLockCost.value;
                motorData.unLockCost.UpdateLabel(costLabel);
            }

            if (handselTag.activeInHierarchy)
            {
                handselTag.SetActive(false);
            }            
        }
    }

    private void UpdateCurrentMotor()
    {
        if (showIndex != showController.showIndex)
        {
            showIndex = showController.showIndex;
            motorData = showController.Motors[showIndex].GetComponent<MotorData>();
        }
    }

    public void BuyMotor()
    {
        // Refreshes first so the click acts on the motor shown now, even if Update has not run
        // since the carousel moved.
        UpdateCurrentMotor();
        GameAnalytics.EventAnaytics("Button_Click_BuyMotor_" + motorData.motorType.ToString());
        if (motorData.isHandsel)
        {
            motorData.promoCost.Cost(this.gameObject);
        }
        else
        {
            // Diamond unlocks are registered with DiamondBuyQueue together with this button before
            // the charge, as gold packs are.
            if (motorData.unLockCost.type == CostType.Diamond)
            {
                DiamondBuyQueue.instance.AddBuyMotor(motorData.unLockCost.value, this);
            }
            motorData.unLockCost.Cost(this.gameObject);
        }
        
    }

    public void CostSuccess()
    {
        DialogRootController.instance.CloseDialog();
        GameAnalytics.BuyPropAnaytics("Motor_"+motorData.motorType.ToString(),motorData.unLockCost.type, motorData.unLockCost.value);
        // Persists ownership: unlocked, not hired, and the hire count reset. Keys are built as
        // "Motor" + index + suffix, for example Motor3Lock.
        CommonUtil.SetDataBool("Motor" + motorData.motorIndex + "Lock", false);
        CommonUtil.SetDataBool("Motor" + motorData.motorIndex + "Hired", false);
        CommonUtil.SetDataInt("Motor" + motorData.motorIndex + "HiredTimes", 0);
        if (motorData.isHandsel)
        {
            // The gift is granted only with the promo purchase.
            motorData.handselCost.GetHandsel();
            motorData.promoCost.ShowSuccess();
        }
        else
        {
            motorData.unLockCost.ShowSuccess();
        }

        SoundManager.instance.PlayBuySuccess();

        StartAnimation();
    }

    public void StartAnimation()
    {
        // isPlayAnimation and SetUnClickLayer block menu input until EndAnimation restores it.
        GameData.isPlayAnimation = true;
        menuController.SetUnClickLayer();
        motorLockTag.ShowUnLockAnimation();
    }

    public void EndAnimation()
    {
        // Updates both the GameData entry and the component's own copy so they agree. The same
        // values were already saved to storage in CostSuccess.
        GameData.motorDatas[motorData.motorIndex].isLock = motorData.isLock = false;
        GameData.motorDatas[motorData.motorIndex].isHired = motorData.isHired = false;
        GameData.motorDatas[motorData.motorIndex].hiredTimes = motorData.hiredTimes = 0;
        GameData.isPlayAnimation = false;
        menuController.SetClickLayer();
        menuController.ShowMenu(MenuType.MOTOR_VIEW);
        showController.ShowMotorFront();
    }
}
