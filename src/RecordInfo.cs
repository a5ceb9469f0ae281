/*
 * Shows the type, description, rank stars, rank or time text and best time of the level selected
 * in SeasonShowController. Update reloads the level whenever the selected season or level index
 * changes. Each part then compares a cached value with the level's value and rewrites its widgets
 * only on a change. The caches start at -1 and -0.1, so the first pass refreshes. UpdateLevelData
 * must run first, since the other steps read levelData.
 */
using UnityEngine;

public class RecordInfo : MonoBehaviour {

    public SeasonShowController showController;
    public UILabel typeLabel;
    public UILabel infoLabel;
    LevelType levelType;

    public UILabel starsInfoLabel;
    public UILabel recordTimeLabel;
    public GameObject[] stars;

    LevelData levelData;
    float recordTime = -0.1f;
    int playRank =-1;
    int seasionIndex =-1, levelIndex =-1;

    // Use this for initialization
    void Start ()
    {
        Update();
    }

    void OnEnable()
    {
        Update();
    }

    // Update is called once per frame
    void Update ()
    {
        UpdateLevelData();
        UpdateType();
        UpdateStarsInfo();
        UpdateRecordTime();
    }

    void UpdateLevelData()
    {
        if (levelIndex != showController.levelIndex || seasionIndex != showController.seasonIndex)
        {
            levelIndex = showController.levelIndex;
            seasionIndex = showController.seasonIndex;

            levelData = showController.SelectedLevel();
            // Resetting the cached rank forces UpdateStarsInfo to run for the new level, even if
            // its rank matches the previous one.
            playRank = -1;

            // This fills or empties the text. UpdateStarsInfo then runs in the same Update and,
            // for non-Fence levels, hides the text or replaces it with the rank.
            UpdateStarsInfoLabel();
        }
    }

    void UpdateType()
    {
        // The labels are rewritten only when the type differs from the cached one.
        if (levelType == levelData.levelType)
            return;

        levelType = levelData.levelType;

        string type="";
        string info="";

        switch (levelData.levelType)
        {
            case LevelType.Classic:
                type = "经典竞速";
                info = "以最快速度甩开对手到达终点！";
                break;
            case LevelType.Knockout:
                type = "生存模式";
                info = "倒计时结束前击败所有对手获得第一名！";
                break;
            case LevelType.Fence:
                type = "障碍模式";
                info = "以最短的时间躲避赛道上的所有障碍到达终点！";
                break;
            default:
                type = "错误";
                info = "错误";
                break;
        }

        typeLabel.text = type;
        infoLabel.text = info;
    }

    void UpdateStarsInfo()
    {
        if (playRank != levelData.playerRank)
        {
            playRank = levelData.playerRank;

            UpdateStars();

            // Fence levels keep the position-time list from UpdateStarsInfoLabel; other types show
            // a rank only for ranks 1 to 3.
            if (levelData.levelType != LevelType.Fence)
            {
                if (levelData.playerRank <= 0 || levelData.playerRank > 3)
                {
                    if (starsInfoLabel.gameObject.activeInHierarchy)
                        starsInfoLabel.gameObject.SetActive(false);
                }
                else
                {
                    if (!starsInfoLabel.gameObject.activeInHierarchy)
                        starsInfoLabel.gameObject.SetActive(true);
                    starsInfoLabel.text = "第" + CommonUtil.GetChineseNum(levelData.playerRank) + "名";
                }
            }
        }
    }

    public void UpdateStarsInfoLabel()
    {
        string text = string.Empty;
        if (levelData.levelType == LevelType.Fence)
        {
            // One entry per positionTimes element, each pairing a placing with its formatted time.
            for (int i = 0; i < levelData.positionTimes.Length; i++)
            {
                text = text + "第" + CommonUtil.GetChineseNum(i + 1) + "名 " + CommonUtil.GetFormatTime(levelData.positionTimes[i]) + " ";
            }
        }

        if (!starsInfoLabel.gameObject.activeInHierarchy)
            starsInfoLabel.gameObject.SetActive(true);

        starsInfoLabel.text = text;
    }

    void UpdateStars()
    {
        if (levelData.playerRank <= 0 || levelData.playerRank > 3)
        {
            for (int i = 0; i < stars.Length; i++)
            {
                if (stars[i].activeInHierarchy)
                    stars[i].SetActive(false);
            }
        }
        else
        {
            for (int i = 0; i < stars.Length; i++)
            {
                // With three stars, rank 1 shows indices 0–2, rank 2 shows 0–1 and rank 3 shows
                // only 0.
                if (i <= stars.Length - levelData.playerRank)
                {
                    if (!stars[i].activeInHierarchy)
                        stars[i].SetActive(true);
                }
                else
                {
                    if (stars[i].activeInHierarchy)
                        stars[i].SetActive(false);
                }
            }
        }
    }

    void UpdateRecordTime()
    {
        if (recordTime != levelData.recordTime)
        {
            recordTime = levelData.recordTime;
            // A record time of exactly 0 hides the label.
            if (levelData.recordTime == 0f)
            {
                if (recordTimeLabel.gameObject.activeInHierarchy)
                    recordTimeLabel.gameObject.SetActive(false);
            }
            else
            {
                if (!recordTimeLabel.gameObject.activeInHierarchy)
                    recordTimeLabel.gameObject.SetActive(true);
                // The [FFFF00] and [-] tags colour the time yellow in the label's markup.
                recordTimeLabel.text = "最佳记录 " + "[FFFF00]" + CommonUtil.GetFormatTime(levelData.recordTime) + "[-]";
            }
        }
    }
}
