// The scene as the Unity scene would hold it: its objects and components with their fields wired, the
// buttons wired to their handlers as the inspector wires them, and the prefabs kept out of the scene.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Built whole in the constructor; afterwards Command turns a typed word into a press on a
/// registered button, a tap on a board cell or extra frames, and Print reads back the texts,
/// sprites and active flags the scripts leave.
/// </summary>
public class Scene
{
    /// <summary>
    /// Buttons in creation order; Command takes the first match, so the three buttons named home
    /// are told apart only by which panel is active.
    /// </summary>
    private readonly List<Button> _buttons = new List<Button>();
    /// <summary>
    /// Popups, each created inactive; they head _layers, so an open popup takes the presses before
    /// the board or a page.
    /// </summary>
    private readonly List<GameObject> _popups = new List<GameObject>();
    // Topmost first: the first one that shows takes the presses.
    private readonly List<GameObject> _layers = new List<GameObject>();
    private readonly HomePage _home;
    private readonly GamePage _game;
    private readonly ManagerController _manager;
    private readonly SoundController _sound;

    public Scene()
    {
        var soundObject = new GameObject("SoundController");
        _sound = soundObject.AddComponent<SoundController>();
        _sound.BgSound = soundObject.AddComponent<AudioSource>();
        _sound.BgSound.clip = new AudioClip { name = "music", length = 120 };
        _sound.BgSound.loop = true;
        _sound.AudioSources = new List<AudioSource>();
        for (int i = 0; i < 3; i++)
        {
            var source = soundObject.AddComponent<AudioSource>();
            source.playOnAwake = false;
            _sound.AudioSources.Add(source);
        }
        _sound.BirdSoundsClip = Enumerable.Range(0, 9).Select(i => new AudioClip { name = "bird" + i, length = 1 }).ToList();
        _sound.ClickSound = new AudioClip { name = "click", length = 0.2f };
        _sound.BadSound = new AudioClip { name = "bad", length = 0.3f };
        _sound.FinishSound = new AudioClip { name = "finish", length = 2 };
        _sound.GameoverSound = new AudioClip { name = "gameover", length = 2 };
        _sound.RandomSound = new AudioClip { name = "random", length = 0.5f };
        _sound.GoodSound = new AudioClip { name = "good", length = 0.5f };
        // Both fields of each pair hold one sprite, so Print shows on or off by its name whichever
        // field was assigned.
        _sound.ImgOn = _sound.ImgSoundOn = new Sprite { name = "on" };
        _sound.ImgOff = _sound.ImgSoundOff = new Sprite { name = "off" };

        var managerObject = new GameObject("ManagerController");
        _manager = managerObject.AddComponent<ManagerController>();
        // Print shows the tiles only while this container is active; GameBoard.SetPause
        // deactivates it.
        _manager.Contain = new GameObject("Contain").transform;
        _manager.SpriteCharaters = new List<CharaterSprites>();
        _manager.Points = new List<Point>();
        _manager.ItemPrefab = ItemPrefab();
        _manager.CharacterPrefab = Prefab("Charater").AddComponent<Charater>();
        // Charater fetches its Image with GetComponent, so every object carrying Charater, here
        // and in ItemPrefab, gets one.
        _manager.CharacterPrefab.gameObject.AddComponent<Image>();
        _manager.LightPrefab = Prefab("MyLightning").AddComponent<MyLightning>();
        _manager.BreakEffect = Prefab("BreakEffect").AddComponent<BreakEffect>();

        var pageManager = new GameObject("PageManager").AddComponent<PageManager>();
        _home = Page<HomePage>("HomePage");
        _game = Page<GamePage>("GamePage");
        pageManager.HomePage = _home;
        pageManager.GamePage = _game;
        _manager.HomePage = _home.gameObject;

        Transform home = _home.transform;
        _home.ButtonPlay = AddButton(home, "play", () => _manager.ButtonHomePlayClick());
        _home.ButtonContinue = AddButton(home, "continue", () => _manager.ButtonHomeContinueClick());
        _home.ButtonRate = AddButton(home, "rate", () => _manager.ButtonRateClick());
        _home.ButtonShare = AddButton(home, "share", () => _home.OnButtonShareClick());
        _home.ButtonSoundOn = AddButton(home, "sound", () => _sound.ButtonSoundClick());
        _home.BMore = AddButton(home, "more", () => _home.OnButtonMoregameClick());
        // Print reads the home sound state from this Image, which starts on the on sprite.
        _sound.ImgHomeView = _home.ButtonSoundOn.GetComponent<Image>();
        _sound.ImgHomeView.sprite = _sound.ImgSoundOn;

        _game.TxtScore = Add<Text>(_game.transform, "TxtScore");
        _game.TxtHighScore = Add<Text>(_game.transform, "TxtHighScore");
        _game.Topbar = (RectTransform)Add(_game.transform, "Topbar");
        Transform topbar = _game.Topbar;
        AddButton(topbar, "pause", () => _manager.ButtonPauseClick());
        AddButton(topbar, "search", () => _manager.ButtonSearchClick());
        AddButton(topbar, "swap", () => _manager.ButtonSwapClick());
        // Same handler as the home sound button, but its own Image, which Print reads on the game
        // page.
        _sound.ImgView = AddButton(topbar, "sound", () => _sound.ButtonSoundClick()).GetComponent<Image>();
        _sound.ImgView.sprite = _sound.ImgOn;
        _manager.LevelView = Add<Text>(topbar, "LevelView");
        _manager.SearchView = Add<Text>(topbar, "SearchView");
        _manager.RandomeView = Add<Text>(topbar, "RandomeView");
        _manager.IconVideoSearchView = Add(topbar, "IconVideoSearchView").gameObject;
        _manager.IconVideoRandomView = Add(topbar, "IconVideoRandomView").gameObject;
        _manager.TimeProgess = Add<Image>(topbar, "TimeProgess");

        _game.GameBoard = Add<GameBoard>(_game.transform, "GameBoard");
        Transform board = _game.GameBoard.transform;
        // Starting inactive, the board shows no panel and its layer is skipped by Command until a
        // panel is shown.
        _game.GameBoard.gameObject.SetActive(false);
        // A panel's buttons answer only while both the board and that panel are active.
        _game.GameBoard.PausePanel = Add(board, "pause").gameObject;
        AddButton(_game.GameBoard.PausePanel.transform, "continue", () => _manager.ButtonContinue());
        AddButton(_game.GameBoard.PausePanel.transform, "home", () => _manager.ButtonHomeClick());
        _game.GameBoard.CompletePanel = Add(board, "complete").gameObject;
        AddButton(_game.GameBoard.CompletePanel.transform, "next", () => _manager.ButtonNextClick());
        AddButton(_game.GameBoard.CompletePanel.transform, "home", () => _manager.ButtonHomeClick());
        _game.GameBoard.GameoverPanel = Add(board, "gameover").gameObject;
        AddButton(_game.GameBoard.GameoverPanel.transform, "replay", () => _manager.ButtonReplayClick());
        AddButton(_game.GameBoard.GameoverPanel.transform, "home", () => _manager.ButtonHomeClick());

        _home.MoreGame = Popup("more games").AddComponent<MoreGame2>();
        AddButton(_home.MoreGame.transform, "close", () => _home.MoreGame.gameObject.SetActive(false));
        _manager.goVideoSearch = VideoPanel("hint video", false);
        _manager.goVideoSwap = VideoPanel("shuffle video", true);
        // AddRange copies the popups made so far, so every Popup call must come before it. The
        // board precedes the game page, so after pause only its panel buttons answer and search
        // gives cannot.
        _layers.AddRange(_popups);
        _layers.Add(_game.GameBoard.gameObject);
        _layers.Add(_game.gameObject);
        _layers.Add(_home.gameObject);

        new GameObject("API").AddComponent<API>();
    }

