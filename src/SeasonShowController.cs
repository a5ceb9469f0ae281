/*
 * Owns the menu's current season and level selection and scrolls a SpringPanel pager between
 * season pages. Explicit calls (ShowSeason, next, previous, ToNextLevel) set the index and move
 * the panel's target. Update instead notices target changes made by dragging or centring and
 * derives the index from the target's x position. Every season selection is stored in
 * GameData.seasonShowIndex and saved, and other menu components read seasonIndex, levelIndex and
 * seasonDatas from here. ShowUnLockSeasonAnimation sets GameData.isPlayAnimation, scrolls to the
 * unlocked season and, when the spring finishes, hands over to that season's own animation.
 */
using UnityEngine;

public class SeasonShowController : MonoBehaviour {
    public int seasonIndex = 0;
    public int levelIndex = 0;
    public SeasonData[] seasonDatas;
    public SpringPanel springPanel;
    public UICenterOnChild centerOnChild;
    public GameObject leftButton;
    public GameObject rightButton;
    private Vector3 target = Vector3.zero;

	// Use this for initialization
	void Start () {
        // This restores the last season shown, as saved by RecordSelectedSeason.
        ShowSeason(GameData.seasonShowIndex);
        Update();
	}

    void OnEnable()
    {
    }
	
	// Update is called once per frame
	void Update () {
        // Only x is compared; after ShowToTaget both targets match, so explicit moves do not
        // derive the index a second time.
        if (target.x != springPanel.target.x)
        {
            target = springPanel.target;
            UpdateSeasonIndex();
        }

        UpdateLeftRightButton();
    }

    public LevelData SelectedLevel()
    {
        return seasonDatas[seasonIndex].levelDatas[levelIndex];
    }

    public SeasonData SelectedSeason()
    {
        return seasonDatas[seasonIndex];
    }

    public bool hasNextLevel()
    {
        // The limits assume six seasons of six levels, so only season 5, level 5 and beyond has no
        // next level.
        if (seasonIndex >= 5 && levelIndex >= 5)
        {
            return false;
        }

        return true;
    }

    public void ToNextLevel()
    {
        if (GameData.isPlayAnimation)
            return;

        // Example: level 5 of season 2 moves to level 0 of season 3; at season 5, level 5 nothing
        // changes, but the panel is still re-targeted.
        if (levelIndex >= 5)
        {
            if (seasonIndex < 5)
            {
                ++seasonIndex;
                levelIndex = 0;
            }
        }
        else
        {
            ++levelIndex;
        }

        ShowSeason(seasonIndex);
    }

    public bool isSelectedSeasonLock()
    {
        return seasonDatas[seasonIndex].isLock;
    }

    private void UpdateSeasonIndex()
    {
        for (int i = 0; i < seasonDatas.Length; ++ i)
        {
            // seasonDatas[1].x serves as the page spacing, so at least two seasons are needed.
            // Example: with a spacing of 640 and season 2 at x 1280, the index becomes 2 when
            // target.x lies strictly between -1600 and -960.
            if (target.x > -(seasonDatas[i].transform.localPosition.x + seasonDatas[1].transform.localPosition.x / 2))
            {
                if (target.x < -(seasonDatas[i].transform.localPosition.x - seasonDatas[1].transform.localPosition.x / 2))
                {
                    seasonIndex = i;

                    RecordSelectedSeason();
                }
            }
        }
    }

    public void ShowSeason(int index)
    {
        seasonIndex = index;

        ShowToTaget();
    }

    public void ShowNextSeason()
    {
        if (seasonIndex >= seasonDatas.Length - 1)
        {
            return;
        }

        ++ seasonIndex;
        ShowToTaget();
    }

    public void ShowPreSeason()
    {
        if (seasonIndex <= 0)
        {
            return;
        }

        -- seasonIndex;
        ShowToTaget();
    }

    private void ShowToTaget()
    {
        // Disabling first and re-enabling after the new target is set makes the spring start again
        // toward it.
        if (springPanel.enabled)
        {
            springPanel.enabled = false;
        }

        // Negating the page's local x scrolls the content so that page sits at the panel origin; a
        // season at x 1280 gives target -1280.
        target = new Vector3(-seasonDatas[seasonIndex].transform.localPosition.x, 0, 0);
        springPanel.target = target;
        springPanel.enabled = true;

        RecordSelectedSeason();
    }

    private void UpdateLeftRightButton()
    {
        if (seasonIndex <= 0)
        {
            if (leftButton.activeInHierarchy)
            {
                leftButton.SetActive(false);
            }
            if (!rightButton.activeInHierarchy)
            {
                rightButton.SetActive(true);
            }
        }
        else if (seasonIndex >= seasonDatas.Length-1)
        {
            if (!leftButton.activeInHierarchy)
            {
                leftButton.SetActive(true);
            }
            if (rightButton.activeInHierarchy)
            {
                rightButton.SetActive(false);
            }
        }
        else
        {
            if (!leftButton.activeInHierarchy)
            {
                leftButton.SetActive(true);
            }
            if (!rightButton.activeInHierarchy)
            {
                rightButton.SetActive(true);
            }
        }
    }

    private void RecordSelectedSeason()
    {
        GameData.seasonShowIndex = seasonIndex;
        CommonUtil.SetDataInt("SeasonShowIndex", seasonIndex);

        // The scroll sound plays on every recorded selection, including the ones derived in
        // Update.
        SoundManager.instance.PlayScorllView();
    }

    public void ShowUnLockSeasonAnimation(int index)
    {
        GameData.isPlayAnimation = true;
        // Centring is turned off so it cannot choose a different target while the scroll to the
        // unlocked season runs.
        centerOnChild.enabled = false;

        seasonIndex = index;

        if (springPanel.enabled)
        {
            springPanel.enabled = false;
        }

        target = new Vector3(-seasonDatas[seasonIndex].transform.localPosition.x, 0, 0);
        springPanel.target = target;
        // The handler is added here and removed in EndUnLockSeason, so it runs for this one scroll
        // only.
        springPanel.onFinished += EndUnLockSeason;
        springPanel.enabled = true;

        RecordSelectedSeason();
    }

    public void EndUnLockSeason()
    {
        centerOnChild.enabled = true;
        springPanel.onFinished -= EndUnLockSeason;

        seasonDatas[seasonIndex].StartAnimation();
    }
}
