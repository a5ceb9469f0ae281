/*
 * Tests the daily login reward: which of the seven day slots can be claimed, what claiming pays,
 * and what it saves. SaveLastClaim writes a past claim as year, week of year, day of week and a
 * count. BuildSlots then fills the Reward dialog with seven slots, where only today's slot pays
 * the reward under test. Each test restarts the game, so the reward flow reads the saved claim on
 * start.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class LoginRewardTests : GameTest
{
	static readonly GregorianCalendar calendar = new GregorianCalendar();

	/// <summary>
	/// Weeks start on Monday, and week 1 is the one containing 1 January. These are the same
	/// numbers the saved week field is checked against.
	/// </summary>
	static int Week(DateTime day) { return calendar.GetWeekOfYear(day, CalendarWeekRule.FirstDay, DayOfWeek.Monday); }

	/// <summary>
	/// Days of the week are 1 for Monday through 7 for Sunday; Sunday's 0 becomes 7.
	/// </summary>
	static int Day(DateTime day) { int d = (int)calendar.GetDayOfWeek(day); return d == 0 ? 7 : d; }

	/// <summary>A returning player (not first into the game) whose last claim was on `last` with `count` claims that week.</summary>
	static void SaveLastClaim(DateTime last, int count)
	{
		Saved();
		CommonUtil.SetDataBool(GameData.IS_FIRST_INTO_GAME, false);
		CommonUtil.SetDataInt(GameData.LOGIN_YEAR, calendar.GetYear(last));
		CommonUtil.SetDataInt(GameData.LOGIN_WEEK_OF_YEAR, Week(last));
		CommonUtil.SetDataInt(GameData.LOGIN_DAY_OF_WEEK, Day(last));
		CommonUtil.SetDataInt(GameData.LOGIN_COUNT, count);
	}

	/// <summary>The Reward dialog's seven day slots; day `today` pays `reward`, the others 999 gold.</summary>
	static RewardReceiveButon[] BuildSlots(int today, int reward, DailyRewardType type)
	{
		RewardReceiveButon[] slots = new RewardReceiveButon[7];
		GameObject dialog = GameObject.Find("DialogRoot").GetComponent<DialogRootController>().Dialogs
			.First(d => d.type == DialogType.Reward).dialogItems[0];
		for (int i = 0; i < 7; i++)
		{
			RewardReceiveButon slot = Scenes.Child<RewardReceiveButon>(dialog, "Day" + (i + 1));
			slot.dayCount = i + 1;
			// Every other slot pays 999 gold, so a payout from the wrong slot would show up in the
			// totals.
			slot.rewardCount = i + 1 == today ? reward : 999;
			slot.rewardType = i + 1 == today ? type : DailyRewardType.Gold;
			slot.dayLabel = Scenes.Child<UILabel>(slot.gameObject, "DayLabel");
			slot.rewardLabel = Scenes.Child<UILabel>(slot.gameObject, "RewardLabel");
			slot.icon = Scenes.Child<UISprite>(slot.gameObject, "Icon");
			slot.todayBG = Scenes.Child<UISprite>(slot.gameObject, "TodayBG");
			slot.otherBG = Scenes.Child<UISprite>(slot.gameObject, "OtherBG");
			slot.receviedLabel = Scenes.Child<UISprite>(slot.gameObject, "Recevied");
			slot.receviedButton = slot.gameObject.AddComponent<UIButton>();
			slots[i] = slot;
		}
		return slots;
	}

	[Fact]
	public void ClaimingTodaysSlotPaysItAndAdvancesTheStreak()
	{
		DateTime now = DateTime.Now, yesterday = now.AddDays(-1);
		// Yesterday's claims only carry over if yesterday had the same year and week. Across a
		// Monday or a new year the streak restarts, and the expected slot becomes day 1.
		bool sameWeek = calendar.GetYear(yesterday) == calendar.GetYear(now) && Week(yesterday) == Week(now);
		int claims = sameWeek ? 2 : 0;
		SaveLastClaim(yesterday, 2);
		CommonUtil.SetDataInt(GameData.GOLD_COUNT, 50);
		Restart();
		RewardReceiveButon[] slots = null;
		StartGame(() => slots = BuildSlots(claims + 1, 200, DailyRewardType.Gold));

		Assert.Equal(DialogType.Reward, DialogRootController.instance.CurrentType());
		// claims is the zero-based index of today's slot. For example, 2 earlier claims in the
		// same week make slot 2, day 3, the only enabled one.
		RewardReceiveButon today = slots[claims];
		Assert.True(today.receviedButton.isEnabled);
		Assert.All(slots.Where(s => s != today), s => Assert.False(s.receviedButton.isEnabled));
		Assert.Equal("第" + CommonUtil.GetChineseNum(claims + 1) + "天", today.dayLabel.text);

		// 50 saved gold plus the 200 reward gives 250. The claim count, year, week and day are all
		// saved as today's.
		today.ReceviedReward();
		Assert.Equal(250, GameData.goldCount);
		Assert.Equal(250, CommonUtil.GetDataInt(GameData.GOLD_COUNT, 0));
		Assert.Equal(claims + 1, CommonUtil.GetDataInt(GameData.LOGIN_COUNT, 0));
		Assert.Equal(calendar.GetYear(now), CommonUtil.GetDataInt(GameData.LOGIN_YEAR, 0));
		Assert.Equal(Week(now), CommonUtil.GetDataInt(GameData.LOGIN_WEEK_OF_YEAR, 0));
		Assert.Equal(Day(now), CommonUtil.GetDataInt(GameData.LOGIN_DAY_OF_WEEK, 0));

		// Having claimed today, the next start opens no Reward dialog, and the gold stays at 250.
		Restart();
		StartGame();
		Assert.Equal(DialogType.None, DialogRootController.instance.CurrentType());
		Assert.Equal(250, GameData.goldCount);
	}

	[Fact]
	public void ANewWeekRestartsTheStreakAtDayOneAndPaysDiamonds()
	{
		// A claim seven days back always falls in another week. The stale count of 5 must not
		// carry over.
		SaveLastClaim(DateTime.Now.AddDays(-7), 5);
		Restart();
		RewardReceiveButon[] slots = null;
		StartGame(() => slots = BuildSlots(1, 20, DailyRewardType.Diamond));

		Assert.Equal(DialogType.Reward, DialogRootController.instance.CurrentType());
		Assert.True(slots[0].receviedButton.isEnabled);
		// The sixth slot is neither claimable nor marked received, even though the old count was
		// 5.
		Assert.False(slots[5].receviedButton.isEnabled);
		Assert.False(slots[5].receviedLabel.gameObject.activeSelf);

		slots[0].ReceviedReward();
		// The diamond reward goes to diamonds, and gold stays at 0. The count restarts at 1.
		Assert.Equal(20, CommonUtil.GetDataInt(GameData.DIAMOND_COUNT, 0));
		Assert.Equal(0, CommonUtil.GetDataInt(GameData.GOLD_COUNT, 0));
		Assert.Equal(1, CommonUtil.GetDataInt(GameData.LOGIN_COUNT, 0));
	}
}
