/*
 * Manages menu navigation as a stack of MenuContainers, with only the top menu visible. ShowMenu
 * pushes a menu, BackMenu pops but never removes the bottom one, ChangeCurrentType replaces the
 * top, and ClearMenu pops down to the bottom. Every visibility change is reported through
 * GameAnalytics.PageAnalytics. Show must run first, because it creates the stack and opens MAIN at
 * its bottom.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class MenuContainer
{
    public MenuType type;
    public GameObject[] menuItems;
}

public class MenuRootController : MonoBehaviour
{


    public MenuContainer[] Menus;
    Stack<MenuContainer> MenuStack;

    public UICamera NGUICamera;
    public LayerMask ClickLayer;
    public LayerMask UnClickLayer;


    public static MenuRootController instance;
    void Start()
    {
        instance = this;
    }
    public void Show()
    {
        InitMenu();
        ShowMenu(MenuType.MAIN);
    }

    void InitMenu()
    {
        MenuStack = new Stack<MenuContainer>();
        for (int i = 0; i < Menus.Length; i++)
        {
            SetMenuActive(Menus[i], false);
        }
    }

    void PreMenu()
    {
        if (MenuStack.Count > 0)
        {
            SetMenuActive(MenuStack.Peek(), false);
        }

    }

    /// <summary>
    /// ShowMenu always switches to ClickLayer. SetUnClickLayer is how callers route input to
    /// UnClickLayer instead.
    /// </summary>
    public void SetClickLayer()
    {
        NGUICamera.eventReceiverMask = ClickLayer;
    }

    public void SetUnClickLayer()
    {
        NGUICamera.eventReceiverMask = UnClickLayer;
    }
    public void ShowMenu(MenuType type)
    {
        SetClickLayer();
        // Asking for the menu already on top does nothing, so the same type is never pushed twice
        // in a row.
        if (currentType() == type)
        {
            //already got to the MenuType ,the previous message is error!

            return;
        }
        for (int i = 0; i < Menus.Length; i++)
        {
            if (Menus[i].type == type)
            {
                PreMenu();
                MenuStack.Push(Menus[i]);
                SetMenuActive(Menus[i], true);
            }
        }
    }

    public void BackMenu()
    {
        // Requiring more than one entry keeps the bottom menu, MAIN after Show, on screen.
        if (MenuStack.Count > 1)
        {
            SetMenuActive(MenuStack.Peek(), false);
            MenuStack.Pop();
            SetMenuActive(MenuStack.Peek(), true);
        }
    }

    public void ChangeCurrentType(MenuType type)
    {
        // Example: with stack MAIN, GARAGE, calling ChangeCurrentType(MOTOR_VIEW) pops GARAGE and
        // pushes MOTOR_VIEW, so BackMenu then returns to MAIN. If the requested type is the one
        // beneath, it is shown again, and ShowMenu returns early because it is already on top.
        if (MenuStack != null && MenuStack.Count > 0)
        {
            if (currentType() == type)
                return;
            SetMenuActive(MenuStack.Peek(), false);
            MenuStack.Pop();
            // The menu beneath is already on the stack but hidden, so it is shown again.
            if (currentType() == type)
                SetMenuActive(MenuStack.Peek(), true);
            ShowMenu(type);
        }
    }

    public MenuType currentType()
    {
        if (MenuStack != null && MenuStack.Count > 0)
        {
            return MenuStack.Peek().type;
        }
        return MenuType.NONE;
    }
    public bool ContainMenuType(MenuType type)
    {
        for (int i = 0; i < Menus.Length; i++)
        {
            if (Menus[i].type == type)
            {
                // Only the first container with this type is checked against the stack.
                return MenuStack.Contains(Menus[i]);
            }
        }
        return false;
    }

    void SetMenuActive(MenuContainer menu, bool isActive)
    {
        for (int i = 0; i < menu.menuItems.Length; i++)
        {
            menu.menuItems[i].SetActive(isActive);
        }

        // The second argument is the inverse of isActive, so hiding a menu passes true.
        GameAnalytics.PageAnalytics(menu.type, !isActive);
    }

    public void ClearMenu()
    {
        if (MenuStack != null)
        {
            // Every menu except the bottom one is popped. A null stack is replaced by a new empty
            // one instead.
            while (MenuStack.Count > 1)
            {
                SetMenuActive(MenuStack.Peek(), false);
                MenuStack.Pop();
            }
        }
        else
        {
            MenuStack = new Stack<MenuContainer>();
        }
    }
}
