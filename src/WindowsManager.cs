/*
 * Keeps in-game windows exclusive. Each window calls Show with its own name, which closes every
 * other open window, then freezes the player, frees the mouse and pauses the game. Close reverses
 * that and ends the current interaction. A single isOpen flag records whether a window is up, and
 * the focus and pause callbacks use it to show the menu when nothing is open. Start must run
 * before Show or Close, because both use the cached player references.
 */
using System.Collections;
using UnityEngine;

public class WindowsManager : CustomSingleton<WindowsManager>
{
    private vp_FPPlayerEventHandler playerHandler;
    private vp_FPController playerController;

    /// <summary>
    /// Tracks whether any window is open, not which one.
    /// </summary>
    private bool isOpen = false;

    void Start()
    {
        playerHandler = PlayerManager.Instance.playerHandler;
        playerController = PlayerManager.Instance.Player.GetComponent<vp_FPController>();
    }

    public void Show(string caller)
    {
        // While the mission-failed screen is up, requests from every other window are ignored, so
        // no other window can replace it.
        if (MissionFailedManager.Instance.IsOpen() && caller != "MissionFailed")
        {
            return;
        }

        if (LogManager.Instance.IsOpen() && caller != "Log")
        {
            LogManager.Instance.Close();
        }

        if (OptionsManager.Instance.IsOpen() && caller != "Options")
        {
            OptionsManager.Instance.Close();
        }

        if (StoryScraps.Instance.IsOpen() && caller != "StoryScraps")
        {
            StoryScraps.Instance.Close();
        }

        if (InboxManager.Instance.IsOpen() && caller != "Inbox")
        {
            InboxManager.Instance.Close();
        }

        if (Keyboard.Instance.IsOpen() && caller != "Keyboard")
        {
            Keyboard.Instance.Close();
        }

        if (LairdsComputer.Instance.IsOpen() && caller != "LairdsComputer")
        {
            LairdsComputer.Instance.Close();
        }

        if (ShowHackingPanel.Instance.IsOpen() && caller != "MatchSignalMinigame")
        {
            ShowHackingPanel.Instance.Close();
        }

        if (TasksManager.Instance.IsOpen() && caller != "Task")
        {
            TasksManager.Instance.Close();
        }

        if (QuitToMenuConfirmation.Instance.IsOpen() && caller != "QuitToMenuConfirmation")
        {
            QuitToMenuConfirmation.Instance.Close();
        }

        if (UpgradesManager.Instance.IsOpen() && caller != "Upgrades")
        {
            UpgradesManager.Instance.Close();
        }

        if (MinimapManager.Instance.IsOpen() && caller != "Minimap")
        {
            MinimapManager.Instance.Close();
        }

        if (MenuManager.Instance.IsOpen() && caller != "Menu")
        {
            MenuManager.Instance.Close();
        }

        // The mission-failed screen never freezes the player. Pausing and unlocking the mouse are
        // deferred to the coroutine below.
        if (caller == "MissionFailed")
        {
            StartCoroutine(StopAfter2Seconds());
        }
        else
        {
            if (playerController)
            {
                playerController.SetState("Freeze", true);
            }

            MouseManager.Instance.unlockMouse();
            playerHandler.PauseWrapper.Set.Invoke(true);
        }


        // Set for every accepted caller, including MissionFailed, even though that path pauses
        // later.
        isOpen = true;

        DarkTonic.MasterAudio.MasterAudio.PlaySound("GUI", variationName: "windowOpenClose");
        DarkTonic.MasterAudio.MasterAudio.PauseSoundGroup("Narrator");
    }

    private IEnumerator StopAfter2Seconds()
    {
        // Pauses the game and frees the mouse only after the delay of 1 passed to Utils.GetDelay.
        yield return Utils.GetDelay(1);

        playerHandler.PauseWrapper.Set.Invoke(true);
        MouseManager.Instance.unlockMouse();
    }

    /// <summary>
    /// Does not check isOpen and closes no window itself. It restores mouse lock, player control
    /// and pause state, and ends the active Interactable interaction.
    /// </summary>
    public void Close()
    {
        // Unpausing the whole mixer also resumes the Narrator group paused in Show.
        DarkTonic.MasterAudio.MasterAudio.UnpauseMixer();
        MouseManager.Instance.lockMouse();
        if (playerController)
        {
            playerController.SetState("Freeze", false);
        }

        isOpen = false;

        playerHandler.PauseWrapper.Set.Invoke(false);
        Interactable.InteractionEnd();
        DarkTonic.MasterAudio.MasterAudio.PlaySound("GUI", variationName: "windowOpenClose");
    }

    public bool IsOpen()
    {
        return isOpen;
    }

    void OnApplicationFocus(bool hasFocus)
    {
        // Shows the menu when focus is lost while no window and no mission-failed screen is open.
        if (!hasFocus && !isOpen && !MissionFailedManager.Instance.IsOpen())
        {
            MenuManager.Instance.Show();
        }
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Applies the same rule when the application is paused.
        if (pauseStatus && !isOpen && !MissionFailedManager.Instance.IsOpen())
        {
            MenuManager.Instance.Show();
        }
    }
}
