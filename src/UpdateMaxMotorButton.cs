/*
 * Enables a shortcut to the motor upgrade menu once the shown motor is fully upgraded, except for
 * lottery motors that are already hired. A click opens that menu unless it is already current.
 */
using UnityEngine;

public class UpdateMaxMotorButton : MonoBehaviour 
{
	public MenuRootController rootController;
	public MotorShowController showController;
	public UIButton uiButton;
	
	private MotorData motorData;
	
	/// <summary>
	/// -1 makes the first Update read the motor from the show controller's Motors list.
	/// </summary>
	private int showIndex = -1;
	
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

        if(motorData.isAllUpdate())
        {
            // A fully upgraded lottery motor enables the button only while it is not hired; any
            // other cost type enables it outright.
            if(motorData.unLockCost.type == CostType.Lottery)
            {
                if(motorData.isHired)
                {
                    if(uiButton.isEnabled == true)
                    {
                        uiButton.isEnabled = false;
                    }
                }
                else{
                    if(uiButton.isEnabled == false)
                    {
                        uiButton.isEnabled = true;
                    }
                }
            }
            else{
                if(uiButton.isEnabled == false)
                {
                    uiButton.isEnabled = true;
                }
            }
        }
        else
        {
			if(uiButton.isEnabled == true)
			{
				uiButton.isEnabled = false;
			}
        }
    }
	
	private void UpdateCurrentMotor()
	{
		if(showIndex != showController.showIndex)
		{
			showIndex = showController.showIndex;
			
			motorData = showController.Motors[showIndex].GetComponent<MotorData>();
		}
	}
	
	void OnClick ()
	{
        if(rootController.currentType() == MenuType.MOTOR_UPDATE)
        {
            return;
        }
        else
        {
			rootController.ShowMenu(MenuType.MOTOR_UPDATE);
		}
	}
}
