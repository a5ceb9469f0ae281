/*
 * Fires a missile from stock, or for diamonds when the stock is empty, then runs a cooldown.
 * Update keeps the stock count and buy tip current, and hides both in the guide scene. OnClick
 * reloads the prop 6 and diamond counts from saved data before spending. UseMissile disables the
 * button, and UpdateCD refills it over GameData.missileCDTime.
 */
using UnityEngine;

public class UseMissileButton : MonoBehaviour 
{
	public DialogRootController dialogController;
	public UILabel missileCountLabel;	
	public UISprite cdTag;
	public UIButton uiButton;	
	public GameObject buyTip;
	public GameObject countInfo;
	
	private float cdTime;
	
	public int costCount = 10;			
	private int missileCount = -1;	
	
	void Start () 
	{
		cdTag.fillAmount = 0;
		Update();	
	}
	
	void OnEnable()
	{
		Update();
	}	
	
	void Update () 
	{	
		if(GameData.isInGuideScene)
		{
			if(buyTip.activeInHierarchy)
			{
				buyTip.SetActive(false);	
			}
				
			if(countInfo.activeInHierarchy)
			{
				countInfo.SetActive(false);
			}
			
			return;
		}
		
		if(!countInfo.activeInHierarchy)
		{			
			countInfo.SetActive(true);
		}
		
		// Prop index 6 holds the missile count, and the label is only rewritten when that count
		// changes.
		if(missileCount != GameData.propDatas[6].propCount)
		{			
			missileCount = GameData.propDatas[6].propCount;
			missileCountLabel.text = string.Concat(missileCount);
		}
		
		if(missileCount <= 0)
		{
			if(!buyTip.activeInHierarchy)
			{
				buyTip.SetActive(true);
			}
		}		
		else if(buyTip.activeInHierarchy)
		{
			buyTip.SetActive(false);	
		}		
	}		
		
	public void OnClick ()
	{
		if(GameData.isInGuideScene)
		{
			// In the guide scene a missile is fired for free, and only while the guide allows it.
			if(GameData.useMissileEnable)
            {
				GuideExeMessage.instance.CloseGuide();
				UseMissile();
			}
			return;
		}

		GameAnalytics.EventAnaytics ("Button_Click_UseMissile");
		GameData.propDatas[6].propCount = CommonUtil.GetDataInt("Prop" + 6 + "Count", 0);
		if(GameData.propDatas[6].propCount <= 0)
		{
			GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 0);
			// With the default costCount of 10, 12 diamonds become 2, while 9 would open the
			// missile spree dialog instead.
			if(GameData.diamondCount >= costCount)
			{
                GameData.diamondCount -= costCount;
                CommonUtil.SetDataInt("DiamondCount", GameData.diamondCount);					
				UseMissile();
			}
            else
            {
				dialogController.ShowDialog(DialogType.MissileSpree);														
			}			
		}
        else
        {
			GameData.propDatas[6].propCount --;
			CommonUtil.SetDataInt("Prop" + 6 + "Count", GameData.propDatas[6].propCount);
			UseMissile();
		}
	}
	
	private void UseMissile()
	{
		GameAnalytics.UsePropAnaytics (
            "Prop_Missile", CostType.Diamond, costCount);
		PlayExeMessage.instance.UseMissile();
		uiButton.isEnabled = false;
		cdTime = GameData.missileCDTime;	
		cdTag.fillAmount = 1;
		InvokeRepeating("UpdateCD", 0, 0.01f);
	}			
	
	public void UpdateCD()
	{
		cdTime -= 0.01f;
		// With a 3-second cooldown, each 0.01 tick lowers the fill by about 0.0033, and the button
		// returns when the fill reaches 0.
		cdTag.fillAmount = cdTime/GameData.missileCDTime;
		if(cdTag.fillAmount <= 0)
		{
			uiButton.isEnabled = true;
			CancelInvoke("UpdateCD");
		}
	}	
}
