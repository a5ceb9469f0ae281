/*
 * Opens the LOTTERY menu and selects its gold or diamond tab by setting the first two toggles
 * opposite each other.
 */
using UnityEngine;

public class LotteryBoardController : MonoBehaviour
{
    public MenuRootController rootController;
    public UIToggle[] toggles;

    void ShowStore()
    {
        rootController.ShowMenu(MenuType.LOTTERY);
    }

    public void ShowGold()
    {
        ShowStore();
        toggles[0].value = false;
        toggles[1].value = true;
    }

    public void ShowDiamond()
    {
        ShowStore();
        toggles[0].value = true;
        toggles[1].value = false;
    }
}
