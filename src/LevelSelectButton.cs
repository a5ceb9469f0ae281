/*
 * One level tile on the season screen. Start uses the level's map sprite as the button image, and
 * Update keeps the button disabled while the season is locked. A click stores the level index in
 * the season show controller before opening LEVEL_INFO, so that menu reads the chosen level.
 */
using UnityEngine;

public class LevelSelectButton : MonoBehaviour {

	public MenuRootController rootController;
	public SeasonShowController showController;
    public SeasonData seasonData;
    public LevelData leveData;
    public UIButton uiButton;

	// Use this for initialization
	void Start () {
        uiButton.normalSprite = leveData.levelMap;
        Update();
	}

    void OnEnable(){
    	Update();
	}

    void Update()
    {
        if(seasonData.isLock)
        {
            if(uiButton.isEnabled)
            {
                uiButton.isEnabled=false;
            }
        }
        else
        {
            if(!uiButton.isEnabled)
            {
                uiButton.isEnabled=true;
            }
        }
    }

	void OnClick()
    {
		showController.levelIndex = leveData.levelIndex;
        rootController.ShowMenu(MenuType.LEVEL_INFO);
	}
}
