/*
 * Shows a bundle offer and grants its contents once paid. Each SpreeItem names a reward and count,
 * and the SpreeContainer at the same index holds the icon, count label and tag it is drawn into.
 * CostSpree spends buyCost through CostInfo with this GameObject as receiver, which later calls
 * CostSuccess. CostSuccess credits every item to gold, diamonds, prop stock or weapon uses. It
 * then closes the offer, records a first purchase and opens the success dialog with this bundle
 * attached.
 */
using UnityEngine;
/// <summary>
/// One reward in a bundle; isHandsel turns on its tag.
/// </summary>
[System.Serializable]
public class SpreeItem
{
	public SpreeType type;
	public int count;
	public bool isHandsel;
}
/// <summary>
/// UI slots for one item, matched to items by array index.
/// </summary>
[System.Serializable]
public class SpreeContainer
{
	public UISprite iconSprite;
	public UILabel countLabel;
	public GameObject handselTag;
}
public class SpreeData : MonoBehaviour
{	
	public CostInfo buyCost;
	public UILabel nowCountLabel;
	/// <summary>
	/// Shown as the original price beside buyCost.value; it does not change what is charged.
	/// </summary>
	public int originCost;
	public UILabel originCountLabel;
	
	/// <summary>
	/// When set, a successful purchase stores hasBuyFirstSpree as true.
	/// </summary>
	public bool isFirst; 
	public SpreeItem[] items;
	public SpreeContainer[] containers;
	// Use this for initialization
	void Start ()
	{
		// Unity runs OnEnable before Start, so on first enable the display is drawn twice; later
		// enables redraw through OnEnable alone.
		OnEnable();
	}
	
	void OnEnable()
	{
		UpdateShow(items,containers);
		UpdateLable();
	}
	
	public void UpdateShow(SpreeItem[] spreeItems, SpreeContainer[] spreeContainers)
	{
		// Loops over the items, so containers must be at least as long as items; extra containers
		// are left untouched.
		for(int i = 0; i < spreeItems.Length; i++)
		{
			ShowIcon(spreeItems[i].type, spreeContainers[i].iconSprite);
			ShowCount(spreeItems[i].count, spreeContainers[i].countLabel);
			ShowHandsel(spreeItems[i].isHandsel, spreeContainers[i].handselTag);
		}
	}
	
	private void UpdateLable()
	{
		nowCountLabel.text = "仅需" + buyCost.value + "元";
		originCountLabel.text = "原价" + originCost + "元，";
	}
	
	public void ShowIcon(SpreeType type, UISprite iconSprite)
	{
		switch(type)
		{
			case SpreeType.Gold:
				iconSprite.spriteName = "Icon_More_Gold";
				break;
			case SpreeType.Diamond:
				iconSprite.spriteName = "Icon_More_Gem";
				break;
			case SpreeType.Prop_StartSprint:
				iconSprite.spriteName = "Icon_Prop_StartSprint";
				break;
			case SpreeType.Prop_Reserve:
				iconSprite.spriteName = "Icon_Prop_Reserve_Doubled";
				break;
			case SpreeType.Prop_Shield:
				iconSprite.spriteName = "Icon_Prop_Shield";
				break;
			case SpreeType.Prop_RevivalSprint:
				iconSprite.spriteName = "Icon_Prop_RevivalSprint";
				break;
			case SpreeType.Prop_Performance:
				iconSprite.spriteName = "Icon_Prop_Performance";
				break;
			case SpreeType.Prop_Missile:
				iconSprite.spriteName = "Icon_Prop_Missile";
				break;
			case SpreeType.Weapon_Bat:
				iconSprite.spriteName = "Icon_Weapon_Bat_Small";
				break;
			case SpreeType.Weapon_Chain:
				iconSprite.spriteName = "Icon_Weapon_Chain_Small";
				break;
			case SpreeType.Weapon_Cactus:
				iconSprite.spriteName = "Icon_Weapon_Cactus_Small";
				break;
			// Unmapped types log and keep the previous sprite.
			default:
				Debug.Log("Error");
				break;
		}
	}
	
