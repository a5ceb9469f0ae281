/*
 * Sends game analytics to the Umeng SDK. Start initialises the SDK with this component's app key
 * and channel and sets its logging. Static helpers forward item gains, coin gains, purchases, item
 * use, level progress, page views and guide steps. Prices and coin counts given in Diamond or Yuan
 * are multiplied into gold units with CostInfo.DiamondToGold, and for Yuan also
 * CostInfo.YuanToDiamond, before reporting. Page and guide reports come in begin/end pairs chosen
 * by a bool, with each handled enum value mapped to a fixed name so both halves of a pair match.
 */
using UnityEngine;

public class GameAnalytics : MonoBehaviour
{
    /// <summary>
    /// Sent to Umeng as the app key in Start. As a public serialized field, the value set on the
    /// component in the scene replaces this initializer.
    /// </summary>
    public string UMAppKey = "App Key";
    
    /// <summary>
    /// Channel identifier sent together with the app key in Start, read from the component in the
    /// same way.
    /// </summary>
    public string ChannelId = "Channel Id";
    
    /// <summary>
    /// Passed to SetLogEnabled in Start. It defaults to true, so SDK logging stays on unless it is
    /// switched off on the component.
    /// </summary>
    public bool isLogEnable = true;

    /// <summary>
    /// Runs once, when the component is first enabled. The GameObject carrying it must therefore be
    /// active for this initialisation to happen.
    /// </summary>
    void Start()
    {
        Umeng.Analytics.StartWithAppKeyAndChannelId(UMAppKey, ChannelId);
        
        Umeng.Analytics.SetLogEnabled(isLogEnable);
    }
    
    /// <summary>
    /// 道具获取统计
    /// </summary>
    /// <param name="item">道具名称</param>
    /// <param name="amount">道具数量</param>
    public static void PropBonusAnaytics(string item, int amount, CostType type, double price, Umeng.GA.BonusSource source)
    {
        // Reports an item gained, with its price in gold units. Gold prices pass through
        // unchanged, Diamond prices are multiplied by DiamondToGold, and Yuan prices by
        // YuanToDiamond and then DiamondToGold. For example, with YuanToDiamond at 10 and
        // DiamondToGold at 100, a 6 Yuan item is reported at 6000. Any other CostType value
        // matches no case, and nothing is reported.
        switch (type)
        {
            case CostType.Gold:
                Umeng.GA.Bonus(item, amount, price, source);
                break;
            
            case CostType.Diamond:
                Umeng.GA.Bonus(item, amount, price * CostInfo.DiamondToGold, source);
                break;
            
            case CostType.Yuan:
                Umeng.GA.Bonus(item, amount, price * CostInfo.YuanToDiamond * CostInfo.DiamondToGold, source);
                break;
        }
    }
    
    /// <summary>
    /// 金币获取统计
    /// </summary>
    /// <param name="coinCount">金币数量</param>
    public static void CoinBonusAnaytics(int coinCount, CostType type, Umeng.GA.BonusSource source)
    {
        // Applies the same currency conversion to the coin count itself. For example, 5 diamonds
        // with a DiamondToGold of 100 would be reported as 500 coins. The source tag is forwarded
        // unchanged, and unmatched CostType values send nothing.
        switch (type)
        {
            case CostType.Gold:
                Umeng.GA.Bonus(coinCount, source);
                break;
            
            case CostType.Diamond:
                Umeng.GA.Bonus(coinCount * CostInfo.DiamondToGold, source);
                break;
            
            case CostType.Yuan:
                Umeng.GA.Bonus(coinCount * CostInfo.YuanToDiamond * CostInfo.DiamondToGold, source);
                break;
        }
    }
    
    /// <summary>
    /// 基本事件统计
    /// </summary>
    /// <param name="eventId">事件Id</param>
    public static void EventAnaytics(string eventId)
    {
        // Forwards the event id unchanged, with no attributes or count attached.
        Umeng.Analytics.Event(eventId);
    }
    
