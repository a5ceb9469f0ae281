/*
 * Decides which props a race starts with and keeps prop stock in step with stored data.
 * InitSeletedProps resets all effect flags and applies the rolled random prop through
 * InitRandonProp. It then uses one owned unit of each prop type that has stock and is not already
 * active, saving counts back. AddPropsCount credits stock for rewards and logs the bonus with its
 * source. Other scripts reach it through a static instance set in Start.
 */
using UnityEngine;
using BonusSource = Umeng.GA.BonusSource;

public class PropSelectedInfo : MonoBehaviour
{
	public PropData[] propDatas;
	public WeaponSelectController weaponController;
	
	//Info
	public bool isStartSprint;
	public float startSprintTime;
	public bool isReserve;
	public bool isShield;
	public bool isRevivalSprint;
	public float revivalSprintTime;
	public bool isPerformance;
	public float performanceValue;
	
	public bool isCoin;
	public float coinValue;
	public bool isNitrogen;
	public float nitrogenValue;
	public bool isAutoNitrogen;
	
	public static PropSelectedInfo instance;
	// Use this for initialization
	void Start ()
	{
		instance = this;
	}
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	public void AddPropsCount(PropType type, int count , bool isTask)
	{
		// Every entry whose type matches is credited, so two entries of one type both receive
		// count.
		for(int i = 0; i < propDatas.Length; i++)
		{
			if(propDatas[i].propInfo.type == type)
			{			
				// The bonus source is Task when isTask is set, otherwise Spree.
				if(isTask)
					GameAnalytics.PropBonusAnaytics("Prop_" + type.ToString(), count, propDatas[i].buyCost.type, propDatas[i].buyCost.value, BonusSource.Task);
				else
					GameAnalytics.PropBonusAnaytics("Prop_" + type.ToString(), count, propDatas[i].buyCost.type, propDatas[i].buyCost.value, BonusSource.Spree);
				
				// Reloads the stored count first so the stored value is the base, then adds and
				// saves.
				GameData.propDatas[propDatas[i].propIndex].propCount = CommonUtil.GetDataInt("Prop" + propDatas[i].propIndex + "Count", 0);
				GameData.propDatas[propDatas[i].propIndex].propCount += count;
				CommonUtil.SetDataInt("Prop" + propDatas[i].propIndex + "Count", GameData.propDatas[propDatas[i].propIndex].propCount);
			}
		}
	}
	
