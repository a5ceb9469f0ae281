/*
 * Handles hiring the motor shown in the carousel. Update re-reads the shown motor and enables the
 * button only for a locked, not yet hired motor whose unlock cost is not Lottery. It redraws the
 * hire price only when the type or value changes. HireMotor charges hiredCost, which calls
 * CostSuccess once paid. CostSuccess marks the motor unlocked and hired in GameData, adds one to
 * its hire count and saves all three values.
 */
using UnityEngine;

public class HireMotorButton : MonoBehaviour {

    public DialogRootController rootController;
    public MotorShowController showController;
    public UIButton uiButton;
    public GameObject[] costIcons;
    public UILabel costLabel;
    
    private MotorData motorData;
    private int costValue = 0;
    /// <summary>
    /// -1 forces the first UpdateCurrentMotor call to load motorData.
    /// </summary>
    private int showIndex = -1;
    private CostType costType = CostType.None;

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
        if (motorData.isHired)
        {
            if (uiButton.isEnabled)
            {
                uiButton.isEnabled = false;
            }
            return;
        }

        // Lottery motors keep the button disabled, and any other locked motor enables it. In both
        // cases the hire price below is still refreshed.
        if (motorData.isLock)
        {
            if (motorData.unLockCost.type == CostType.Lottery)
            {
                if (uiButton.isEnabled)
                {
                    uiButton.isEnabled = false;
                }
            }
            else if (!uiButton.isEnabled)
            {
                uiButton.isEnabled = true;
            }
        }
        else {
            if (uiButton.isEnabled)
            {
                uiButton.isEnabled = false;
            }
            return;
        }

        if (costType != motorData.hiredCost.type)
        {
            costType = motorData.hiredCost.type;
            motorData.hiredCost.UpdateIcon(costIcons);
        }

        if (costValue != motorData.hiredCost.value)
        {
            costValue = motorData.hiredCost.value;
            motorData.hiredCost.UpdateLabel(costLabel);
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

    public void HireMotor()
    {
        GameAnalytics.EventAnaytics("Button_Click_HireMotor_" + motorData.motorType.ToString());
        motorData.hiredCost.Cost(this.gameObject);

    }

    public void CostSuccess()
    {
        GameAnalytics.BuyPropAnaytics("Hire_"+motorData.motorType.ToString(),motorData.hiredCost.type,motorData.hiredCost.value);
        GameData.motorDatas[motorData.motorIndex].isLock = false;
        CommonUtil.SetDataBool("Motor" + motorData.motorIndex + "Lock", GameData.motorDatas[motorData.motorIndex].isLock);
        GameData.motorDatas[motorData.motorIndex].isHired = true;
        CommonUtil.SetDataBool("Motor" + motorData.motorIndex + "Hired", GameData.motorDatas[motorData.motorIndex].isHired);
        // hiredTimes accumulates over hires under the key "Motor" + index + "HiredTimes".
        // BuyMotorButton resets it to 0 when the motor is bought.
        GameData.motorDatas[motorData.motorIndex].hiredTimes = GameData.motorDatas[motorData.motorIndex].hiredTimes + 1;
        CommonUtil.SetDataInt("Motor" + motorData.motorIndex + "HiredTimes", GameData.motorDatas[motorData.motorIndex].hiredTimes);
        SoundManager.instance.PlayBuySuccess();
    }
}