    /// <summary>
    /// 购买道具统计
    /// </summary>
    /// <param name="item">道具名称</param>
    public static void BuyPropAnaytics(string item, CostType type, double price)
    {
        // Every purchase is reported with quantity 1. Gold and Diamond purchases go through Buy
        // with the price in gold units.
        switch (type)
        {
            case CostType.Gold:
                Umeng.GA.Buy(item, 1, price);
                break;
            
            case CostType.Diamond:
                Umeng.GA.Buy(item, 1, price * CostInfo.DiamondToGold);
                break;
            
            case CostType.Yuan:
                // Yuan purchases go through Pay instead of Buy. The raw Yuan price is passed as
                // the payment amount with PaySource.移动. The same price is then passed again,
                // converted to gold units, as the item's value.
                Umeng.GA.Pay(price, Umeng.GA.PaySource.移动, item, 1, price * CostInfo.YuanToDiamond * CostInfo.DiamondToGold);
                break;
        }
    }
    
    /// <summary>
    /// 使用道具统计
    /// </summary>
    /// <param name="item">道具名称</param>
    public static void UsePropAnaytics(string item, CostType type, double price)
    {        
        // Uses the same conversion as BuyPropAnaytics, but every currency, Yuan included, goes
        // through Use with quantity 1 and the gold-unit price.
        switch (type)
        {
            case CostType.Gold:
                Umeng.GA.Use(item, 1, price);
                break;
            
            case CostType.Diamond:
                Umeng.GA.Use(item, 1, price * CostInfo.DiamondToGold);
                break;
            
            case CostType.Yuan:
                Umeng.GA.Use(item, 1, price * CostInfo.YuanToDiamond * CostInfo.DiamondToGold);
                break;
        }
    }

    /// <summary>
    /// 关卡分析
    /// </summary>
    /// <param name="seasonIndex">赛季号</param>
    /// <param name="levelIndex">关卡号</param>
    /// <param name="isFinish">是否完成</param>
    /// <param name="isFail">是否失败</param>
    public static void LevelAnalytics(int seasonIndex, int levelIndex, bool isFinish, bool isFail)
    {
        // The level id is built as Level_{season}_{level}; season 2, level 5 gives "Level_2_5".
        // The start and end reports must build the same id for one attempt. isFail is read only
        // when isFinish is true: finished and failed reports FailLevel, finished and not failed
        // reports FinishLevel.
        if (isFinish)
        {
            if (isFail)
            {
                Umeng.GA.FailLevel("Level_" + seasonIndex + "_" + levelIndex);
            }
            else
            {
                Umeng.GA.FinishLevel("Level_" + seasonIndex + "_" + levelIndex);
            }
        }
        else
        {
            // When isFinish is false, StartLevel is reported whatever isFail says.
            Umeng.GA.StartLevel("Level_" + seasonIndex + "_" + levelIndex);
        }
    }
    
