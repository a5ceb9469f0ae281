/*
 * Handles one gold pack bought with diamonds. Start shows the gold granted (payCost.value times
 * DiamondToGold, plus the bonus), the bonus percentage rounded up, and the diamond price. When the
 * price is in diamonds, the purchase is first registered with DiamondBuyQueue together with this
 * button, and then payCost.Cost runs. Once paid, CostSuccess adds the gold to the stored count and
 * saves it.
 */
using UnityEngine;

public class BuyGoldButton : MonoBehaviour {

    public UILabel buyCountLabel;
    public UILabel handselCountLabel;
    public UILabel payCountLabel;

    public CostInfo payCost;
    public CostInfo handselCost;

    private void Start()
    {
        buyCountLabel.text = "x" + (payCost.value * CostInfo.DiamondToGold + handselCost.value);
        if (handselCost.type != CostType.None)
        {
            // The bonus percentage is rounded up. For example, a price of 10 at a rate of 100 with
            // a bonus of 150 gives ceil(15000 / 1000) = 15%.
            handselCountLabel.text = "已送[FFF000]" + Mathf.CeilToInt((100f * handselCost.value) / (payCost.value * CostInfo.DiamondToGold)) + "%[-]";
        }
        else
        {
            handselCountLabel.text = "全价";
        }
        // Concatenating with an empty string turns the int price into plain text, with no ".00"
        // suffix as the diamond pack has.
        payCountLabel.text = payCost.value + "";
    }

    public void BuyGold()
    {
        GameAnalytics.EventAnaytics("Button_Click_BuyGold");
        if (payCost.type == CostType.Diamond)
        {
            DiamondBuyQueue.instance.AddBuyGold(payCost.value, this);
        }
        payCost.Cost(this.gameObject);        
    }

    public void CostSuccess()
    {
        GameAnalytics.BuyPropAnaytics("Buy_Gold", payCost.type, payCost.value);
        GameData.goldCount = CommonUtil.GetDataInt("GoldCount", 0);
        GameData.goldCount += payCost.value * CostInfo.DiamondToGold;
        GameData.goldCount += handselCost.value;
        CommonUtil.SetDataInt("GoldCount", GameData.goldCount);
        SoundManager.instance.PlayBuySuccess();
    }
}
