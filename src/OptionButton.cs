/*
 * Opens the in-game option menu during play and the menu option screen otherwise.
 */
using UnityEngine;

public class OptionButton : MonoBehaviour 
{
	public MenuRootController rootController;

	void OnClick()
	{
		if(GameData.isStartToPlay)
		{
			rootController.ShowMenu(MenuType.GAME_OPTION);
		}
		else
		{
			rootController.ShowMenu(MenuType.OPTION);
		}
	}	
}