    /// <summary>
    /// 界面统计
    /// </summary>
    /// <param name="type">统计的界面</param>
    /// <param name="isEnd">是否结束统计该界面</param>
    public static void PageAnalytics(MenuType type, bool isEnd)
    {
        // Each handled MenuType maps to the same Chinese page name in both branches, so a
        // PageBegin and its later PageEnd name one page. Renaming a page in one switch but not the
        // other would leave the pair unmatched. MenuType values not listed in a switch report
        // nothing.
        if (isEnd)
        {
            switch (type)
            {
                case MenuType.MAIN:
                    Umeng.Analytics.PageEnd("主界面");
                    break;
                
                case MenuType.LEVEL:
                    Umeng.Analytics.PageEnd("关卡选择");
                    break;
                
                case MenuType.GARAGE:
                    Umeng.Analytics.PageEnd("车库");
                    break;
                
                case MenuType.MOTOR_UPDATE:
                    Umeng.Analytics.PageEnd("赛车升级");
                    break;
                
                case MenuType.OPTION:
                    Umeng.Analytics.PageEnd("系统选项");
                    break;
                
                case MenuType.STORE:
                    Umeng.Analytics.PageEnd("货币商城");
                    break;
                
                case MenuType.PROP:
                    Umeng.Analytics.PageEnd("道具选择");
                    break;
                
                case MenuType.MISSION:
                    Umeng.Analytics.PageEnd("任务");
                    break;
                
                case MenuType.MOTOR_VIEW:
                    Umeng.Analytics.PageEnd("赛车预览");
                    break;
                
                case MenuType.LEVEL_INFO:
                    Umeng.Analytics.PageEnd("关卡信息");
                    break;
                
                case MenuType.LOTTERY:
                    Umeng.Analytics.PageEnd("抽奖");
                    break;
                
                case MenuType.START_LOAD:
                    Umeng.Analytics.PageEnd("开始加载");
                    break;
                
                case MenuType.WEAPON:
                    Umeng.Analytics.PageEnd("武器选择");
                    break;
                
                // PLAY and BUTTON_PLAY are reported under different page names, so time on each is
                // counted separately.
                case MenuType.PLAY:
                    Umeng.Analytics.PageEnd("重力游戏界面");
                    break;
                
                case MenuType.PAUSE:
                    Umeng.Analytics.PageEnd("游戏暂停");
                    break;
                
                case MenuType.OVER:
                    Umeng.Analytics.PageEnd("游戏结束");
                    break;
                
                case MenuType.COUNT_DOWN:
                    Umeng.Analytics.PageEnd("游戏开始倒计时");
                    break;
                
                case MenuType.BACK_LOAD:
                    Umeng.Analytics.PageEnd("返回菜单加载");
                    break;
                
                case MenuType.GAME_OPTION:
                    Umeng.Analytics.PageEnd("游戏中系统选项");
                    break;
                
                case MenuType.BUTTON_PLAY:
                    Umeng.Analytics.PageEnd("按键游戏界面");
                    break;
                
                case MenuType.DAMAGE:
                    Umeng.Analytics.PageEnd("游戏损坏");
                    break;
                
                case MenuType.KNOCKED:
                    Umeng.Analytics.PageEnd("游戏K.O.");
                    break;
            }
        }
        else
        {
            // Begin branch. Every name here must stay identical, case by case, to the end branch
            // above.
            switch (type)
            {
                case MenuType.MAIN:
                    Umeng.Analytics.PageBegin("主界面");
                    break;
                
                case MenuType.LEVEL:
                    Umeng.Analytics.PageBegin("关卡选择");
                    break;
                
                case MenuType.GARAGE:
                    Umeng.Analytics.PageBegin("车库");
                    break;
                
                case MenuType.MOTOR_UPDATE:
                    Umeng.Analytics.PageBegin("赛车升级");
                    break;
                
                case MenuType.OPTION:
                    Umeng.Analytics.PageBegin("系统选项");
                    break;
                
                case MenuType.STORE:
                    Umeng.Analytics.PageBegin("货币商城");
                    break;
                
                case MenuType.PROP:
                    Umeng.Analytics.PageBegin("道具选择");
                    break;
                
                case MenuType.MISSION:
                    Umeng.Analytics.PageBegin("任务");
                    break;
                
                case MenuType.MOTOR_VIEW:
                    Umeng.Analytics.PageBegin("赛车预览");
                    break;
                
                case MenuType.LEVEL_INFO:
                    Umeng.Analytics.PageBegin("关卡信息");
                    break;
                
                case MenuType.LOTTERY:
                    Umeng.Analytics.PageBegin("抽奖");
                    break;
                
                case MenuType.START_LOAD:
                    Umeng.Analytics.PageBegin("开始加载");
                    break;
                
                case MenuType.WEAPON:
                    Umeng.Analytics.PageBegin("武器选择");
                    break;
                
                case MenuType.PLAY:
                    Umeng.Analytics.PageBegin("重力游戏界面");
                    break;
                
                case MenuType.PAUSE:
                    Umeng.Analytics.PageBegin("游戏暂停");
                    break;
                
                case MenuType.OVER:
                    Umeng.Analytics.PageBegin("游戏结束");
                    break;
                
                case MenuType.COUNT_DOWN:
                    Umeng.Analytics.PageBegin("游戏开始倒计时");
                    break;
                
                case MenuType.BACK_LOAD:
                    Umeng.Analytics.PageBegin("返回菜单加载");
                    break;
                
                case MenuType.GAME_OPTION:
                    Umeng.Analytics.PageBegin("游戏中系统选项");
                    break;
                
                case MenuType.BUTTON_PLAY:
                    Umeng.Analytics.PageBegin("按键游戏界面");
                    break;
                
                case MenuType.DAMAGE:
                    Umeng.Analytics.PageBegin("游戏损坏");
                    break;
                
                case MenuType.KNOCKED:
                    Umeng.Analytics.PageBegin("游戏K.O.");
                    break;
            }
        }
    }