	public void ShowCount(int count, UILabel countLabel)
	{
		countLabel.text = "x" + count;
	}
	
	public void ShowHandsel(bool isHandsel, GameObject handselTag)
	{
		handselTag.SetActive(isHandsel);
	}
	
	public void CostSpree()
	{
		// Logs the click under the current dialog's type name.
		GameAnalytics.EventAnaytics("Button_Click_Buy" + DialogRootController.instance.CurrentType().ToString());
		// This GameObject becomes the receiver, so CostInfo's success message reaches CostSuccess
		// below.
		buyCost.Cost(gameObject);
	}
	
	public void CostSuccess()
	{
		// Reads the dialog type before CloseDialog runs further down.
		GameAnalytics.BuyPropAnaytics(DialogRootController.instance.CurrentType().ToString(), buyCost.type, buyCost.value);
		
		for(int i = 0; i < items.Length; i++)
		{
			switch(items[i].type)
			{
				case SpreeType.Gold:
					// Reloading before adding keeps the stored balance as the base.
					GameData.goldCount = CommonUtil.GetDataInt("GoldCount", 0);
					GameData.goldCount += items[i].count;
					CommonUtil.SetDataInt("GoldCount", GameData.goldCount);
					GameAnalytics.CoinBonusAnaytics(items[i].count, CostType.Gold, Umeng.GA.BonusSource.Spree);
					break;
					
				case SpreeType.Diamond:
					GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 0);
					GameData.diamondCount += items[i].count;
					CommonUtil.SetDataInt("DiamondCount", GameData.diamondCount);
					GameAnalytics.CoinBonusAnaytics(items[i].count, CostType.Diamond, Umeng.GA.BonusSource.Spree);
					break;
					
				case SpreeType.Prop_StartSprint:
					// Prop rewards go through AddPropsCount with isTask false, so they are logged
					// as Spree bonuses.
					PropSelectedInfo.instance.AddPropsCount(PropType.StartSprint, items[i].count, false);
					break;
					
				case SpreeType.Prop_Reserve:
					PropSelectedInfo.instance.AddPropsCount(PropType.Reserve, items[i].count, false);
					break;
				
				case SpreeType.Prop_Shield:
					PropSelectedInfo.instance.AddPropsCount(PropType.Shield, items[i].count, false);
					break;
				
				case SpreeType.Prop_RevivalSprint:
					PropSelectedInfo.instance.AddPropsCount(PropType.RevivalSprint, items[i].count, false);
					break;
				
				case SpreeType.Prop_Performance:
					PropSelectedInfo.instance.AddPropsCount(PropType.Performance, items[i].count, false);
					break;
				
				case SpreeType.Prop_Missile:
					PropSelectedInfo.instance.AddPropsCount(PropType.Missile, items[i].count, false);
					break;
					
				case SpreeType.Weapon_Bat:
					WeaponSelectController.instance.AddWeaponUseCount(WeaponType.Bat, items[i].count);
					break;
				
				case SpreeType.Weapon_Chain:
					WeaponSelectController.instance.AddWeaponUseCount(WeaponType.Chain, items[i].count);
					break;
				
				case SpreeType.Weapon_Cactus:
					WeaponSelectController.instance.AddWeaponUseCount(WeaponType.Cactus, items[i].count);
					break;
				default:
					break;
			}
		}
		
		DialogRootController.instance.CloseDialog();
		
		if(isFirst)
		{
			GameData.hasBuyFirstSpree = true;
			CommonUtil.SetDataBool("hasBuyFirstSpree", true);
		}
		// Set before ShowDialog, so the bundle is in place when the success dialog opens.
		SpreeSuccessDialog.spreeData = this;
		
		SoundManager.instance.PlayBuySuccess();
		DialogRootController.instance.ShowDialog(DialogType.SpreeSuccess);
	}
}
