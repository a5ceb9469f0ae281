/*
 * Offers payment to unlock the level selected in the season view. Update reloads that level's data
 * when the season or level index changes. The button is enabled only while the level is locked and
 * the menu is not loading, and the star count and cost are redrawn only on change. A click charges
 * the unlock cost. CostSuccess saves the unlocked and new flags, then StartAnimation blocks clicks
 * until EndAnimation applies the same flags in memory.
 */
using UnityEngine;

public class UnLockLevelButton : MonoBehaviour {
	
	public SeasonShowController showController;
	public MenuRootController menuController;
	public UILabel countLabel;
	public UIButton uiButton;
	public LevelInfo levelInfo;
	
	public GameObject[] costIcons;
	public UILabel costLabel;
	
	private LevelData levelData;
	
	/// <summary>
	/// Both indices start at -1 so the first Update always loads a level.
	/// </summary>
	private int seasionIndex = -1;
	private int levelIndex = -1;
	private int needStarNum = -1;
	
	private CostType costType = CostType.None;
	private int costValue = -1;
	
	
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
        UpdateLevelData();
		
        if(levelData.isLock)
		{
            if(uiButton.isEnabled == false)
			{
				uiButton.isEnabled = true;
			}
		}
        else
        {
			if(uiButton.isEnabled == true)
			{
				uiButton.isEnabled = false;
			}
		}
		
		if(needStarNum != levelData.lockNeedStarNum)
		{
			needStarNum = levelData.lockNeedStarNum;
			// Shows the stars still missing, so 30 needed and 22 owned gives 8; it is recomputed
			// only when the needed count changes.
			countLabel.text = string.Concat(needStarNum - GameData.allStarCount);
		}
		
		// The loading menu overrides the lock check and keeps the button disabled.
		if(menuController.currentType() == MenuType.START_LOAD)
		{
			if(uiButton.isEnabled == true)
			{
				uiButton.isEnabled = false;
			}
		}
		
		if(costType != levelData.unLockCost.type)
		{
			costType = levelData.unLockCost.type;
			levelData.unLockCost.UpdateIcon(costIcons);
		}
		
		if(costValue != levelData.unLockCost.value)
		{
			costValue = levelData.unLockCost.value;
			levelData.unLockCost.UpdateLabel(costLabel);
		}
	}
	
	private void UpdateLevelData()
	{
        if(levelIndex != showController.levelIndex 
        || seasionIndex != showController.seasonIndex)
		{
            levelIndex = showController.levelIndex;
			seasionIndex = showController.seasonIndex;
			
			levelData = showController.SelectedLevel();
		}
	}		
	
	public void OnClick()
	{
		GameAnalytics.EventAnaytics("Button_Click_UnLock_Level");
		
		levelData.unLockCost.Cost(gameObject);
	}
	
	public void CostSuccess()
	{
		GameAnalytics.BuyPropAnaytics(
            "UnLock_Level_" + levelData.seasonIndex + "_" + levelData.levelIndex, 
            levelData.unLockCost.type, levelData.unLockCost.value);
		// The keys combine season and level, so season 1 level 3 writes Season1Level3Lock and
		// Season1Level3New.
		CommonUtil.SetDataBool("Season" + levelData.seasonIndex + "Level" + 
                                levelData.levelIndex + "Lock", false);
		CommonUtil.SetDataBool("Season" + levelData.seasonIndex + "Level" + 
                                levelData.levelIndex + "New", true);
		SoundManager.instance.PlayBuySuccess();
		levelData.unLockCost.ShowSuccess();
		StartAnimation();
	}
	
	public void StartAnimation()
	{
		GameData.isPlayAnimation = true;
		MenuRootController.instance.SetUnClickLayer();
		levelInfo.ShowUnLockAnimation();
	}
	
	public void EndAnimation()
	{
		// Updates both the cached level and the matching GameData entry, unlocking it and marking
		// it new.
		levelData.isLock = GameData.seasonDatas[levelData.seasonIndex]
		.levelDatas[levelData.levelIndex].isLock = false;
		levelData.isNew = GameData.seasonDatas[levelData.seasonIndex]
		.levelDatas[levelData.levelIndex].isNew = true;
		GameData.isPlayAnimation = false;
		MenuRootController.instance.SetClickLayer();
	}
}