    /// <summary>
    /// 引导关统计
    /// </summary>
    /// <param name="type">关卡步骤</param>
    /// <param name="isFinish">是否结束统计</param>
    public static void GuideLevelAnalytics(GuideType type, bool isFinish)
    {
        // Guide steps are reported as levels rather than pages, each named Guide_Level_ plus a
        // suffix. The suffix does not always copy the enum name: START_SELECT_WEAPON becomes
        // Guide_Level_StartWeapon and END_SELECT_WEAPON becomes Guide_Level_EndWeapon. GuideType
        // values not listed send nothing.
        if (isFinish)
        {
            switch (type)
            {
                case GuideType.START:
                    Umeng.GA.FinishLevel("Guide_Level_Start");
                    break;
                
                case GuideType.TURN_LEFT:
                    Umeng.GA.FinishLevel("Guide_Level_TurnLeft");
                    break;
                
                case GuideType.PRESS_NITRO:
                    Umeng.GA.FinishLevel("Guide_Level_PressNitro");
                    break;
                
                case GuideType.PRESS_BRAKE:
                    Umeng.GA.FinishLevel("Guide_Level_PressBrake");
                    break;
                
                case GuideType.TURN_RIGHT:
                    Umeng.GA.FinishLevel("Guide_Level_TurnRight");
                    break;
                
                case GuideType.ATTACK:
                    Umeng.GA.FinishLevel("Guide_Level_Attack");
                    break;
                
                case GuideType.SHOOT_MISSILE:
                    Umeng.GA.FinishLevel("Guide_Level_ShootMissile");
                    break;
                
                case GuideType.JUMP:
                    Umeng.GA.FinishLevel("Guide_Level_Jump");
                    break;
                
                case GuideType.FINISH:
                    Umeng.GA.FinishLevel("Guide_Level_Finish");
                    break;
                
                case GuideType.CLICK_WEAPON:
                    Umeng.GA.FinishLevel("Guide_Level_ClickWeapon");
                    break;
                
                case GuideType.START_SELECT_WEAPON:
                    Umeng.GA.FinishLevel("Guide_Level_StartWeapon");
                    break;
                
                case GuideType.SELECT_WEAPON:
                    Umeng.GA.FinishLevel("Guide_Level_SelectWeapon");
                    break;
                
                case GuideType.END_SELECT_WEAPON:
                    Umeng.GA.FinishLevel("Guide_Level_EndWeapon");
                    break;
            }
        }
        else
        {
            // Start branch. Each id must equal its finish counterpart above, so that the start and
            // finish reports name the same level.
            switch (type)
            {
                case GuideType.START:
                    Umeng.GA.StartLevel("Guide_Level_Start");
                    break;
                
                case GuideType.TURN_LEFT:
                    Umeng.GA.StartLevel("Guide_Level_TurnLeft");
                    break;
                
                case GuideType.PRESS_NITRO:
                    Umeng.GA.StartLevel("Guide_Level_PressNitro");
                    break;
                
                case GuideType.PRESS_BRAKE:
                    Umeng.GA.StartLevel("Guide_Level_PressBrake");
                    break;
                
                case GuideType.TURN_RIGHT:
                    Umeng.GA.StartLevel("Guide_Level_TurnRight");
                    break;
                
                case GuideType.ATTACK:
                    Umeng.GA.StartLevel("Guide_Level_Attack");
                    break;
                
                case GuideType.SHOOT_MISSILE:
                    Umeng.GA.StartLevel("Guide_Level_ShootMissile");
                    break;
                
                case GuideType.JUMP:
                    Umeng.GA.StartLevel("Guide_Level_Jump");
                    break;
                
                case GuideType.FINISH:
                    Umeng.GA.StartLevel("Guide_Level_Finish");
                    break;
                
                case GuideType.CLICK_WEAPON:
                    Umeng.GA.StartLevel("Guide_Level_ClickWeapon");
                    break;
                
                case GuideType.START_SELECT_WEAPON:
                    Umeng.GA.StartLevel("Guide_Level_StartWeapon");
                    break;
                
                case GuideType.SELECT_WEAPON:
                    Umeng.GA.StartLevel("Guide_Level_SelectWeapon");
                    break;
                
                case GuideType.END_SELECT_WEAPON:
                    Umeng.GA.StartLevel("Guide_Level_EndWeapon");
                    break;
            }
        }
    }
}
