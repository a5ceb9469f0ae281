/*
 * Enables the lottery shortcut only when the shown motor is hired and its unlock cost is a
 * lottery; a click opens the lottery menu.
 */
using UnityEngine;

public class OtherLotteryButton : MonoBehaviour 
{
	public MenuRootController rootController;
	public MotorShowController motorController;
	public UIButton uiButton;
	
	private MotorData motorData;
	
	/// <summary>
	/// -1 forces the first Update to fetch data from the motor controller.
	/// </summary>
	private int motorIndex = -1;
	
	void Start () 
	{
		Update();
	}
	
	void OnEnable()
	{
		Update();
	}
	
	void Update () 
	{
		UpdateCurrentMotor();

		// Any other combination, such as a hired motor with a non-lottery cost, disables the
		// button.
		if(motorData.isHired && motorData.unLockCost.type == CostType.Lottery)
        {
            if (!uiButton.isEnabled)
            {
                uiButton.isEnabled = true;
            }
		}
        else
        {
			if(uiButton.isEnabled)
			{
				uiButton.isEnabled = false;
			}
		}
	}
	
	private void UpdateCurrentMotor()
	{
		if(motorIndex != motorController.showIndex)
		{
			motorIndex = motorController.showIndex;
			
			motorData = motorController.GetMotorData(motorIndex);
		}
	}
	
	void OnClick ()
	{
		rootController.ShowMenu(MenuType.LOTTERY);
	}
}
