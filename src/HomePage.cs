/*
 * Home screen page whose Start records each button's anchored position before MoveButtonIn first
 * runs. MoveButtonIn runs again on every ShowPage. Both move methods only invoke their optional
 * callback when one is given. The more-games handler just activates the MoreGame object.
 */
using System;
using DG.Tweening;
using UnityEngine;

public class HomePage : PagePase
{
    public RectTransform ButtonRate;
    public RectTransform ButtonContinue;
    public RectTransform ButtonShare;
    public RectTransform ButtonSoundOn;
    public RectTransform ButtonPlay;
    public RectTransform BMore;

    /// <summary>
    /// These are filled in Start from anchoredPosition, a Vector2 that is widened to Vector3 with z
    /// set to 0.
    /// </summary>
    private Vector3 _pRate;
    private Vector3 _pContinue;
    private Vector3 _pShare;
    private Vector3 _pSound;
    private Vector3 _pPlay;
    private Vector3 _pMore;

    public MoreGame2 MoreGame;

    void Start()
    {
        _pRate = ButtonRate.anchoredPosition;
        _pContinue = ButtonContinue.anchoredPosition;
        _pShare = ButtonShare.anchoredPosition;
        _pSound = ButtonSoundOn.anchoredPosition;
        _pPlay = ButtonPlay.anchoredPosition;
        _pMore = BMore.anchoredPosition;

        MoveButtonIn();
    }

    public override void ShowPage()
    {
        base.ShowPage();
        MoveButtonIn();
    }

    /// <summary>
    /// callBack defaults to null and is invoked only when non-null, so callers may pass nothing.
    /// </summary>
    public void MoveButtonOut(Action callBack = null)
    {
        if (callBack != null) callBack();
    }

    public void MoveButtonIn(Action callBack = null)
    {
        if (callBack != null) callBack();
    }
    public void OnButtonMoregameClick()
    {
        MoreGame.gameObject.SetActive(true);
    }
    public void OnButtonShareClick()
    {
    }
}