    // A button's name, tap ROW COL or wait SECONDS; false when it can't be done now.
    public bool Command(string[] words)
    {
        int row, col;
        float seconds;
        // A malformed tap or wait falls through to the button search, which finds no button named
        // tap or wait and returns false.
        if (words[0] == "tap" && words.Length == 3 && int.TryParse(words[1], out row) && int.TryParse(words[2], out col))
        {
            // x grows with the column and y falls with the row, both offset by _center: with item
            // sizes 100 and 120 and _center (350, -300), tap 2 3 clicks (-50, 60).
            Player.Click(new Vector2(_manager._itemSizeX * col - _manager._center.x, -_manager._itemSizeY * row - _manager._center.y));
            return true;
        }
        // Invariant culture, so 0.5 means half a second on any machine; Program then runs one more
        // second, so wait 2 advances three before the print.
        if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        {
            Program.RunSeconds(seconds);
            return true;
        }
        GameObject layer = _layers.FirstOrDefault(l => l.activeInHierarchy);
        // The button must be active and under the top layer; while a popup is open the home page's
        // buttons are out of reach.
        Button button = _buttons.FirstOrDefault(b => b.gameObject.name == words[0] && b.gameObject.activeInHierarchy && IsUnder(b.transform, layer));
        if (button == null)
            return false;
        button.onClick.Invoke();
        return true;
    }

