/*
 * Shows the current score and high score read from ManagerController and keeps both texts current
 * through its change events. Each score change also briefly pulses the score text. Awake stores
 * the page in the static Instance, so other code can reach it once the object has woken.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GamePage : PagePase
{
    public static GamePage Instance;
    public GameBoard    GameBoard;
    public RectTransform Topbar;
    public Text TxtScore;
    public Text TxtHighScore;
    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        TxtScore.text = string.Format("{0}", ManagerController.Score);
        TxtHighScore.text = string.Format("{0}", ManagerController.HighScore);
        // The score text is set back to scale 0.4 and then tweened to 0.41 and back (2 yoyo loops
        // of 0.2 s), which gives a small 0.4 s pulse on every change.
        ManagerController.OnScoreChanged += () =>
        {
            TxtScore.text = string.Format("{0}", ManagerController.Score);
            TxtScore.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
            TxtScore.transform.DOScale(0.41f, 0.2f).SetLoops(2, LoopType.Yoyo);
        };
        ManagerController.OnHighScoreChanged += () => { TxtHighScore.text = string.Format("{0}", ManagerController.HighScore); };
    }

    public override void ShowPage()
    {
        base.ShowPage();
    }

    public override void HidePage()
    {
        base.HidePage();
    }
}
