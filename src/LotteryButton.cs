/*
 * Opens the LOTTERY menu and decides each frame whether the button is usable. On MAIN the button
 * is enabled. In GARAGE it is enabled only when the shown motor is locked and can be unlocked only
 * by lottery, which is the opposite of the buy and hire buttons. On any other menu the enabled
 * state is left as it was.
 */
using UnityEngine;

public class LotteryButton : MonoBehaviour {

    public MenuRootController rootController;
    public MotorShowController motorController;
    public UIButton uiButton;

    private MotorData motorData;
    private int motorIndex=-1;

    void Start()
    {
        Update();
    }

    void OnEnable()
    {
        Update();
    }

    private void Update()
    {
        if (rootController.currentType() == MenuType.MAIN)
        {
            if (!uiButton.isEnabled)
            {
                uiButton.isEnabled = true;
            }
        }
        else if (rootController.currentType() == MenuType.GARAGE)
        {
            UpdateCurrentMotor();
            if (motorData.isLock && motorData.unLockCost.type == CostType.Lottery)
            {
                if (!uiButton.isEnabled)
                {
                    uiButton.isEnabled = true;
                }
            }
            else if (uiButton.isEnabled)
            {
                uiButton.isEnabled = false;
            }
            
        }
    }

    private void UpdateCurrentMotor()
    {
        if (motorIndex != motorController.showIndex)
        {
            motorIndex = motorController.showIndex;
            // Fetched through GetMotorData only when the index changes. The initial -1 makes the
            // first call load it.
            motorData = motorController.GetMotorData(motorIndex);
        }
    }

    private void OnClick()
    {
        rootController.ShowMenu(MenuType.LOTTERY);
    }
}