    public void Print()
    {
        string open = string.Join(", ", _popups.Where(popup => popup.activeSelf).Select(popup => popup.name));
        // While the home page is active only its sound state and open popups print.
        if (_home.gameObject.activeSelf)
        {
            Console.WriteLine("== home | Sound " + _sound.ImgHomeView.sprite.name + (open.Length > 0 ? " | open: " + open : ""));
            return;
        }
        GameBoard board = _game.GameBoard;
        // Hide leaves the panels' own flags on, so the board's flag is checked too.
        string panel = new[] { board.PausePanel, board.CompletePanel, board.GameoverPanel }.Where(p => board.gameObject.activeSelf && p.activeSelf).Select(p => " | board: " + p.name).FirstOrDefault();
        Console.WriteLine("== game" + panel + (open.Length > 0 ? " | open: " + open : ""));
        Console.WriteLine(string.Format("{0} | Score {1} | Best {2} | Hint {3} | Shuffle {4} | Time {5:0.0}% | Sound {6}, music {7}",
            _manager.LevelView.text, _game.TxtScore.text, _game.TxtHighScore.text, Count(_manager.SearchView, _manager.IconVideoSearchView),
            Count(_manager.RandomeView, _manager.IconVideoRandomView), _manager.TimeProgess.fillAmount * 100, _sound.ImgView.sprite.name,
            _sound.BgSound.isPlaying ? "playing" : "stopped"));
        if (_manager.Items == null)
            return;
        if (!_manager.Contain.gameObject.activeSelf)
        {
            Console.WriteLine("(tiles hidden)");
            return;
        }
        for (int row = 0; row < _manager.Items.GetLength(0); row++)
        {
            var cells = new List<string>();
            for (int col = 0; col < _manager.Items.GetLength(1); col++)
            {
                Item item = _manager.Items[row, col];
                // An empty cell prints a dot, else Loai with a star while the picture winks,
                // right-aligned in three characters: Loai 7 winking gives " 7*".
                cells.Add((item == null ? "." : item.Loai + (item.Charater.State == CharaterStates.Liec ? "*" : "")).PadLeft(3));
            }
            Console.WriteLine(string.Join(" ", cells));
        }
    }

    private static string Count(Text text, GameObject videoIcon)
    {
        // Empty text with the icon on gives "- (video)".
        return (text.text.Length > 0 ? text.text : "-") + (videoIcon.activeSelf ? " (video)" : "");
    }

    private static bool IsUnder(Transform transform, GameObject layer)
    {
        // Starts at the transform itself, so a layer counts as under itself.
        for (; transform != null; transform = transform.parent)
        {
            if (transform.gameObject == layer)
                return true;
        }
        return false;
    }

    private static Transform Add(Transform parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent;
        return child.transform;
    }

    private static T Add<T>(Transform parent, string name) where T : Component, new()
    {
        return Add(parent, name).gameObject.AddComponent<T>();
    }

    /// <summary>
    /// The Image carries the sound buttons' sprites; registering in _buttons is what lets Command
    /// press it.
    /// </summary>
    private RectTransform AddButton(Transform parent, string name, Action onClick)
    {
        var button = Add<Button>(parent, name);
        button.gameObject.AddComponent<Image>();
        if (onClick != null)
            button.onClick.AddListener(onClick);
        _buttons.Add(button);
        return (RectTransform)button.transform;
    }

    private static T Page<T>(string name) where T : PagePase, new()
    {
        var page = new GameObject(name).AddComponent<T>();
        page.Canvas = page.gameObject.AddComponent<CanvasGroup>();
        return page;
    }

    private GameObject Popup(string name)
    {
        var popup = new GameObject(name);
        popup.SetActive(false);
        popup.AddComponent<PopupController>();
        _popups.Add(popup);
        return popup;
    }

    private Transform VideoPanel(string name, bool isSwap)
    {
        var video = Popup(name).AddComponent<UIVideo>();
        video.isSwap = isSwap;
        video.btnYes = AddButton(video.transform, "yes", null).GetComponent<Button>();
        video.btnNo = AddButton(video.transform, "no", null).GetComponent<Button>();
        return video.transform;
    }

    // Prefabs are built inactive, so they stay out of the scene.
    private static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        prefab.SetActive(false);
        return prefab;
    }

    private static Item ItemPrefab()
    {
        GameObject prefab = Prefab("Item");
        // The picture sits two levels down: Item, then Root, then Charater.
        prefab.tag = "Player";
        prefab.AddComponent<Image>();
        var item = prefab.AddComponent<Item>();
        item.Collider = prefab.AddComponent<BoxCollider2D>();
        item.FlashAni = prefab.AddComponent<Animator>();
        item.P = new Point(0, 0);
        item.Root = Add(prefab.transform, "Root");
        item.Charater = Add<Charater>(item.Root, "Charater");
        item.Charater.gameObject.AddComponent<Image>();
        return item;
    }
}
