/*
 * Shows one of three panels over the game page by activating the board and, through Show, exactly
 * the chosen panel. Pause also disables the manager and hides the tile container, and game over
 * clears IsPlaying. Undoing either is left to the caller. Hide deactivates the board but leaves
 * each panel's own flag as it was, then runs the callback.
 */
using System;
using UnityEngine;

/// <summary>
/// Board over the game page with the pause, level-complete and game-over panels; while it shows the
/// tiles take no taps.
/// </summary>
public class GameBoard : MonoBehaviour
{
    public GameObject PausePanel;
    public GameObject CompletePanel;
    public GameObject GameoverPanel;

    public void SetPause()
    {
        ManagerController.Ins.enabled = false;
        ManagerController.Ins.Contain.gameObject.SetActive(false);
        Show(PausePanel);
    }

    public void SetComplete()
    {
        SoundController.Ins.PlayerSound(SoundController.Ins.FinishSound);
        Show(CompletePanel);
    }

    public void SetGameover()
    {
        ManagerController.Ins.IsPlaying = false;
        SoundController.Ins.PlayerSound(SoundController.Ins.GameoverSound);
        Show(GameoverPanel);
    }

    public void Hide(Action callBack)
    {
        gameObject.SetActive(false);
        callBack();
    }

    private void Show(GameObject panel)
    {
        PausePanel.SetActive(panel == PausePanel);
        CompletePanel.SetActive(panel == CompletePanel);
        GameoverPanel.SetActive(panel == GameoverPanel);
        gameObject.SetActive(true);
    }
}
