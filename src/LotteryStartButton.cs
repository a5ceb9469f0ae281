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
        // Weights are copied once at Start. Index i matches lotteryDatas[i] and PrizeItems order.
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
            // Any other cost type shows the diamond icon.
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
        // The scroll is reset and frozen while prize items animate. AnimationFinished unfreezes
        // it.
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

    public void OnClick()
    {
        // ChooseProbabilities returns an index into lotteryDatas based on Probabilities.
        Debug.Log("Lottery Index : "+CommonUtil.ChooseProbabilities(Probabilities));
    }

}
