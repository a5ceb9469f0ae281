/*
 * Sets up and handles one diamond pack in the shop. Start writes the total diamonds granted (the
 * price in yuan times YuanToDiamond, plus the bonus), the bonus as a rounded-up percentage, the
 * price and the hot tag. Buying goes through payCost, which calls CostSuccess back once paid; that
 * reloads the stored diamond count, adds both parts and saves it.
 */
using UnityEngine;

public class BuyDiamondButton : MonoBehaviour {

    public UILabel buyCountLabel;
    public UILabel handselCountLabel;
    public UILabel payCountLabel;

    public CostInfo payCost;
    public CostInfo handselCost;
    public bool isHot;
    public GameObject hotTag;

    private void Start()
    {
        buyCountLabel.text = "x" + (payCost.value * CostInfo.YuanToDiamond + handselCost.value);
        if (handselCost.type !=  CostType.None)
        {
            // The bonus is shown as a percentage of the base diamonds, rounded up. For example, a
            // price of 6, a rate of 10 and a bonus of 7 give ceil(700 / 60) = ceil(11.67) = 12,
            // shown as 12%.
            handselCountLabel.text = "已送[FFF000]" + Mathf.CeilToInt((100f * handselCost.value) / (payCost.value * CostInfo.YuanToDiamond)) + "%[-]"; 
        }
        else
        {
            handselCountLabel.text = "全价";
        }
        payCountLabel.text = payCost.value + ".00";
        hotTag.SetActive(isHot);
    }
    
    public void BuyDiamond()
    {
        GameAnalytics.EventAnaytics("Button_Click_BuyDiamond");
        payCost.Cost(this.gameObject);
    }

    public void CostSuccess()
    {
        GameAnalytics.BuyPropAnaytics("Buy_Diamond", payCost.type, payCost.value);
        // The saved count is read first, so the sum starts from the persisted value.
        GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 0);
        GameData.diamondCount += payCost.value * CostInfo.YuanToDiamond;
        GameData.diamondCount += handselCost.value;
        CommonUtil.SetDataInt("DiamondCount",GameData.diamondCount);
        SoundManager.instance.PlayBuySuccess();

        payCost.ShowSuccess();
    }
}
