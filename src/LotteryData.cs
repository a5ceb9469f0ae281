/*
 * Holds the data for one lottery prize, set on the component.
 */
using UnityEngine;

public class LotteryData : MonoBehaviour
{
    public int lotteryIndex;
    public LotteryType type;
    public string lotteryName;
    public int lotteryCount;
    public int probabilities;
}
