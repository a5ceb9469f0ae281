/*
 * On click, switches the menu root to the GARAGE menu.
 */
using UnityEngine;

public class GarageButton : MonoBehaviour {

    public MenuRootController rootController;
	
	void OnClick () {
        rootController.ShowMenu(MenuType.GARAGE);
	}
}
