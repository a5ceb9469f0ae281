/*
 * Shows the selected season's name and its collected-versus-possible star count, and refreshes
 * each label only when the cached season index or star count changes.
 */
using UnityEngine;

public class SeasonInfo : MonoBehaviour {
    public SeasonShowController showController;
    private SeasonData seasonData;

    public UILabel nameLabel;
    public UILabel starCountLabel;
    private int seasonIndex = -1;
    private int starCount = -1;


	// Use this for initialization
	void Start () {
        Update();
	}

    void OnEnable()
    {
        Update();
    }

	// Update is called once per frame
	void Update () {
        // UpdateSeason must run first because it sets seasonData, which UpdateStarCount reads.
        UpdateSeason();
        UpdateStarCount();
	}

    private void UpdateSeason()
    {
        if (seasonIndex != showController.seasonIndex)
        {
            seasonIndex = showController.seasonIndex;

            seasonData = showController.seasonDatas[showController.seasonIndex];

            UpdateNameLabel();
        }
    }
    private void UpdateNameLabel()
    {
        // The displayed season number is the zero-based index plus one, converted by
        // CommonUtil.GetChineseNum.
        nameLabel.text = ("赛季" + CommonUtil.GetChineseNum(seasonData.seasonIndex + 1) + "：" + seasonData.seasonName);
    }
    private void UpdateStarCount()
    {
        if (starCount != seasonData.starCount)
        {
            starCount = seasonData.starCount;

            // The maximum is the level count times GameData.levelTotalStarCount; six levels at
            // three stars each would read, for example, 7/18.
            starCountLabel.text = (seasonData.starCount + "/" + seasonData.levelDatas.Length * GameData.levelTotalStarCount);
        }
    }
}
