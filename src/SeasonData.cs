/*
 * SeasonSaveData holds a season's saved lock flag, stars and levels. SeasonData copies a season's
 * saved lock state and star count from GameData each frame. Once a locked season has enough stars,
 * it saves the unlock under a key such as Season2Lock and asks SeasonShowController to scroll
 * there and play the unlock sequence.
 */
using UnityEngine;

public class SeasonSaveData
{
    public bool isLock;
    public int starCount;
    public LevelSaveData[] levelDatas;
}

public class SeasonData : MonoBehaviour {
    public string seasonName;
    public int seasonIndex;
    public bool isLock;
    public CostInfo unlockCost;
    public int lockNeedStarNum;
    public int starCount;
    public LevelData[] levelDatas;
    public SeasonShowController seasonController;
    public UnLockSeasonButton lockButton;


    private void Start()
    {
        Update();
    }

    private void OnEnable()
    {
        Update();
    }

    private void Update()
    {
        // This early return keeps the unlock check from firing again each frame, because
        // ShowUnLockSeasonAnimation sets this flag.
        if (GameData.isPlayAnimation)
            return ;

        if (GameData.seasonDatas[seasonIndex].isLock)
        {
            if (GameData.allStarCount >= lockNeedStarNum)
            {
                CommonUtil.SetDataBool("Season" + seasonIndex + "Lock", false);

                seasonController.ShowUnLockSeasonAnimation(seasonIndex);
            }
        }

        isLock = GameData.seasonDatas[seasonIndex].isLock;
        starCount = GameData.seasonDatas[seasonIndex].starCount;
    }

    public void StartAnimation()
    {
        lockButton.StartAnimation();
    }
}
