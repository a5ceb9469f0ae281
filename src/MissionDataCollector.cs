/// <summary>
/// Keeps static counters of player actions and writes every change to storage through CommonUtil.
/// Each action has a lifetime counter, and all but level passes and motor upgrades also have a
/// daily counter. Until LoadCollectorData runs, every counter is zero, because it is what fills
/// them from storage. When RewardDate's isTodayReward returns true, the daily counters are zeroed
/// and the zeros are saved; otherwise they are restored. Each Collect method adds its count to the
/// relevant fields and saves the new totals at once. MissionData.UpdateExeCount reads the lifetime
/// counters.
/// </summary>
public class MissionDataCollector {

	public static int passLevelCount;

	public static int updateMotorCount;
	
	public static int coinGetCount;

	public static int dailyCoinGetCount;
	
	public static int rollerCount;
	
	public static int dailyRollerCount;
	
	public static int spiralCount;

	public static int dailySpiralCount;
	
	public static int knockedCount;
	
	public static int dailyKnockedCount;
	
	public static int buyPropCount;
	
	public static int dailyBuyPropCount;

	public static void LoadCollectorData()
	{
		// When isTodayReward returns true, the daily counters restart at zero and the zeros are
		// written back. A later load that takes the else branch then reads zero plus whatever was
		// collected since.
		if(RewardDate.sharedInstance().isTodayReward())
		{
			dailyCoinGetCount = 0;
			dailyRollerCount = 0;
			dailySpiralCount = 0;
			dailyKnockedCount = 0;
			dailyBuyPropCount = 0;
			CommonUtil.SetDataInt("DailyCoinGetCount",dailyCoinGetCount);
			CommonUtil.SetDataInt("DailyRollerCount", dailyRollerCount);
			CommonUtil.SetDataInt("DailySpiralCount", dailySpiralCount);
			CommonUtil.SetDataInt("DailyKnockedCount", dailyKnockedCount);
			CommonUtil.SetDataInt("DailyBuyPropCount", dailyBuyPropCount);
		}
		else
		{
			dailyCoinGetCount = CommonUtil.GetDataInt("DailyCoinGetCount",0);
			dailyRollerCount = CommonUtil.GetDataInt("DailyRollerCount",0);
			dailySpiralCount = CommonUtil.GetDataInt("DailySpiralCount",0);
			dailyKnockedCount = CommonUtil.GetDataInt("DailyKnockedCount",0);
			dailyBuyPropCount = CommonUtil.GetDataInt("DailyBuyPropCount",0);
		}

		// Lifetime counters are restored on every load, whichever branch ran above, and default to
		// 0 when a key was never written.
		passLevelCount = CommonUtil.GetDataInt("PassLevelCount",0);
		updateMotorCount = CommonUtil.GetDataInt("UpdateMotorCount",0);
		coinGetCount = CommonUtil.GetDataInt("CoinGetCount",0);
		rollerCount = CommonUtil.GetDataInt("RollerCount",0);
		spiralCount = CommonUtil.GetDataInt("SpiralCount",0);
		knockedCount = CommonUtil.GetDataInt("KnockedCount",0);
		buyPropCount = CommonUtil.GetDataInt("BuyPropCount",0);
	}
	
	public static void CollectPassLevel(int count)
	{
		// Example: with 4 stored, CollectPassLevel(2) leaves passLevelCount at 6 and saves 6 under
		// PassLevelCount.
		passLevelCount += count;
		CommonUtil.SetDataInt("PassLevelCount",passLevelCount);
	}
	
	public static void CollectUpdateMotor(int count)
	{
		updateMotorCount += count;
		CommonUtil.SetDataInt("UpdateMotorCount",updateMotorCount);
	}
	
	public static void CollectCoinGet(int count)
	{
		coinGetCount += count;
		CommonUtil.SetDataInt("CoinGetCount",coinGetCount);
		
		// The daily counter grows by the same amount, so both counters move together until
		// LoadCollectorData resets the daily one.
		dailyCoinGetCount += count;
		CommonUtil.SetDataInt("DailyCoinGetCount", dailyCoinGetCount);
	}
	
	public static void CollectRoller(int count)
	{
		rollerCount += count;
		CommonUtil.SetDataInt("RollerCount", rollerCount);
		
		dailyRollerCount += count;
		CommonUtil.SetDataInt("DailyRollerCount", dailyRollerCount);
	}
	
	public static void CollectSpiral(int count)
	{
		spiralCount += count;
		CommonUtil.SetDataInt("SpiralCount",spiralCount);
		
		dailySpiralCount += count;
		CommonUtil.SetDataInt("DailySpiralCount", dailySpiralCount);
	}
	
	public static void CollectKnocked(int count)
	{
		knockedCount += count;
		CommonUtil.SetDataInt("KnockedCount",knockedCount);
		
		dailyKnockedCount += count;
		CommonUtil.SetDataInt("DailyKnockedCount", dailyKnockedCount);
	}
	
	public static void CollectBuyProp(int count)
	{
		buyPropCount += count;
		CommonUtil.SetDataInt("BuyPropCount", buyPropCount);
		
		dailyBuyPropCount += count;
		CommonUtil.SetDataInt("DailyBuyPropCount", dailyBuyPropCount);
	}
}
