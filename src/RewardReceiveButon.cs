/*
 * Sets up one daily-reward slot by comparing its day with the login count. Past days are greyed
 * and marked received, today is highlighted and registers its reward, and later days are greyed
 * and left inactive.
 */
using UnityEngine;

public class RewardReceiveButon : MonoBehaviour 
{
	public int dayCount;
	public int rewardCount;
	public DailyRewardType rewardType;
	public UILabel dayLabel;
	public UILabel rewardLabel;
	public UISprite icon;
	public UISprite todayBG;
	public UISprite otherBG;
	public UISprite receviedLabel;
	public UIButton receviedButton;
	
	void Start () 
	{
		// A zero day count leaves the slot with its scene defaults.
		if(dayCount == 0)
		{
			return;
		}
		
		dayLabel.text = "第" + CommonUtil.GetChineseNum (dayCount) + "天";
		rewardLabel.text = "x" + rewardCount;
		
		// With a login count of 2, days 1 and 2 show as received, day 3 is today, and days 4
		// onward stay grey.
		if(dayCount < RewardDate.sharedInstance().getLoginCount() + 1)
		{
			dayLabel.gradientTop = Color.grey;
			dayLabel.gradientBottom = Color.grey;
			dayLabel.color = Color.gray;
			
			todayBG.gameObject.SetActive(false);			
			otherBG.color = Color.grey;
			
			receviedLabel.gameObject.SetActive(true);
			icon.color = Color.grey;
			rewardLabel.color = Color.grey;
			receviedButton.enabled = false;
		}
		else if(dayCount == RewardDate.sharedInstance().getLoginCount() + 1)
		{
			otherBG.gameObject.SetActive(false);
			receviedLabel.gameObject.SetActive(false);
			receviedButton.enabled = true;
			// Only today's slot registers its count and type with the reward date, before
			// ReceviedReward marks today's reward received.
			RewardDate.sharedInstance().SetRewardCount(rewardCount, rewardType);
		}
		else
		{		
			dayLabel.gradientTop = Color.grey;
			dayLabel.gradientBottom = Color.grey;
			todayBG.gameObject.SetActive(false);
			receviedLabel.gameObject.SetActive(false);
			receviedButton.enabled = false;
		}
	}
	
	public void ReceviedReward()
	{
		SoundManager.instance.PlayBuySuccess();
		RewardDate.sharedInstance().receivedTodayReward();
	}
}
