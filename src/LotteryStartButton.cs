/*
 * Runs one draw offer on the lottery screen. Start copies each prize's weight into Probabilities
 * and shows the price and the number of draws. A click charges costCount in gold or diamonds. On
 * success, CostSuccess draws lotteryCount prizes, each picked by CommonUtil.ChooseProbabilities
 * from the weights, grants and saves them, and then starts every prize item's animation.
 * AnimationFinished resets the scroll and turns scrolling back on.
 */
using UnityEngine;

public class LotteryStartButton : MonoBehaviour
{
    public LotteryCostType costType;
    public int costCount;
    public int lotteryCount;
    public LotteryData[] lotteryDatas;

    //数据段，第n个物品的中奖率
    private int[] Probabilities;

    public GameObject[] PrizeItems;
    public UIScrollBar scrollBar;
    public UIScrollView scrollView;
    public UILabel costLabel;
    public GameObject coinIcon;
    public GameObject diamondIcon;
    public UILabel infoLabel;

    private void Start()
    {
        InitProbabilities();
        ShowLotteryInfo();
    }

    private void InitProbabilities()
    {
        // Probabilities[i] pairs with lotteryDatas[i], so the index returned by
        // ChooseProbabilities selects the prize directly.
        Probabilities = new int[lotteryDatas.Length];
        for (int i = 0; i < Probabilities.Length; i++)
        {
            Probabilities[i] = lotteryDatas[i].probabilities;
        }
    }

    private void ShowLotteryInfo()
    {
        switch (costType)
        {
            case LotteryCostType.Coin:
                coinIcon.SetActive(true);
                diamondIcon.SetActive(false);
                break;
            case LotteryCostType.Diamond:
                coinIcon.SetActive(false);
                diamondIcon.SetActive(true);
                break;
            // Any cost type other than Coin shows the diamond icon.
            default:
                coinIcon.SetActive(false);
                diamondIcon.SetActive(true);
                break;
        }
        costLabel.text = costCount+"";
        infoLabel.text = lotteryCount + "次夺宝";
    }

    private void ShowAnimation()
    {
        // Scrolls back to the start and locks scrolling while the prize items animate;
        // AnimationFinished undoes both.
        scrollBar.value = 0;
        scrollView.enabled = false;
        for (int i = 0; i < PrizeItems.Length; i++)
        {
            PrizeItems[i].GetComponent<ItemLotteryAnimation>().StartLottery();
        }
    }

    public void AnimationFinished()
    {
        scrollBar.value = 0;
        scrollView.enabled = true;
    }

    /// <summary>
    /// Every cost type other than Coin is charged as Diamond, matching the icon ShowLotteryInfo
    /// displays.
    /// </summary>
    public void OnClick()
    {
        // Charged as every purchase is; CostInfo sends CostSuccess back once paid.
        new CostInfo { type = costType == LotteryCostType.Coin ? CostType.Gold : CostType.Diamond, value = costCount }.Cost(gameObject);
    }

    public void CostSuccess()
    {
        // The draws are independent, so the same prize can come up more than once and its grants
        // add up.
        for (int i = 0; i < lotteryCount; i++)
        {
            LotteryData prize = lotteryDatas[CommonUtil.ChooseProbabilities(Probabilities)];
            if (prize.type == LotteryType.Gold)
            {
                // Gold prizes are credited as a gift CostInfo of lotteryCount gold through
                // GetHandsel.
                new CostInfo { type = CostType.Gold, value = prize.lotteryCount }.GetHandsel();
            }
            else if (prize.lotteryCount <= 0)
            {
                // A count of 0 or less is the permanent weapon, read back by GameData.LoadWeaponData.
                GameData.weaponDatas[prize.lotteryIndex].isForever = true;
                CommonUtil.SetDataBool("Weapon" + prize.lotteryIndex + "Forever", true);
            }
            else
            {
                // Weapon counts are added to the stored value. For example, a stored 3 plus a
                // prize of 2 saves 5 under "Weapon" + index + "Count".
                GameData.weaponDatas[prize.lotteryIndex].weaponCount = CommonUtil.GetDataInt("Weapon" + prize.lotteryIndex + "Count", 0) + prize.lotteryCount;
                CommonUtil.SetDataInt("Weapon" + prize.lotteryIndex + "Count", GameData.weaponDatas[prize.lotteryIndex].weaponCount);
            }
        }
        // The animation starts only after every draw has been saved.
        ShowAnimation();
    }

}
