/*
 * Tracks weekly login rewards through a lazily created shared instance. InitDate must run first.
 * It reads the saved year, week of year and Monday-based weekday of the last claim, and computes
 * the same values for now. A reward is available when any saved value is below the current one,
 * and the login count restarts at 0 in a new year or week. After SetRewardCount has set the amount
 * and type, receivedTodayReward adds one to the count, saves the current date parts and credits
 * diamonds or gold.
 */
using System.Globalization;
using System;

public class RewardDate
{
    private static RewardDate rewardDate;
    private GregorianCalendar gc;

    private int loginYear;
    private int currentYear;

    private int loginWeekOfYear;
    private int currentWeekOfYear;

    private int loginDayOfWeek;
    private int currentDayOfWeek;

    private int loginCount;
    private int rewardCount;
    private DailyRewardType rewardType;

    public RewardDate()
    {
        
    }

    /// <summary>
    /// Creates the instance on the first call and returns the same one afterwards.
    /// </summary>
    public static RewardDate sharedInstance()
    {
        if (rewardDate == null)
        {
            rewardDate = new RewardDate();
        }

        return rewardDate;
    }

    public void InitDate()
    {
        gc = new GregorianCalendar();

        InitYear();
        InitWeekOfYear();
        InitDayOfWeek();
        InitLoginCount();
    }

    private void InitYear()
    {
        loginYear = CommonUtil.GetDataInt("LoginYear", 0);
        currentYear = gc.GetYear(DateTime.Now);
    }

    private void InitWeekOfYear()
    {
        loginWeekOfYear = CommonUtil.GetDataInt("LoginWeekOfYear", 0);
        // Weeks start on Monday, and under CalendarWeekRule.FirstDay week 1 is the week that
        // contains January 1.
        currentWeekOfYear = gc.GetWeekOfYear(DateTime.Now, CalendarWeekRule.FirstDay, DayOfWeek.Monday);
    }

    private void InitDayOfWeek()
    {
        loginDayOfWeek = CommonUtil.GetDataInt("LoginDayOfWeek", 0);
        DayOfWeek currentDayofWeef = gc.GetDayOfWeek(DateTime.Now);
        // Maps Monday through Sunday to 1 through 7, so comparisons follow a Monday-start week,
        // whereas the DayOfWeek enum puts Sunday first at 0.
        switch (currentDayofWeef)
        {
            case DayOfWeek.Monday:
                currentDayOfWeek = 1;
                break;
            case DayOfWeek.Tuesday:
                currentDayOfWeek = 2;
                break;
            case DayOfWeek.Wednesday:
                currentDayOfWeek = 3;
                break;
            case DayOfWeek.Thursday:
                currentDayOfWeek = 4;
                break;
            case DayOfWeek.Friday:
                currentDayOfWeek = 5;
                break;
            case DayOfWeek.Saturday:
                currentDayOfWeek = 6;
                break;
            case DayOfWeek.Sunday:
                currentDayOfWeek = 7;
                break;
            default:
                currentDayOfWeek = 0;
                break;
        }
    }

    private void InitLoginCount() 
    {
        // For example, a saved week 10 and a current week 11 in the same year restart the count at
        // 0. A saved week that still equals the current week reads the saved count.
        if (loginYear < currentYear || loginWeekOfYear < currentWeekOfYear)
        {
            loginCount = 0;
        }
        else {
            loginCount = CommonUtil.GetDataInt("LoginCount", 0);
        }
    }

    public bool isTodayReward()
    {
        // Keys that are missing read as 0, so the first launch always has a reward. For example, a
        // claim on weekday 3 of the current week and today being weekday 4 give true; a second
        // check on the same day gives false.
        if (loginYear < currentYear || loginWeekOfYear < currentWeekOfYear || loginDayOfWeek < currentDayOfWeek)
        {
            return true;
        }

        return false;
    }

    public int getLoginCount()
    {
        return loginCount;
    }

    public void SetRewardCount(int rewardCount, DailyRewardType type)
    {
        this.rewardCount = rewardCount;
        this.rewardType = type;
    }

    public void receivedTodayReward()
    {
        // Recomputes the count before adding one, so the first claim in a new week counts as 1.
        InitLoginCount();

        loginCount += 1;
        CommonUtil.SetDataInt("LoginCount", loginCount);

        loginYear = currentYear;
        CommonUtil.SetDataInt("LoginYear", loginYear);

        loginWeekOfYear = currentWeekOfYear;
        CommonUtil.SetDataInt("LoginWeekOfYear", loginWeekOfYear);

        loginDayOfWeek = currentDayOfWeek;
        CommonUtil.SetDataInt("LoginDayOfWeek", loginDayOfWeek);

        // Reward types other than Diamond and Gold still record the claim but credit nothing.
        switch (rewardType)
        {
            case DailyRewardType.Diamond:
                GameData.diamondCount = CommonUtil.GetDataInt("DiamondCount", 0) + rewardCount;
                CommonUtil.SetDataInt("DiamondCount", GameData.diamondCount);
                break;
            case DailyRewardType.Gold:
                GameData.goldCount = CommonUtil.GetDataInt("GoldCount", 0) + rewardCount;
                CommonUtil.SetDataInt("GoldCount", GameData.goldCount);
                break;
            default:
                break;
        }
        // Every type other than Diamond is reported as Gold.
        GameAnalytics.CoinBonusAnaytics(rewardCount, rewardType == DailyRewardType.Diamond ? CostType.Diamond : CostType.Gold, Umeng.GA.BonusSource.Login);
    }
}
