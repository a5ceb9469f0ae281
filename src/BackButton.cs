/*
 * Back button for the menu stack. It is disabled on the MAIN menu, where the main icon shows
 * instead, and enabled on every other menu. A click steps back one menu, and if that lands on PROP
 * while the selected motor is still locked, it jumps on to LEVEL.
 */
using UnityEngine;

public class BackButton : MonoBehaviour {
    public MenuRootController rootController;
    public MotorShowController motorController;
    public GameObject mainIcon;
    private UIButton uiButton;

    void Start()
    {
        uiButton = GetComponent<UIButton>();
        Update();
    }

    void Update()
    {
        if (rootController.currentType() == MenuType.MAIN && uiButton.isEnabled)
        {
            uiButton.isEnabled = false;
            mainIcon.SetActive(true);
        }
        else if (rootController.currentType() != MenuType.MAIN && !uiButton.isEnabled)
        {
            uiButton.isEnabled = true;
            mainIcon.SetActive(false);
        }
    }

    public void OnClick()
    {
        rootController.BackMenu();
        if (motorController.SelectedMotor().isLock && rootController.currentType() == MenuType.PROP)
        {
            rootController.ChangeCurrentType(MenuType.LEVEL);
        }        
    }
}
