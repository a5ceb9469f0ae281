/*
 * Shows one prop's stock, price and description on a shop card and handles its purchase. Update
 * polls the stock and free flag each frame and touches the UI only when they differ from what is
 * shown. BuyProp either uses up the one-time free purchase or spends buyCost through CostInfo,
 * which calls back CostSuccess on this GameObject. CostSuccess then adds one unit of stock, or
 * rolls a new random prop for the Roll type.
 */
using UnityEngine;

public class PropShowController : MonoBehaviour
{
	public DialogRootController rootController;
	public PropData propData;
	public GameObject numTag;
	public UILabel numLabel;
	
	public UILabel costLabel;
	public GameObject[] costIcons;
	
	public UILabel descriptionLabel;
	
	public RandomProp randomProp;
	
	public GameObject freeLabel;
	public GameObject buyLabel;
	
	/// <summary>
	/// Holds the count last shown; Update compares against it so the label is redrawn only on
	/// change.
	/// </summary>
	private int propCount = -1;
	// Use this for initialization
	void Start ()
	{
		InitShow();
	}

	// Update is called once per frame
	void Update ()
	{
		if(propCount != propData.propCount)
			ShowNum();
		
		if(propData.isFree)
		{
			if(!freeLabel.activeInHierarchy)
				freeLabel.SetActive(true);
			if(buyLabel.activeInHierarchy)
				buyLabel.SetActive(false);
		}
		else
		{
			if(freeLabel.activeInHierarchy)
				freeLabel.SetActive(false);
			if(!buyLabel.activeInHierarchy)
				buyLabel.SetActive(true);
		}
	}
	
	public void InitShow()
	{
		propData.LoadData();
		
		ShowNum();
		ShowPiece();
		ShowDescription();
	}
	
	private void ShowNum()
	{
		propCount = propData.propCount;
		
		// Roll props have no stock to show, so the count tag is hidden.
		if(propData.propInfo.type == PropType.Roll)
		{
			if(numTag.activeInHierarchy)
				numTag.SetActive(false);
		}
		else
		{
			if(!numTag.activeInHierarchy)
				numTag.SetActive(true);
			
			numLabel.text = propData.propCount + string.Empty;
		}
	}
	
	private void ShowPiece()
	{		
		propData.buyCost.UpdateIcon(costIcons);
		propData.buyCost.UpdateLabel(costLabel);
	}
	
	private void ShowDescription()
	{
		string text = string.Empty;
		switch(propData.propInfo.type)
		{
			case PropType.Roll:
				text = "随机道具，可获得强力效果";
				break;
			case PropType.StartSprint:
				text = "开局冲刺" + propData.propInfo.value + "秒";
				break;
			case PropType.Reserve:
				text = "单局氮气储量翻倍";
				break;
			case PropType.Shield:
				text = "抵御一次伤害";
				break;
			case PropType.RevivalSprint:
				text = "重置后加速" + propData.propInfo.value + "秒";
				break;
			case PropType.Performance:
				text = "单局提升赛车所有属性" + propData.propInfo.value + "%";
				break;
			case PropType.Missile:
				text = "导弹道具：瞬间击倒对手";
				break;
			// Any other type shows a fixed error text.
			default:
				text = "错误";
				break;
		}
		descriptionLabel.text = text;
	}
	
	public void BuyProp()
	{
		GameAnalytics.EventAnaytics("Button_Click_Buy" + propData.propInfo.type.ToString());
		if(propData.isFree)
		{
			// Clears the free flag in both copies and in storage before granting, so the free
			// purchase works once.
			propData.isFree = GameData.propDatas[propData.propIndex].isFree = false;
			CommonUtil.SetDataBool("Prop" + propData.propIndex + "Free", false);
			CostSuccess();
		}
		else
		{
			// A diamond price registers this card in the queue's missile slot first, so a purchase
			// that fails for lack of diamonds can be offered again later; Cost clears the slot on
			// success.
			if(propData.buyCost.type == CostType.Diamond)
				DiamondBuyQueue.instance.AddBuyMissile(propData.buyCost.value, this);
			
			propData.buyCost.Cost(gameObject);
		}
	}
	
	public void CostSuccess()
	{
		GameAnalytics.BuyPropAnaytics("Prop_" + propData.propInfo.type.ToString(), propData.buyCost.type, propData.buyCost.value);
		// Roll purchases add no stock; they replace the held random prop.
		if(propData.propInfo.type == PropType.Roll)
			randomProp.GetRandomProp();
		else
		{
			// Stock is reloaded from storage, increased by one and saved.
			GameData.propDatas[propData.propIndex].propCount = CommonUtil.GetDataInt("Prop" + propData.propIndex + "Count", 0);
			GameData.propDatas[propData.propIndex].propCount++;
			CommonUtil.SetDataInt("Prop" + propData.propIndex + "Count", GameData.propDatas[propData.propIndex].propCount);
			
			MissionDataCollector.CollectBuyProp(1);
		}
	}
}
