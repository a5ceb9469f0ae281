/*
 * Drives one level's card in the level grid from a LevelData component: name colours, rank cup,
 * new marker, lock panels, type label and stars. Start records the name label's original gradient
 * and sets the name and map once. After that, Update reapplies every section each frame from
 * levelData's fields, which LevelData refreshes from saved progress. Each section changes an
 * object or label only when it differs from the state it should have. The lock text and type label
 * are cached, so their strings are rebuilt only when the source value changes.
 */
using UnityEngine;

public class LevelShowController : MonoBehaviour {
    public LevelData levelData;
    
    public UILabel nameLabel;
    private Color nameLabelTopColor;
    private Color nameLabelBottomColor;
    public GameObject[] cups;
    public GameObject newTag;
    public GameObject newBG;
    public GameObject unLockBottom;
    public UILabel typeLabel;
    /// <summary>
    /// It starts as None so the first UpdateType writes the label; if the level itself is None, the
    /// label keeps its prefab text.
    /// </summary>
    private LevelType levelType = LevelType.None;
    public GameObject[] stars;
    public GameObject lockBottom;
    public UILabel lockLabel;
    /// <summary>
    /// A value of -1 forces the first locked update to build the unlock text.
    /// </summary>
    private int lockNeedStarNum = -1;
    public GameObject lockTag;

    public UISprite mapSprite;

	// Use this for initialization
	void Start () {
        // This must run before the first UpdateName, which may overwrite the gradient with white
        // and grey for a locked level; the recorded colours are what unlocking restores.
        RecordColor();

        InitShow();

        Update();
	}
	
	// Update is called once per frame
	void Update () {
        UpdateName();
        UpdateCups();
        UpdateNew();
        UpdateLock();
        UpdateType();
        UpdateStars();
	}

    private void RecordColor()
    {
        nameLabelTopColor = nameLabel.gradientTop;
        nameLabelBottomColor = nameLabel.gradientBottom;
    }

    private void InitShow()
    {
        // The name and map are set only here, so later changes to levelName or levelMap do not
        // reach this card.
        nameLabel.text = levelData.levelName;

        mapSprite.spriteName = levelData.levelMap;
    }
    private void UpdateName()
    {
        if (levelData.isLock)
        {
            if (nameLabel.gradientTop != Color.white)
            {
                nameLabel.gradientTop = Color.white;
            }
            if (nameLabel.gradientBottom != Color.grey)
            {
                nameLabel.gradientBottom = Color.grey;
            }
        }
        else
        {
            if (nameLabel.gradientTop != nameLabelTopColor)
            {
                nameLabel.gradientTop = nameLabelTopColor;
            }
            if (nameLabel.gradientBottom != nameLabelBottomColor)
            {
                nameLabel.gradientBottom = nameLabelBottomColor;
            }
        }
    }
    private void UpdateCups()
    {
        for (int i = 0; i < cups.Length; ++i)
        {
            // playerRank counts from 1: rank 1 shows cups[0] and rank 3 shows cups[2], while rank
            // 0 or a rank beyond the array hides every cup.
            if (i == levelData.playerRank - 1)
            {
                if (!cups[i].activeInHierarchy)
                {
                    cups[i].SetActive(true);
                }
            }
            else
            {
                if (cups[i].activeInHierarchy)
                {
                    cups[i].SetActive(false);
                }
            }
        }
    }
    private void UpdateNew()
    {
        // The new marker appears only for a level that is unlocked and flagged new.
        if (!levelData.isLock && levelData.isNew)
        {
            if (!newTag.activeInHierarchy)
            {
                newTag.SetActive(true);
            }
            if (!newBG.activeInHierarchy)
            {
                newBG.SetActive(true);
            }
        }
        else
        {
            if (newTag.activeInHierarchy)
            {
                newTag.SetActive(false);
            }
            if (newBG.activeInHierarchy)
            {
                newBG.SetActive(false);
            }
        }
    }
    private void UpdateLock()
    {
        // Exactly one bottom panel shows at a time, and the lock tag follows isLock.
        if (levelData.isLock)
        {
            if (unLockBottom.activeInHierarchy)
            {
                unLockBottom.SetActive(false);
            }
            if (!lockBottom.activeInHierarchy)
            {
                lockBottom.SetActive(true);
            }
            if (lockNeedStarNum != levelData.lockNeedStarNum)
            {
                lockNeedStarNum = levelData.lockNeedStarNum;

                // This is rebuilt only when lockNeedStarNum changes, with the number wrapped in a
                // colour tag.
                lockLabel.text = "需要[FFF000]" + levelData.lockNeedStarNum + "[-]颗星以解锁";
            }
            if (!lockTag.activeInHierarchy)
            {
                lockTag.SetActive(true);
            }
        }
        else
        {
            if (!unLockBottom.activeInHierarchy)
            {
                unLockBottom.SetActive(true);
            }
            if (lockBottom.activeInHierarchy)
            {
                lockBottom.SetActive(false);
            }
            if (lockTag.activeInHierarchy)
            {
                lockTag.SetActive(false);
            }
        }
    }
    private void UpdateType()
    {
        if (levelType == levelData.levelType)
            return;

        levelType = levelData.levelType;

        // Any value outside the three handled types gets the error text.
        switch (levelData.levelType)
        {
            case LevelType.Classic:
                typeLabel.text = "经典竞速";
                break;
            case LevelType.Knockout:
                typeLabel.text = "生存模式";
                break;
            case LevelType.Fence:
                typeLabel.text = "障碍模式";
                break;


            default:
                typeLabel.text = "错误";
                break;
        }
    }

    private void UpdateStars()
    {
        for (int i = 0; i < stars.Length; ++ i)
        {
            // The first starCount stars are shown: with starCount 2 and three star objects,
            // stars[0] and stars[1] are on and stars[2] is off.
            if (i < levelData.starCount)
            {
                if (!stars[i].activeInHierarchy)
                {
                    stars[i].SetActive(true);
                }
            }
            else
            {
                if (stars[i].activeInHierarchy)
                {
                    stars[i].SetActive(false);
                }
            }
        }
    }
}
