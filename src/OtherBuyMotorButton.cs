/*
 * Drives a buy button for the motor that the show controller is currently showing. Each Update
 * reloads that motor's data when the shown index changes. The button and side light are enabled
 * only for hired motors whose unlock cost is not a lottery. The cost icons and label are then
 * refreshed from either the promo cost or the unlock cost, and the cached type and value fields
 * limit each redraw to an actual change.
 */
using UnityEngine;

public class OtherBuyMotorButton : MonoBehaviour 
{
	public DialogRootController rootController;
	public MotorShowController showController;
	public UIButton uiButton;
	public UILabel costLabel;
	public GameObject[] costIcons;
	public GameObject handselTag;
	public UILabel handselLabel;
	public GameObject[] handselIcons;
	public GameObject sideLight;
	
	private MotorData motorData;
	
	/// <summary>
	/// Starts at -1 so the first Update always loads motor data.
	/// </summary>
	private int showIndex = -1;
	private CostType costType = CostType.None;
	private int costValue = -1;
	private CostType handselType = CostType.None;
	private int handselValue = -1;
	
	void Start () 
	{
		// Start and OnEnable both run Update so the button state is right before the first frame
		// and after the object is reactivated.
		Update();
	}
	
	void OnEnable()
	{
		Update();
	}
	
	void Update () 
	{
		UpdateCurrentMotor();
		
		if(motorData.isHired)
		{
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
		else
		{
			if(uiButton.isEnabled)
			{
				uiButton.isEnabled = false;
			}
			
			if(sideLight.activeInHierarchy)
			{
				sideLight.SetActive(false);
			}
			
			// Unhired motors return here, so their cost display is left as it was.
			return;
		}
		
		// The promo and unlock costs share costType and costValue, so switching between them with
		// an equal type or value skips that redraw.
		if(motorData.isHandsel)
		{
			if(costType != motorData.promoCost.type)
			{
				costType = motorData.promoCost.type;
				motorData.promoCost.UpdateIcon(costIcons);
			}
			
			if(costValue != motorData.promoCost.value)
			{
				costValue = motorData.promoCost.value;
				motorData.promoCost.UpdateLabel(costLabel);
			}		
			
			if(!handselTag.activeInHierarchy)
			{
				handselTag.SetActive(true);
			}
			
			if(handselType != motorData.handselCost.type)
			{
				handselType = motorData.handselCost.type;
				motorData.handselCost.UpdateIcon(handselIcons);
			}
			
			if(handselValue != motorData.handselCost.value)
			{
				handselValue = motorData.handselCost.value;
				motorData.handselCost.UpdateLabel(handselLabel);
			}		
		}
		else
		{
			if(costType != motorData.unLockCost.type)
			{
				costType = motorData.unLockCost.type;
				motorData.unLockCost.UpdateIcon(costIcons);
			}
			
			if(costValue != motorData.unLockCost.value)
			{
				costValue = motorData.unLockCost.value;
				motorData.unLockCost.UpdateLabel(costLabel);
			}
			
			if(handselTag.activeInHierarchy)
			{
				handselTag.SetActive(false);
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
}
