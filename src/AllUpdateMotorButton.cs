/*
 * Drives the button that upgrades every unit of the motor shown in the motor carousel. Each frame
 * it re-reads the shown motor from the show controller. It enables the button only on the
 * MOTOR_UPDATE menu while the motor still has units to upgrade, and redraws the cost icon and
 * label only when the cost type or amount changes. A click hands payment to the motor's
 * allUpdateCost, which calls CostSuccess back on this game object once paid; CostSuccess then
 * applies the upgrade, shows the glow and plays the sound.
 */
using UnityEngine;

public class AllUpdateMotorButton : MonoBehaviour {

    public MenuRootController rootController;
    public DialogRootController dialogController;
    public MotorShowController showController;
    public UIButton uiButton;
    public UILabel costLabel;
    public GameObject[] costIcons;


    

    private MotorData motorData;
    /// <summary>
    /// -1 never matches a valid carousel index, so the first UpdateCurrentMotor call always loads
    /// motorData.
    /// </summary>
    private int showIndex = -1;
    private CostType costType = CostType.None;
    private int costValue = -1;

    void Start()
    {
        // Start and OnEnable both run Update at once, so the button state and labels match the
        // shown motor when it appears rather than a frame later.
        Update();
    }

    void OnEnable()
    {
        Update();
    }

    void Update()
    {
        UpdateCurrentMotor();
        // A fully upgraded motor only disables the button and skips the cost refresh, so the icon
        // and label keep their last values.
        if (motorData.isAllUpdate())
        {
            if (uiButton.isEnabled)
            {
                uiButton.isEnabled = false;
            }
        }
        else
        {
            if (rootController.currentType() == MenuType.MOTOR_UPDATE && !uiButton.isEnabled)
            {
                uiButton.isEnabled = true;
            }

            if (rootController.currentType() != MenuType.MOTOR_UPDATE && uiButton.isEnabled)
            {
                uiButton.isEnabled = false;
            }

            if (costType != motorData.allUpdateCost.type)
            {
                costType = motorData.allUpdateCost.type;
                motorData.allUpdateCost.UpdateIcon(costIcons);
            }

            if (costValue != motorData.allUpdateCost.value)
            {
                costValue = motorData.allUpdateCost.value;
                motorData.allUpdateCost.UpdateLabel(costLabel);
            }
        }
    }

    private void UpdateCurrentMotor()
    {
        if (showIndex != showController.showIndex)
        {
            showIndex = showController.showIndex;
            // MotorData is fetched only when the carousel index changes, which avoids a
            // GetComponent call every frame.
            motorData = showController.Motors[showIndex].GetComponent<MotorData>();
        }
    }

    private void OnClick()
    {
        GameAnalytics.EventAnaytics("Button_Click_AllUpdateMotor");
        motorData.allUpdateCost.Cost(this.gameObject);
    }

    public void CostSuccess()
    {
        GameAnalytics.BuyPropAnaytics(motorData.motorType.ToString() + "_AllUpdate", motorData.allUpdateCost.type, motorData.allUpdateCost.value);
        // The upgrade is applied only after payment succeeds, and the analytics event is sent
        // first with the cost that was charged.
        motorData.updateAllUnits();
        showController.ShowUpdateGlow();
        SoundManager.instance.PlayUpGrade();

        motorData.allUpdateCost.ShowSuccess();
    }
}
