/*
 * Shows the unlock cost of one season and charges it on click. Diamond costs are also queued with
 * DiamondBuyQueue before charging. CostSuccess saves the season and its first level as unlocked
 * and starts the animation. EndAnimation then applies the same unlocks in memory and restores
 * clicks.
 */
using UnityEngine;

public class UnLockSeasonButton : MonoBehaviour 
{
	public MenuRootController menuController;
	public DialogRootController dialogController;
	public SeasonData seasonData;		
	public UIButton uiButton;		
	public GameObject[] costIcons;
	public UILabel costLabel;
	public SeasonLockInfo seasonLockInfo;
	
	/// <summary>
	/// Starts at None, so the first Update redraws the icons unless the cost type is already None.
	/// </summary>
	public CostType costType = CostType.None;			
	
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
		if(costValue != seasonData.unlockCost.value)
		{
			costValue = seasonData.unlockCost.value;
			seasonData.unlockCost.UpdateLabel(costLabel);
		}
		
		if(costType != seasonData.unlockCost.type)
		{
			costType = seasonData.unlockCost.type;
			seasonData.unlockCost.UpdateIcon(costIcons);
		}
	}
		
	public void OnClick()
	{
		UnLockSeason();	
	}
	
	public void UnLockSeason()
	{
		GameAnalytics.EventAnaytics ("Button_Click_UnLock_Season");
		
		if(seasonData.unlockCost.type == CostType.Diamond)
		{
			DiamondBuyQueue.instance.AddBuySeason(seasonData.unlockCost.value, this);
		}
		
		seasonData.unlockCost.Cost(gameObject);
	}
	
	public void CostSuccess()
	{		
		GameAnalytics.BuyPropAnaytics(
            "UnLock_Season_" + seasonData.seasonIndex,
            seasonData.unlockCost.type, seasonData.unlockCost.value);			
		CommonUtil.SetDataBool("Season" + seasonData.seasonIndex + "Lock", false);
		// For season 2 this writes Season2Lock and Season2Level0Lock, opening level 0 along with
		// the season.
		CommonUtil.SetDataBool("Season" + seasonData.seasonIndex + "Level" + 0 + "Lock", false);
		
		SoundManager.instance.PlayBuySuccess();
		seasonData.unlockCost.ShowSuccess();
		StartAnimation();
	}
	
	public void StartAnimation()
	{
		GameData.isPlayAnimation = true;
		menuController.SetUnClickLayer();
		seasonLockInfo.ShowUnLockAnimation();
	}
	
	public void EndAnimation()
	{
		// Together with the next line, this mirrors in memory the two keys saved in CostSuccess.
		GameData.seasonDatas[seasonData.seasonIndex].isLock = seasonData.isLock = false;
		GameData.seasonDatas[seasonData.seasonIndex].levelDatas[0].isLock = false;
		GameData.isPlayAnimation = false;
		menuController.SetClickLayer();
	}
}
