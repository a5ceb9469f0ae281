/*
 * Enables the upgrade button only in the garage, and only for a shown motor that is unlocked, not
 * hired and not fully upgraded. A click opens the upgrade menu.
 */
using UnityEngine;

public class UpdateMotorButton : MonoBehaviour 
{
	public MenuRootController rootController;
	public MotorShowController showController;
	public UIButton uiButton;
	
	private MotorData motorData;
	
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
        if(motorData.isLock 
        || motorData.isHired 
        || motorData.isAllUpdate())
        {
			if(uiButton.isEnabled == true)
			{
				uiButton.isEnabled = false;
			}
            // Returning here keeps the garage check below from re-enabling the button.
            return;
        }
		
        
		if(rootController.currentType() == MenuType.GARAGE)
		{
			if(uiButton.isEnabled == false)
			{
				uiButton.isEnabled = true;
			}
		}
		else if(uiButton.isEnabled == true)
		{
			uiButton.isEnabled = false;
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
		rootController.ShowMenu(MenuType.MOTOR_UPDATE);
		
		// During the menu guide, the current step is closed and the upgrade step is shown.
		if(GameData.isShowMenuGuide)
		{
			GuideExeMessage.instance.CloseGuide();
			GuideExeMessage.instance.ShowGuide(GuideType.UPDATE_MOTOR);
		}
	}
}
