/*
 * Drives the upgrade button for one unit type of the motor being shown. Each frame it finds the
 * matching MotorUnit again if the shown motor changed. It then either shows the next grade's price
 * and icons or, at the top grade, hides the button and shows maxTag. UpdateUnit spends the next
 * grade's cost; during the menu guide it calls CostSuccess directly instead. CostSuccess loads the
 * saved grade, adds one, saves it, and triggers analytics, sound and the upgrade glow.
 */
using UnityEngine;

public class UpdateUnitButton : MonoBehaviour {

    public MotorUnitType type;

    public UILabel costLabel;
    public GameObject[] costIcons;
    public UIButton updateButton;
    public GameObject maxTag; 

    public MotorShowController showController;
    public DialogRootController rootController;

    private int showIndex = -1;

    private MotorData motorData;
    private MotorUnit motorUnit;

    /// <summary>
    /// Caches what was last drawn, so the label and icons are redrawn only when the next grade's
    /// price or currency changes.
    /// </summary>
    private int costValue;
    private CostType costType = CostType.None;

    private int unitIndex = -1;

    void Start()
    {
        Update();
    }
	
    void Update()
    {
        UpdateCurrentMotor();
        // The button shows while a higher grade exists. With 5 grade entries, grades 0 to 3 show
        // the price of grade+1 and grade 4 shows maxTag. The else-if below is the exact opposite
        // of this test.
        if (motorUnit.unitGrade < motorUnit.unitGradeInfos.Length - 1)
        {
            if (!updateButton.gameObject.activeInHierarchy)
            {
                updateButton.gameObject.SetActive(true);
            }
            if (costValue != motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.value)
            {
                costValue = motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.value;
                motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.UpdateLabel(costLabel);
            }
            if (costType != motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.type)
            {
                costType = motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.type;
                motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.UpdateIcon(costIcons);
            }
            if (maxTag.activeInHierarchy)
            {
                maxTag.SetActive(false);
            }
        }
        else if (motorUnit.unitGrade >= motorUnit.unitGradeInfos.Length - 1)
        {
            if (updateButton.gameObject.activeInHierarchy)
            {
                updateButton.gameObject.SetActive(false);
            }
            if (!maxTag.activeInHierarchy)
            {
                maxTag.SetActive(true);
            }
        }
    }

    private void UpdateCurrentMotor()
    {
        if (showIndex != showController.showIndex)
        {
            showIndex = showController.showIndex;
            motorData = showController.GetMotorData(showIndex);
            // If several units share the type, the last match wins; if none matches, motorUnit and
            // unitIndex keep their previous values.
            for (int i = 0; i < motorData.motorUnits.Length; i++)
            {
                if (motorData.motorUnits[i].type == type)
                {
                    motorUnit = motorData.motorUnits[i];
                    unitIndex = i;
                }
            }
        }
    }

    public void UpdateUnit()
    {
        GameAnalytics.EventAnaytics("Button_Click_Update_Motor_" + motorUnit.type.ToString());
        if (GameData.isShowMenuGuide)
        {
            CostSuccess();
            GuideExeMessage.instance.CloseGuide();
            GuideExeMessage.instance.ShowGuide(GuideType.END_UPDATE_MOTOR);
        }
        else
        {
            motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.Cost(gameObject);
        }
    }

    public void CostSuccess()
    {
        // Analytics records the price of the grade being bought, read before the grade goes up.
        GameAnalytics.BuyPropAnaytics(motorData.motorType.ToString() + "_" + motorUnit.type.ToString(),
            motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.type,
            motorUnit.unitGradeInfos[motorUnit.unitGrade + 1].buyCost.value);
        // The grade is reloaded from the saved key and then incremented, so the saved value is the
        // base; a saved 2 becomes 3 and is written back, and an unsaved key counts as 0.
        GameData.motorDatas[motorData.motorIndex].motorUnits[unitIndex].unitGrade = CommonUtil.GetDataInt("Motor" + motorData.motorIndex + "Unit" + unitIndex, 0);
        GameData.motorDatas[motorData.motorIndex].motorUnits[unitIndex].unitGrade++;
        CommonUtil.SetDataInt("Motor" + motorData.motorIndex + "Unit" + unitIndex, GameData.motorDatas[motorData.motorIndex].motorUnits[unitIndex].unitGrade);
        MissionDataCollector.CollectUpdateMotor(1);
        SoundManager.instance.PlayUpGrade();
        showController.ShowUpdateGlow();

        //出引导时使用的逻辑
        if (GameData.isNeedUpdateGuide
            && motorData.motorIndex == 0
            && motorData.motorUnits[0].unitGrade >= 1)
        {
            // Once the first motor's first unit reaches grade 1, the upgrade guide flag is cleared
            // both in memory and in saved data.
            GameData.isNeedUpdateGuide = false;
            CommonUtil.SetDataBool("isNeedUpdateGuide", false);
        }
    }
}
