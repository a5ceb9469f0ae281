/*
 * Opens the store menu and selects one of its three tabs by setting exactly one toggle true: index
 * 0 for diamonds, 1 for gold and 2 for bundles.
 */
using UnityEngine;

public class StoreBoardController : MonoBehaviour
{
	public MenuRootController rootController;
	public UIToggle[] toggles;
	
	private void ShowStore()
	{
		rootController.ShowMenu(MenuType.STORE);
	}
	
	public void ShowGold()
	{
		ShowStore();
		
		toggles[0].value = false;
		toggles[1].value = true;
		toggles[2].value = false;
	}
	
	public void ShowDiamond()
	{
		ShowStore();
		
		toggles[0].value = true;
		toggles[1].value = false;
		toggles[2].value = false;
	}
	
	
	public void ShowSpree()
	{
		ShowStore();
		
		toggles[0].value = false;
		toggles[1].value = false;
		toggles[2].value = true;
	}
}
