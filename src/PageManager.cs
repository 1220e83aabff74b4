/*
 * Keeps one page visible at a time: Start shows the home page and hides the game page, and Show
 * hides the current page before showing the next one.
 */
using UnityEngine;

public class PageManager : MonoBehaviour
{
    public static PageManager Instance;

    public HomePage HomePage;
    public GamePage GamePage;

    private PagePase _curPage;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        _curPage = HomePage;
        _curPage.gameObject.SetActive(true);
        if (GamePage.gameObject.activeInHierarchy)
        {
            GamePage.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Relies on Instance being set in Awake, so it cannot be called earlier.
    /// </summary>
    public static void ShowPage(PagePase page)
    {
        Instance.Show(page);
    }

    public void Show(PagePase page)
    {
        _curPage.HidePage();
        _curPage = page;
        page.ShowPage();
    }
}
