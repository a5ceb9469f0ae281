/*
 * Describes one price or reward as a currency type and amount, shows it on UI icons and labels,
 * and applies it. Cost spends gold or diamonds, or hands cash prices to billing, and GetHandsel
 * credits gold or diamonds. CostSuccess notifies the object passed to the last Cost call. Gold and
 * diamond balances are reloaded from storage before each change and saved right after. A spend
 * that falls short opens a top-up dialog instead.
 */
using UnityEngine;

[System.Serializable]
public class CostInfo
{
	public static int YuanToDiamond = 10;
	/// <summary>
	/// Gold per diamond; DiamondBuyQueue uses it to price gold exchanges, e.g. 10 diamonds give 800
	/// gold before any bonus.
	/// </summary>
	public static int DiamondToGold = 80;
	
	public CostType type;	
	public int value;
	public string payCode;
	
	private GameObject receiver;
	
	public void UpdateIcon(GameObject[] costIcons)
	{
		for(int i = 0; i < costIcons.Length; i++)
		{
			// Icons are indexed by the enum value of type, so the array order must match CostType;
			// only the matching icon stays active.
			if(i == (int)type)
				costIcons[i].SetActive(true);
			else
				costIcons[i].SetActive(false);
		}
	}
	
	public void UpdateLabel(UILabel costLabel)
	{
		// Cash prices get two decimals, e.g. value 6 shows as 6.00; other types show the bare
		// number.
		costLabel.text = value + (type == CostType.Yuan ? ".00" : string.Empty);
	}
	
	public void GetHandsel()
	{
		switch(type)
		{
			case CostType.Gold:
				GameData.goldCount = CommonUtil.GetDataInt("GoldCount", 0);
				GameData.goldCount += value;
				CommonUtil.SetDataInt("GoldCount", GameData.goldCount);
				break;
	
			case CostType.Diamond:
				GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 0);
				GameData.diamondCount += value;
				CommonUtil.SetDataInt("DiamondCount", GameData.diamondCount);
				break;
			
			case CostType.Yuan:
				break;
			
			case CostType.Lottery:
				break;
		}	
	}
	
	public void Cost(GameObject receiver)
	{
		// Kept for CostSuccess; cash prices pass this object to billing, so the receiver must be
		// set before that hand-off.
		this.receiver = receiver;
		switch(type)
		{
			case CostType.Gold:
				GameData.goldCount = CommonUtil.GetDataInt("GoldCount", 0);
				if(GameData.goldCount >= value)
				{
					GameData.goldCount -= value;
					CommonUtil.SetDataInt("GoldCount", GameData.goldCount);
					CostSuccess();
				}
				else
					DialogRootController.instance.ShowDialog(DialogType.GoldSpree);
				break;
	
			case CostType.Diamond:
				GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 0);
				if(GameData.diamondCount >= value)
				{				
					GameData.diamondCount -= value;
					CommonUtil.SetDataInt("DiamondCount", GameData.diamondCount);
					CostSuccess();
					// The pending diamond purchase is cleared only after the receiver has been
					// notified.
					DiamondBuyQueue.instance.RemoveAll();
				}
				else
					DialogRootController.instance.ShowDialog(DialogType.DiamondDeficiency);
				break;
			
			case CostType.Yuan:
				BillingManager.instance.DoBilling(this);
				break;
			
			case CostType.Lottery:
				break;
		}
	}
	
	public void CostSuccess()
	{
		// SendMessage calls a method named CostSuccess on the components of the receiver's
		// GameObject; receiver stays null until Cost has run.
		receiver.SendMessage("CostSuccess");
	}
	
	public void ShowSuccess()
	{
		switch(type)
		{
			case CostType.Yuan:
				DialogRootController.instance.ShowDialog(DialogType.BuySuccess);
				break;
		}
	}
}
