/*
 * Shows the selected level's name, racer count, lap count, map and lock state in the menu, and
 * reads the selection from SeasonShowController each frame. The labels refresh only when the
 * cached season or level index changes, while the map sprite and lock tag are checked every frame.
 * All of this pauses while GameData.isPlayAnimation is set. ShowUnLockAnimation shrinks the lock
 * icon over one second, then hides the lock tag and tells UnLockLevelButton that the animation has
 * ended.
 */
using UnityEngine;

public class LevelInfo : MonoBehaviour {
    public SeasonShowController showController;
    public MenuRootController menuController;

    public UILabel nameLabel;
    public UILabel numberLabel;
    public UILabel otherLabel;
    public GameObject lockTag;
    public GameObject lockIcon;
    public UISprite mapSprite;

    private LevelData levelData;
    public UnLockLevelButton unLockLevelButton;
    /// <summary>
    /// These start at -1 so the first update always differs from the controller's index and fills
    /// the labels.
    /// </summary>
    private int seasionIndex = -1;
    private int levelIndex = -1;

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
        UpdateLevelData();
    }

    private void UpdateLevelData()
    {
        if (GameData.isPlayAnimation)
            return;

        if (levelIndex != showController.levelIndex ||
            seasionIndex != showController.seasonIndex)
        {
            levelIndex = showController.levelIndex;
            seasionIndex = showController.seasonIndex;

            // The first pass always reaches this line because the cached indices start at -1, so
            // levelData is set before the lock checks below read it.
            levelData = showController.SelectedLevel();

            UpdateLabelInfo();
        }

        // In the guide scene the map follows GameData.selectedLevel instead of the controller's
        // selection.
        if (GameData.isInGuideScene)
        {
            if (mapSprite.spriteName != GameData.selectedLevel.levelMap)
                mapSprite.spriteName = GameData.selectedLevel.levelMap;
        }
        else
        {
            UpdateMap();
        }

        // While the menu is in START_LOAD, the lock tag is hidden whatever the level's lock state
        // is.
        if (menuController.currentType() == MenuType.START_LOAD)
        {
            if (lockTag.activeInHierarchy)
            {
                lockTag.SetActive(false);
            }
        }
        else if (levelData.isLock)
        {
            if (!lockTag.activeInHierarchy)
            {
                lockTag.SetActive(true);
            }
            // This restores the icon after ShowUnLockAnimation shrank it to 0.01, so a locked
            // level outside START_LOAD shows a full-size lock.
            if (lockIcon.transform.localScale != Vector3.one)
            {
                lockIcon.transform.localScale = Vector3.one;
            }
        }
        else
        {
            if (lockTag.activeInHierarchy)
            {
                lockTag.SetActive(false);
            }
        }
    }

    private void UpdateLabelInfo()
    {
        nameLabel.text = levelData.levelName;
        numberLabel.text = "车手数 [FFFF00]" + levelData.GetPlayerCount() + "[-]";

        // Classic and Fence show the lap count; Knockout and every other type clear the line.
        switch (levelData.levelType)
        {
            case LevelType.Classic:
            case LevelType.Fence:
                otherLabel.text = "圈数 [FFFF00]" + levelData.lapCount + "[-]";
                break;
            case LevelType.Knockout:
                otherLabel.text = (string.Empty);
                break;
            default:
                otherLabel.text = (string.Empty);
                break;
        }
    }
    private void UpdateMap()
    {
        if (mapSprite.spriteName != levelData.levelMap)
        {
            mapSprite.spriteName = levelData.levelMap;
        }
    }
    public void ShowUnLockAnimation()
    {
        lockIcon.transform.localScale = Vector3.one;
        iTween.ScaleTo(lockIcon, iTween.Hash("x", 0.01f,
                                             "y", 0.01f,
                                             "time", 1f));

        // It fires after one second, the same length as the scale tween, so the tag hides when the
        // shrink ends.
        Invoke("FinishAnimation", 1);
    }

    public void FinishAnimation()
    {
        lockTag.SetActive(false);
        unLockLevelButton.EndAnimation();
    }
}
