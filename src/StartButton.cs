/*
 * Acts as the forward button through the pre-race menus. Update sets its enabled state and side
 * light from the current menu. The button is on in the main menu, follows the selected level's
 * lock on level info, is off while loading, and follows the shown motor's lock elsewhere. A click
 * moves on to the garage, level or prop screen depending on what is already open. From the prop
 * menu it copies the chosen motor, level and weapon into GameData before loading.
 */
using UnityEngine;

public class StartButton : MonoBehaviour 
{
	public MenuRootController rootController;	
	public MotorShowController motorController;
	public SeasonShowController seasonController;
	public WeaponSelectController weaponController;
	public UIButton uiButton;	
	public GameObject sideLight;
	
	private MotorData motorData;
	private LevelData levelData;
		
	/// <summary>
	/// The cache keys start at -1 so the first lookup always fetches data.
	/// </summary>
	private int showIndex = -1;
	private int seasionIndex = -1;
	private int levelIndex = -1;
	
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
		if(rootController.currentType() == MenuType.MAIN)
		{
			if(!uiButton.isEnabled)
			{
				uiButton.isEnabled = true;
			}
			
			// The side light stays off while the menu guide is showing.
			if(!GameData.isShowMenuGuide)
			{
				if(!sideLight.activeInHierarchy)
				{
					sideLight.SetActive(true);
				}
			}
            else
            {
				if(sideLight.activeInHierarchy)
				{
					sideLight.SetActive(false);
				}
			}
		}
		else if(rootController.currentType() == MenuType.LEVEL_INFO)
		{
			UpdateLevelData();
			
			if(levelData.isLock)
			{
				if(uiButton.isEnabled)
				{
					uiButton.isEnabled = false;
				}
				
				if(sideLight.activeInHierarchy)
				{
					sideLight.SetActive(false);
				}
			}
            else
            {
				if(!uiButton.isEnabled)
				{
					uiButton.isEnabled = true;
				}
				
				if(!sideLight.activeInHierarchy)
				{
					sideLight.SetActive(true);
				}
			}
		}
		else if(rootController.currentType() == MenuType.START_LOAD)
		{
			if(uiButton.isEnabled)
			{
				uiButton.isEnabled = false;
			}
			
			if(sideLight.activeInHierarchy)
			{
				sideLight.SetActive(false);
			}
		}
        else
        {
			// Every menu other than the three above, such as the garage, follows the shown motor's
			// lock.
			UpdateCurrentMotor();
			
			if(motorData.isLock)
			{
				if(uiButton.isEnabled)
				{
					uiButton.isEnabled = false;
				}
				
				if(sideLight.activeInHierarchy)
				{
					sideLight.SetActive(false);
				}
			}
            else
            {
				if(!uiButton.isEnabled)
				{
					uiButton.isEnabled = true;
				}
				
				if(!GameData.isShowMenuGuide)
				{
					if(!sideLight.activeInHierarchy)
					{
						sideLight.SetActive(true);
					}
				}
                else
                {
					if(sideLight.activeInHierarchy)
					{
						sideLight.SetActive(false);
					}
				}
			}
		}
	}
	
	private void UpdateCurrentMotor()
	{
		if(showIndex != motorController.showIndex)
		{
			showIndex = motorController.showIndex;
			
			motorData = motorController.GetMotorData(showIndex);
		}
	}

    private void UpdateLevelData()
	{
		// Either index changing triggers a reload, because the level index alone does not identify
		// a level across seasons.
		if(levelIndex != seasonController.levelIndex 
        || seasionIndex != seasonController.seasonIndex)
		{
			levelIndex = seasonController.levelIndex;
			seasionIndex = seasonController.seasonIndex;
			
			levelData = seasonController.SelectedLevel();
		}
	}
	
	void OnClick()
	{
		switch (rootController.currentType ()) 
		{
		case MenuType.MAIN:
			rootController.ShowMenu (MenuType.LEVEL);
			break;
		case MenuType.GARAGE:
		case MenuType.MOTOR_UPDATE:
			// From the garage, go to props if level info is already open, otherwise pick a level
			// first.
			if(rootController.ContainMenuType(MenuType.LEVEL_INFO))
			{
				rootController.ShowMenu (MenuType.PROP);
			}
            else
            {
				rootController.ShowMenu (MenuType.LEVEL);
			}
			break;
		case MenuType.LEVEL_INFO:
            // From level info, skip to props only if the garage is already open, otherwise go to
            // the garage.
            if (rootController.ContainMenuType(MenuType.GARAGE))
            {
				rootController.ShowMenu (MenuType.PROP);
			}
            else
            {
				rootController.ShowMenu (MenuType.GARAGE);
            }
			break;
        case MenuType.PROP:
            // The guide-scene flag is cleared and the three selections are stored in GameData
            // before START_LOAD is shown.
            GameData.isInGuideScene = false;
            GameData.selectedMotor = motorController.SelectedMotor();
			GameData.selectedLevel = seasonController.SelectedLevel();
			GameData.selectedWeapon = weaponController.SelectedWeapon();
			rootController.ShowMenu(MenuType.START_LOAD);
			break;
		default:
			break;
		}
	}
}