	public void InitSeletedProps()
    {
		isStartSprint = false;
		startSprintTime = 0;
		isReserve = false;
		isShield = false;
		isRevivalSprint = false;
		revivalSprintTime = 0;
		isPerformance = false;
		performanceValue = 0;
		
		isCoin = false;
		coinValue = 0;
		isNitrogen = false;
		nitrogenValue = 0;
		isAutoNitrogen = false;
		
		// In the guide scene all effects stay off and no stock or random prop is touched.
		if(GameData.isInGuideScene)
			return;
		
		// The random prop runs first, and when it sets StartSprint, Performance or RevivalSprint
		// the owned prop of that type is not used, e.g. a random 3-second StartSprint keeps
		// startSprintTime at 3 and leaves owned StartSprint stock unchanged.
		InitRandonProp();
		
		for(int i = 0; i < propDatas.Length; i++)
		{
			GameData.propDatas[propDatas[i].propIndex].propCount = CommonUtil.GetDataInt("Prop" + propDatas[i].propIndex +"Count", 0);
			// Entries without stock are skipped, and their count is not rewritten.
			if(GameData.propDatas[propDatas[i].propIndex].propCount < 1)
				continue;
			
			switch(propDatas[i].propInfo.type)
			{
				case PropType.StartSprint:
					// At most one unit per type is used per race, even if several entries share
					// the type.
					if(!isStartSprint)
					{
						isStartSprint = true;
						startSprintTime = propDatas[i].propInfo.value;
						GameData.propDatas[propDatas[i].propIndex].propCount--;
						GameAnalytics.UsePropAnaytics("Prop_StartSprint", propDatas[i].buyCost.type, propDatas[i].buyCost.value);
					}
					break;
				
				case PropType.Reserve:
					if(!isReserve)
					{
						isReserve = true;
						GameData.propDatas[propDatas[i].propIndex].propCount--;
						GameAnalytics.UsePropAnaytics("Prop_Reserve", propDatas[i].buyCost.type, propDatas[i].buyCost.value);
					}
					break;
				
				case PropType.Shield:
					if(!isShield)
					{
						isShield = true;
						GameData.propDatas[propDatas[i].propIndex].propCount--;
						GameAnalytics.UsePropAnaytics("Prop_Shield", propDatas[i].buyCost.type, propDatas[i].buyCost.value);
					}
					break;
				
				case PropType.RevivalSprint:
					if(!isRevivalSprint)
					{
						isRevivalSprint = true;
						revivalSprintTime = propDatas[i].propInfo.value;
						GameData.propDatas[propDatas[i].propIndex].propCount--;
						GameAnalytics.UsePropAnaytics("Prop_RevivalSprint", propDatas[i].buyCost.type, propDatas[i].buyCost.value);
					}
					break;
				
				case PropType.Performance:
					if(!isPerformance)
					{
						isPerformance = true;
						performanceValue = propDatas[i].propInfo.value;
						GameData.propDatas[propDatas[i].propIndex].propCount--;
						GameAnalytics.UsePropAnaytics("Prop_Performance", propDatas[i].buyCost.type, propDatas[i].buyCost.value);
					}
					break;
				
				// Types not listed here, such as Missile, are not used at race start.
				default:
					break;
			}
			
			// Written back for every stocked entry, whether or not a unit was used.
			CommonUtil.SetDataInt("Prop" + propDatas[i].propIndex +"Count", GameData.propDatas[propDatas[i].propIndex].propCount);
		}
	}
	
	private void InitRandonProp()
	{
		if(GameData.randomProp == null)
			return;
		
		switch(GameData.randomProp.type)
		{
			case PropType.Coin:
				isCoin = true;
				coinValue = GameData.randomProp.value;
				// Random props are logged with a fixed gold cost of 350, whatever their actual
				// roll.
				GameAnalytics.UsePropAnaytics("Prop_Random_Coin", CostType.Gold, 350);
				break;
			
			case PropType.StartSprint:
				isStartSprint = true;
				startSprintTime = GameData.randomProp.value;
				GameAnalytics.UsePropAnaytics("Prop_Random_StartSprint", CostType.Gold, 350);
				break;
			
			case PropType.Nitrogen:
				isNitrogen = true;
				nitrogenValue = GameData.randomProp.value;
				GameAnalytics.UsePropAnaytics("Prop_Random_Nitrogen", CostType.Gold, 350);
				break;
			
			case PropType.Performance:
				isPerformance = true;
				performanceValue = GameData.randomProp.value;
				GameAnalytics.UsePropAnaytics("Prop_Random_Performance", CostType.Gold, 350);
				break;
				
			case PropType.RevivalSprint:
				isRevivalSprint = true;
				revivalSprintTime = GameData.randomProp.value;
				GameAnalytics.UsePropAnaytics("Prop_Random_Revival", CostType.Gold, 350);
				break;
			
			case PropType.Weapon:
				// The prop's value is truncated to an int and used as an index into the weapon
				// list.
				GameData.selectedWeapon = weaponController.weapons[(int)GameData.randomProp.value];
				GameAnalytics.UsePropAnaytics("Prop_Random_Weapon", CostType.Gold, 350);
				break;
			
			default:
				break;
		}
		// Clearing the stored index limits the random prop to one race; RandomProp reads -1 as
		// none held.
		GameData.randomPropIndex = -1;
		CommonUtil.SetDataInt("RandomPropIndex", -1);
	}
}
