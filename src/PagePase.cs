using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class PagePase : MonoBehaviour
{
    public CanvasGroup Canvas;

    public virtual void ShowPage()
    {
        gameObject.SetActive(true);
        // A hide fade still running is killed, so it cannot deactivate the page now shown. Alpha
        // is reset to 0 so every show fades in from fully transparent.
        Canvas.DOKill();
        Canvas.alpha = 0;
        Canvas.DOFade(1, 0.3f);
    }

    public virtual void HidePage()
    {
        // The page is deactivated only after its 0.3 second fade finishes, unless it is shown
        // again first.
        Canvas.DOFade(0, 0.3f).OnComplete(() => { gameObject.SetActive(false); });
    }
}
