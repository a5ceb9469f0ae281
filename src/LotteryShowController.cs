/*
 * Fills the prize name and count labels once, in Start. A count of zero or less shows fixed text
 * instead of a number. Gold and Weapon prizes get a suffix after the count; others get an "x"
 * before it, as in "x5".
 */
using UnityEngine;

public class LotteryShowController : MonoBehaviour
{
    public LotteryData lotteryData;
    public UILabel nameLabel;
    public UILabel countLabel;

    // Use this for initialization
    void Start()
    {
        nameLabel.text = lotteryData.lotteryName;
        if (lotteryData.lotteryCount <= 0)
        {
            countLabel.text = "永久";
        }
        else if (lotteryData.type == LotteryType.Gold || lotteryData.type == LotteryType.Weapon)
        {
            countLabel.text = lotteryData.lotteryCount + "次";
        }
        else
        {
            countLabel.text = "x" + lotteryData.lotteryCount;
        }
    }
}
