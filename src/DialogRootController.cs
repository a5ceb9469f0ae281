/*
 * Keeps a stack of open dialogs, where each DialogContainer pairs a DialogType with the objects
 * that make it up. ShowDialog hides the current top dialog, shows the requested one and pushes it.
 * CloseDialog pops the top and shows the one beneath; when the stack empties, it gives input back
 * to MenuLayer and resumes a running game. While any dialog is open, NGUICamera only sends events
 * to DialogLayer, and Update restores that mask every frame GameData.isShowDialog is set. Show
 * must run before ShowDialog, CurrentType or CloseDialog, because InitDialog creates the stack.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class DialogContainer
{
    public DialogType type;
    public GameObject[] dialogItems;
}

public class DialogRootController : MonoBehaviour
{


    public DialogContainer[] Dialogs;
    Stack<DialogContainer> DialogStack;

    public UICamera NGUICamera;
    public LayerMask MenuLayer;
    public LayerMask DialogLayer;

    /// <summary>
    /// Static access point for other code, assigned in Start.
    /// </summary>
    public static DialogRootController instance;

    /// <summary>
    /// Mirrors whether the BuyWait dialog is visible; SetDialogActive keeps it current. Escape is
    /// ignored while it is set.
    /// </summary>
    private bool isShowBuyWaiting = false;

    bool hasInited = false;
    void Start()
    {
        hasInited = false;
        isShowBuyWaiting = false;
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        if (MenuUIManager.isLoadUIFinished)
        {
            // Escape opens Exit only after menus have loaded, outside loading, play, animations, a
            // buy wait and the menu guide. ShowDialog ignores the request if Exit is already on
            // top.
            if (Input.GetKeyDown(KeyCode.Escape) && MenuRootController.instance.currentType() != MenuType.START_LOAD
                && !GameData.isStartToPlay && !GameData.isPlayAnimation && !this.isShowBuyWaiting && !GameData.isShowMenuGuide)
            {
                ShowDialog(DialogType.Exit);
            }
        }

        if (GameData.isShowDialog)
        {
            // The mask is forced back each frame, so clicks cannot reach menus behind an open
            // dialog if other code, such as MenuRootController.SetClickLayer, has switched it.
            if (NGUICamera.eventReceiverMask != DialogLayer)
                NGUICamera.eventReceiverMask = DialogLayer;
        }
    }

    public void Show(bool isFromGame)
    {
        // On first entry the guide tip wins; the daily reward only shows when it is due and no
        // game has started.
        InitDialog();
        if (GameData.isFirstIntoGame)
        {
            ShowDialog(DialogType.GuideTip);
        }
        else if (RewardDate.sharedInstance().isTodayReward() && !GameData.isStartToPlay)
        {
            ShowDialog(DialogType.Reward);
        }
    }

    void InitDialog()
    {
        // The guard makes repeated Show calls keep the existing stack and the dialogs already
        // open.
        if (hasInited) return;
        DialogStack = new Stack<DialogContainer>();
        for (int i = 0; i < Dialogs.Length; i++)
        {
            SetDialogActive(Dialogs[i], false);
        }
        hasInited = true;
    }

    void PreDialog()
    {
        if (DialogStack.Count > 0)
        {
            SetDialogActive(DialogStack.Peek(), false);
        }

    }

    public void ShowDialog(DialogType type)
    {
        NGUICamera.eventReceiverMask = DialogLayer;
        // A request for the type already on top returns early, but the mask above has already been
        // set to DialogLayer.
        if (DialogStack.Count >= 1)
        {
            if (DialogStack.Peek().type == type)
            {
                return;
            }
        }
        // Every container whose type matches is shown and pushed. If two share a type, the first
        // is hidden again by PreDialog when the second is pushed.
        for (int i = 0; i < Dialogs.Length; i++)
        {
            if (Dialogs[i].type == type)
            {
                PreDialog();
                SetDialogActive(Dialogs[i], true);
                DialogStack.Push(Dialogs[i]);
            }
        }
        GameData.isShowDialog = true;
        // Opening a dialog during play pauses the game; CloseDialog resumes it once the last
        // dialog is closed.
        if (GameData.isStartToPlay)
        {
            PlayExeMessage.instance.OnlyPauseGame();
        }
    }
    /// <summary>
    /// the current dialog type
    /// </summary>
    public DialogType CurrentType()
    {
        if (DialogStack.Count > 0)
        {
            return DialogStack.Peek().type;
        }
        return DialogType.None;
    }

    public void CloseDialog()
    {
        if (DialogStack.Count > 0)
        {
            SetDialogActive(DialogStack.Peek(), false);
            DialogStack.Pop();
            // The last dialog has closed, so input returns to the menus.
            if (DialogStack.Count == 0)
            {
                NGUICamera.eventReceiverMask = MenuLayer;
                GameData.isShowDialog = false;
                if (GameData.isStartToPlay)
                {
                    PlayExeMessage.instance.OnlyResumGame();
                }
            }
            else
            {
                // The dialog beneath was hidden by PreDialog when it was covered, so it is shown
                // again here.
                SetDialogActive(DialogStack.Peek(), true);
                GameData.isShowDialog = true;
            }
        }
    }

    void SetDialogActive(DialogContainer dialog, bool isActive)
    {
        // Only BuyWait updates the flag, and it is set on both show and hide.
        if (dialog.type == DialogType.BuyWait)
        {
            this.isShowBuyWaiting = isActive;
        }
        for (int i = 0; i < dialog.dialogItems.Length; i++)
        {
            dialog.dialogItems[i].SetActive(isActive);
        }
    }

    public void ExitGame()
    {
        Application.Quit();
    }
}
