/*
 * Runs a grid tile-matching game. The player clicks two tiles of the same type, and if a path of
 * at most three straight segments through empty cells joins them, both tiles are removed, a
 * lightning line is drawn along the path and the remaining tiles slide according to the level's
 * move pattern. The grid Items keeps an empty border ring so paths can route around the outside of
 * the tiles. CheckTwoPoint fills the shared Points list with the path's corners, and CreateLine
 * then draws them. After each removal MoveMap compacts the board and calls CheckWin, which ends
 * the level or reshuffles when no pair can be joined. Around this loop sit a countdown timer,
 * stored hint and shuffle counters, score and high score, and board save and load through
 * PlayerPrefs; board sizes and time limits are chosen by level, and Firebase Remote Config can
 * override the time limits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System;
using System.Linq;
using Firebase.RemoteConfig;

/// <summary>
/// Scene controller reached by other scripts through Ins, which Awake assigns, so a later instance
/// replaces an earlier one.
/// </summary>
public class ManagerController : MonoBehaviour
{
    /// <summary>
    /// Raised by the Level setter with the new value on every assignment, even when the value is
    /// unchanged.
    /// </summary>
    public static Action<int> OnLevelChanged;
    public static ManagerController Ins;
    /// <summary>
    /// When true, Awake loads the character sprite sets into SpriteCharaters.
    /// </summary>
    public bool IsShowBirdFly = true;
    public Transform Contain;
    public Text LevelView;
    public GameObject HomePage;
    public List<CharaterSprites> SpriteCharaters;
    public MyLightning LightPrefab;
    public Charater CharacterPrefab;
    public BreakEffect BreakEffect;
    public Item ItemPrefab;
    /// <summary>
    /// Grid indexed [row, column], where a null cell is empty. Row 0, the last row, column 0 and
    /// the last column are never filled with tiles, so matching paths can run around the outside of
    /// the board.
    /// </summary>
    public Item[,] Items;
    public int NumRow = 8;
    public int NumColl = 8;
    /// <summary>
    /// Half the grid's extent, subtracted from cell coordinates so the board is centred on the
    /// origin. It is recomputed whenever NumRow or NumColl change in CreateNewGame or LoadData.
    /// </summary>
    public Vector3 _center;
    private Vector2 _tempPos;
    private Vector2 _mousePos;
    /// <summary>
    /// Cell spacing in world units. Awake overwrites both values with 0.84 whatever the inspector
    /// holds.
    /// </summary>
    public float _itemSizeX;
    public float _itemSizeY;
    /// <summary>
    /// Corners of the last path found by CheckTwoPoint with draw set, in order from the first tile
    /// to the second. CreateLine draws one segment between each consecutive pair.
    /// </summary>
    public List<Point> Points;
    /// <summary>
    /// Guards RandomMap so that overlapping shuffle calls do not start a second pass of swaps while
    /// one is already animating.
    /// </summary>
    private bool _isSwaping;
    /// <summary>
    /// First tile picked by the player; null when nothing is selected.
    /// </summary>
    public Item SelectedItem1;
    public Item SelectedItem2;
    /// <summary>
    /// Tile under the most recent click.
    /// </summary>
    public Item SelectedItem;
    /// <summary>
    /// The pair found by the most recent successful CheckCanEat. The search button highlights it,
    /// and RemoveHint clears it.
    /// </summary>
    public Item Hint1;
    public Item Hint2;
    /// <summary>
    /// Tiles left on the board. It drops by two per match and is recounted from the saved matrix in
    /// LoadData; CheckWin ends the level when it reaches zero or below.
    /// </summary>
    public int NumItem;
    /// <summary>
    /// Set to Level % 9 and used by MoveMap to choose the compaction; 0 leaves the tiles where they
    /// are.
    /// </summary>
    public int MoveType;
    private int _level;

    public int Level
    {
        get
        {
            return _level;
        }

        set
        {
            _level = value;
            if (OnLevelChanged != null)
                OnLevelChanged(_level);
        }
    }

    /// <summary>
    /// Hint charges stored in PlayerPrefs, starting at 3 when no value is stored. Assigning writes
    /// through to PlayerPrefs and refreshes the counter label and the video icon.
    /// </summary>
    public int NumSearch
    {
        get
        {
            return PlayerPrefs.GetInt("nSearch", 3);
        }
        set
        {
            PlayerPrefs.SetInt("nSearch", value);
            UpdateSearch(value);
        }
    }
    /// <summary>
    /// Shuffle charges, with the same storage and default of 3 as NumSearch.
    /// </summary>
    public int NumRandom
    {
        get
        {
            return PlayerPrefs.GetInt("nRandom", 3);
        }
        set
        {
            PlayerPrefs.SetInt("nRandom", value);
            UpdateNumRandom(value);
        }
    }

    /// <summary>
    /// A count of zero shows an empty label. At zero or below the video icon appears, offering more
    /// charges.
    /// </summary>
    private void UpdateSearch(int value)
    {
        SearchView.text = value == 0 ? string.Empty : value.ToString();
        IconVideoSearchView.SetActive(value <= 0);
    }

    private void UpdateNumRandom(int value)
    {
        RandomeView.text = value == 0 ? string.Empty : value.ToString();
        IconVideoRandomView.SetActive(value <= 0);
    }


    /// <summary>
    /// Time limit used by SetMapInfor for levels 0 and 1; 175 until a remote value is saved.
    /// </summary>
    public static int GetPikachuClassic_time1()
    {
        return PlayerPrefs.GetInt("mPikachuClassic_time1", 175);
    }

    public static void SetPikachuClassic_time1(int value)
    {
        PlayerPrefs.SetInt("mPikachuClassic_time1", value);
    }

    /// <summary>
    /// Time limit used by SetMapInfor for level 2 and beyond; 350 until a remote value is saved.
    /// </summary>
    public static int GetPikachuClassic_time2()
    {
        return PlayerPrefs.GetInt("mPikachuClassic_time2", 350);
    }

    public static void SetPikachuClassic_time2(int value)
    {
        PlayerPrefs.SetInt("mPikachuClassic_time2", value);
    }

    /// <summary>
    /// Set to true after the search button shows a hint. It blocks another search until the next
    /// click on the board clears it.
    /// </summary>
    public bool IsSuggestion = false;
    /// <summary>
    /// Seconds allowed for the level; the level is lost when _curTime, the seconds elapsed, reaches
    /// this value.
    /// </summary>
    private float _maxTime;
    private float _curTime;

    /// <summary>
    /// IsPlaying gates the timer and input in Update. IsPlay marks a board that is still in
    /// progress, so going home or quitting saves it.
    /// </summary>
    public bool IsPlaying = false;
    public bool IsPlay = false;
    public Image TimeProgess;
    public Text SearchView;
    public Text RandomeView;
    public GameObject IconVideoSearchView;
    public GameObject IconVideoRandomView;

    public static Action OnScoreChanged;
    public static Action OnHighScoreChanged;

    /// <summary>
    /// Score is static, so it carries across levels and is zeroed only by CreateNewGame with reset.
    /// </summary>
    private static int _score = 0;

    /// <summary>
    /// Setting Score notifies listeners. When the new score passes HighScore, HighScore is raised
    /// to match and saved to PlayerPrefs straight away.
    /// </summary>
    public static int Score
    {
        get
        {
            return _score;
        }
        set
        {
            _score = value;
            if (OnScoreChanged != null)
                OnScoreChanged();
            if (Score > HighScore)
            {
                HighScore = Score;
                OnHighScoreChanged();
                PlayerPrefs.SetInt("HighScore", HighScore);
            }
        }
    }

    /// <summary>
    /// Loaded from PlayerPrefs in Awake, and written back by the Score setter and on quit.
    /// </summary>
    public static int HighScore;
    private Vector2 _tempPosMove;
    /// <summary>
    /// Cell coordinates picked by GetRandomItem; they are kept in fields rather than locals.
    /// </summary>
    private int r;
    private int c;

    public int GetHighScore()
    {
        return PlayerPrefs.GetInt("HighScore");
    }


    /// <summary>
    /// Sets up the singleton, the tile sprite sets, the cell size and the saved high score. It then
    /// registers Remote Config handlers: one supplies defaults for the two time limits, and one
    /// parses fetched values as integers and saves them to PlayerPrefs, where SetMapInfor reads
    /// them for the next board. int.Parse throws if a fetched value is not an integer. UpdateBoost
    /// finally shows the stored hint and shuffle counts.
    /// </summary>
    void Awake()
    {
        Ins = this;
        if (IsShowBirdFly)
        {
            LoadCharaters();
        }
        _itemSizeX = 0.84f;
        _itemSizeY = 0.84f;
        HighScore = GetHighScore();

        API.OnFetchCompleted += () =>
        {
            SetPikachuClassic_time1(int.Parse(FirebaseRemoteConfig.GetValue("PikachuClassic_time1").StringValue));
            SetPikachuClassic_time2(int.Parse(FirebaseRemoteConfig.GetValue("PikachuClassic_time2").StringValue));
        };
        API.OnSetDefault += (defaults) =>
        {
            defaults.Add("PikachuClassic_time1", 175);
            defaults.Add("PikachuClassic_time2", 350);
        };
        UpdateBoost();
    }

    /// <summary>
    /// Per-frame timer and input handling, skipped while any popup is open or while the GameBoard
    /// overlay is active.
    /// </summary>
    void Update()
    {
        if (PopupController.NumPopup > 0)
            return;
        if (IsPlaying && GamePage.Instance.GameBoard.gameObject.activeInHierarchy == false)
        {
            UpdateTime();
            if (Input.GetMouseButtonDown(0))
            {
                // Any click on the board lets the search button be used again.
                IsSuggestion = false;
                _mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // A ray with zero direction returns the collider under the clicked point; only
                // objects tagged "Player" count as tiles.
                RaycastHit2D hit = Physics2D.Raycast(_mousePos, Vector2.zero);
                if (hit.collider != null && hit.collider.tag == "Player")
                {
                    RemoveHint();
                    SelectedItem = hit.collider.GetComponent<Item>();
                    // Selection works in steps. The first tile is selected, clicking it again
                    // deselects it, a tile of another type moves the selection, and a tile of the
                    // same type attempts a match.
                    if (SelectedItem1 == null)
                    {
                        SelectedItem1 = SelectedItem;
                        SelectedItem1.Select();
                        SoundController.Ins.PlayerSound(SoundController.Ins.ClickSound);
                    }
                    else if (SelectedItem == SelectedItem1)
                    {
                        SelectedItem1.Deselect();
                        SelectedItem1 = null;
                        SoundController.Ins.PlayerSound(SoundController.Ins.ClickSound);
                    }
                    else
                    {
                        if (SelectedItem.Loai == SelectedItem1.Loai)
                        {
                            SelectedItem2 = SelectedItem;
                            SelectedItem1.Deselect();
                            SelectedItem2.Deselect();
                            // draw is true so that Points holds the path CreateLine draws right
                            // after. Any later CheckTwoPoint call, including the one inside
                            // CheckCanEat from CheckWin, clears the list.
                            if (CheckTwoPoint(SelectedItem1.P, SelectedItem2.P, true))
                            {
                                
                                NumItem -= 2;
                                CreateLine();
                                SelectedItem1.EatItem();
                                SelectedItem2.EatItem();
                                // The cells are nulled before MoveMap starts because the
                                // compaction passes fill null cells with tiles from further along
                                // the row or column.
                                Items[SelectedItem1.P.Row, SelectedItem1.P.Col] = null;
                                Items[SelectedItem2.P.Row, SelectedItem2.P.Col] = null;
                                StartCoroutine(MoveMap());
                                SoundController.Ins.PlayerSound(SoundController.Ins.ClickSound);
                                SoundController.Ins.PlayerSound(SoundController.Ins.GoodSound);
                                Score += 2;
                                // Each match gives back time. ScoreTime is reset to MaxScoreTime
                                // and a sixth of it is taken off elapsed time, so with the default
                                // 10 the bar regains about 1.67 seconds, never going below zero
                                // elapsed.
                                ScoreTime = MaxScoreTime;
                                _curTime -= ScoreTime / 6;
                                if (_curTime < 0)
                                    _curTime = 0;
                            }
                            else
                            {
                                SoundController.Ins.PlayerSound(SoundController.Ins.BadSound);
                            }
                            // The selection is cleared after both outcomes, so the next click
                            // starts a fresh pair.
                            SelectedItem1 = null;
                            SelectedItem2 = null;
                            SelectedItem = null;
                        }
                        else
                        {
                            SoundController.Ins.PlayerSound(SoundController.Ins.ClickSound);
                            SelectedItem1.Deselect();
                            SelectedItem1 = SelectedItem;
                            SelectedItem1.Select();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Builds sprite sets from every sprite under Resources "character/item". The first half of the
    /// array is read as pairs of Bay frames, and the second half as the matching LiecMat frames.
    /// With 8 sprites (half is 4), i = 0 gives Bay {0, 1} and LiecMat {4, 5, 5}, and i = 2 gives
    /// Bay {2, 3} and LiecMat {6, 7, 7}: two sets, each repeating its second LiecMat frame.
    /// </summary>
    public void LoadCharaters()
    {
        SpriteCharaters.Clear();
        Sprite[] tex = Resources.LoadAll<Sprite>("character/item");
        for (int i = 0; i < tex.Length / 2; i += 2)
        {
            SpriteCharaters.Add(new CharaterSprites()
            {
                Bay = new List<Sprite>() { tex[i], tex[i + 1] },
                LiecMat = new List<Sprite>() { tex[i + tex.Length / 2], tex[i + 1 + tex.Length / 2], tex[i + 1 + tex.Length / 2] }
            });
        }
    }

    /// <summary>
    /// Builds a fresh board for the current Level. SetMapInfor picks the size and time limit, old
    /// tiles go back to the pool, and every inner cell gets a tile, with types dealt in matching
    /// multiples. reset also zeroes Score and refreshes the counter labels; the Next button passes
    /// false to keep the score.
    /// </summary>
    public void CreateNewGame(bool reset = false)
    {
        Contain.gameObject.SetActive(true);
        
        if (reset)
        {
            Score = 0;
            SearchView.text = NumSearch == 0 ? string.Empty : NumSearch.ToString();
            RandomeView.text = NumRandom == 0 ? string.Empty : NumRandom.ToString();
        }
        LevelView.text = "Level " + (Level + 1);
        // Level 0 and every ninth level after it get MoveType 0, meaning no compaction.
        MoveType = Level % 9;
        _curTime = 0;
        // This must run before the grid is allocated because it sets NumRow and NumColl.
        SetMapInfor();        
        IsPlaying = true;
        RecycleAllItem();
        Items = new Item[NumRow, NumColl];
        // Example for 11 rows by 12 columns at 0.84: _center is (4.62, -4.2), so column 1 sits at
        // x = -3.78 and column 10 at 3.78, while row 1 sits at y = 3.36 and row 9 at -3.36.
        _center.x = (NumColl - 1) * _itemSizeX / 2f;
        _center.y = -(NumRow - 1) * _itemSizeY / 2f;
        // Inner cells are shared out four per type, and leftover pairs go to types 0, 2 and so on.
        // For 11 x 12 there are 90 inner cells: 22 types of 4 use 88, and the 2 left over give
        // type 0 six copies. For 11 x 18, the 144 cells give 36 types of exactly 4.
        int length = (NumRow - 2) * (NumColl - 2);
        int numChar = length / 4;
        int[] arrChar = new int[numChar];
        for (int i = 0; i < numChar; i++)
        {
            arrChar[i] = 4;
        }
        for (int i = 0; i < length - numChar * 4; i += 2)
        {
            arrChar[i] += 2;
        }
        // The border ring stays empty so that paths can pass around the tiles.
        for (int i = 0; i < NumColl; i++)
        {
            Items[0, i] = null;
            Items[NumRow - 1, i] = null;
        }
        for (int i = 1; i < NumRow - 1; i++)
        {
            Items[i, 0] = null;
            Items[i, NumColl - 1] = null;
        }
        for (int i = 1; i < NumRow - 1; i++)
        {
            for (int j = 1; j < NumColl - 1; j++)
            {
                Item cell = ItemPrefab.Spawn(Contain);
                Items[i, j] = cell;
                cell.P.Row = i;
                cell.P.Col = j;
                _tempPos.x = _itemSizeX * j - _center.x;
                _tempPos.y = -_itemSizeY * i - _center.y;
                cell.transform.position = _tempPos;
                int loai;
                // Draws random types until one with copies left turns up. Because the counts add
                // up to the number of inner cells, the last cell still finds one.
                do
                {
                    loai = UnityEngine.Random.Range(0, numChar);
                } while (arrChar[loai] == 0);
                arrChar[loai]--;
                cell.InitItem(loai);
                cell.Root.localScale = Vector2.zero;
                // Each tile grows in over 0.3 s, with later rows starting slightly later (row 9
                // waits 0.09 s).
                cell.Root.DOScale(Vector3.one, 0.3f).SetDelay(i / 100f);
            }
        }
        NumItem = (NumRow - 2) * (NumColl - 2);
        // A freshly dealt board with no joinable pair is shuffled at once through CheckWin.
        CheckWin();
        IsPlay = true;
    }
    /// <summary>
    /// Check can destroy theo chieu ngang
    /// </summary>
    public bool CheckHorizontal(int col1, int col2, int row, bool draw)
    {
        // Only the cells strictly between the two columns are tested, so the endpoints may be
        // occupied by the tiles being matched, and adjacent columns pass with nothing to check. On
        // success with draw set, the two ends are recorded.
        int min = Mathf.Min(col1, col2);
        int max = Mathf.Max(col1, col2);
        for (int coll = min + 1; coll < max; coll++)
        {
            if (Items[row, coll] != null)
            {
                return false;
            }
        }
        if (draw)
        {
            Points.Add(new Point(row, col1));
            Points.Add(new Point(row, col2));
        }
        return true;
    }
    /// <summary>
    /// Check can destory theo chieu doc
    /// </summary>
    public bool CheckVertical(int row1, int row2, int coll, bool draw)
    {
        // Same test as CheckHorizontal, run along a column.
        int min = Mathf.Min(row1, row2);
        int max = Mathf.Max(row1, row2);
        for (int row = min + 1; row < max; row++)
        {
            if (Items[row, coll] != null)
            {
                return false;
            }
        }
        if (draw)
        {

            Points.Add(new Point(row1, coll));
            Points.Add(new Point(row2, coll));
        }
        return true;
    }

    /// <summary>
    /// Tests the two routes with one bend. The first has its corner at (p1.Row, p2.Col), reached
    /// along p1's row and then along p2's column; the second has its corner at (p2.Row, p1.Col).
    /// The corner cell must be empty, and the legs are tested without drawing so only the three
    /// corners of the winning route are added. Returns 1 when a route exists and -1 when none does.
    /// </summary>
    public int CheckRect(Point p1, Point p2, bool draw)
    {
        if (Items[p1.Row, p2.Col] == null)
        {
            if (CheckHorizontal(p1.Col, p2.Col, p1.Row, false))
            {
                if (CheckVertical(p1.Row, p2.Row, p2.Col, false))
                {
                    if (draw)
                    {
                        Points.Add(new Point(p1.Row, p1.Col));
                        Points.Add(new Point(p1.Row, p2.Col));
                        Points.Add(new Point(p2.Row, p2.Col));
                    }

                    return 1;
                }
            }
        }

        if (Items[p2.Row, p1.Col] == null)
        {
            if (CheckVertical(p1.Row, p2.Row, p1.Col, false))
            {
                if (CheckHorizontal(p1.Col, p2.Col, p2.Row, false))
                {
                    if (draw)
                    {
                        Points.Add(new Point(p1.Row, p1.Col));
                        Points.Add(new Point(p2.Row, p1.Col));
                        Points.Add(new Point(p2.Row, p2.Col));
                    }

                    return 1;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Finds three-segment routes. It walks outward from p1 in each of the four directions through
    /// empty cells, stops at the first tile, and tries a one-bend route (CheckRect) from each empty
    /// cell to p2. The walk can reach the border ring, which is how routes leave the tile area.
    /// When drawing, p1 is put in front of the three corners CheckRect added, giving four points
    /// and three segments.
    /// </summary>
    public int CheckThree(Point p1, Point p2, bool draw)
    {
        // kiem tra ben trai
        for (int c = p1.Col - 1; c >= 0; c--)
        {
            // Check xem có block hay không
            if (Items[p1.Row, c] == null)
            {
                // The loop already stops at the first tile, so this straight-line test passes for
                // every empty cell the walk reaches.
                if (CheckHorizontal(p1.Col, c, p1.Row, false))
                    // Call check rect với c
                    if (CheckRect(new Point(p1.Row, c), p2, draw) != -1)
                    {
                        if (draw)
                        {
                            Points.Insert(0, new Point(p1.Row, p1.Col));
                        }
                        return 1;
                    }
            }
            else
            {
                break;
            }
        }
        // kiem tra ben phai
        for (int c = p1.Col + 1; c < NumColl; c++)
        {
            // Check xem có block hay không
            if (Items[p1.Row, c] == null)
            {
                if (CheckHorizontal(p1.Col, c, p1.Row, false))
                    // Call check rect với c
                    if (CheckRect(new Point(p1.Row, c), p2, draw) != -1)
                    {
                        if (draw)
                        {
                            Points.Insert(0, new Point(p1.Row, p1.Col));
                        }
                        return 1;
                    }
            }
            else
            {
                break;
            }
        }
        // kiem tra phia tren
        for (int r = p1.Row - 1; r >= 0; r--)
        {
            // The upward and downward walks mirror the left and right ones, along p1's column.
            if (Items[r, p1.Col] == null)
            {
                if (CheckVertical(p1.Row, r, p1.Col, false))
                    if (CheckRect(new Point(r, p1.Col), p2, draw) != -1)
                    {
                        if (draw)
                        {
                            Points.Insert(0, new Point(p1.Row, p1.Col));
                        }
                        return 1;
                    }
            }
            else
            {
                break;
            }
        }
        // kiem tra phia duoi
        for (int r = p1.Row + 1; r < NumRow; r++)
        {
            if (Items[r, p1.Col] == null)
            {
                if (CheckVertical(p1.Row, r, p1.Col, false))
                    if (CheckRect(new Point(r, p1.Col), p2, draw) != -1)
                    {
                        if (draw)
                        {
                            Points.Insert(0, new Point(p1.Row, p1.Col));
                        }
                        return 1;
                    }
            }
            else
            {
                break;
            }
        }
        return -1;
    }

    /// <summary>
    /// Check can destroy theo 3 chieu
    /// </summary>
    public bool CheckTwoPoint(Point p1, Point p2, bool draw)
    {
        // Tries the simplest route first: a straight line on a shared row or column, then one
        // bend, then two. Points is cleared before each attempt, so with draw set it ends up
        // holding only the route that succeeded. Returns false when every attempt fails.
        Points.Clear();
        if (p1.Row == p2.Row)
        {
            if (CheckHorizontal(p1.Col, p2.Col, p1.Row, draw))
                return true;
        }
        Points.Clear();
        if (p1.Col == p2.Col)
        {
            if (CheckVertical(p1.Row, p2.Row, p1.Col, draw))
                return true;
        }
        Points.Clear();

        if (CheckRect(p1, p2, draw) == 1)
        {
            return true;
        }
        Points.Clear();
        if (CheckThree(p1, p2, draw) == 1)
            return true;
        return false;
    }

    /// <summary>
    /// check can eat
    /// </summary>
    public bool CheckCanEat()
    {
        // Searches for any joinable pair of the same type and stores the first one found in Hint1
        // and Hint2. Each tile is compared with the cells that are not at or before it in both row
        // and column, which covers every pair at least once; column 0 in the inner loop is border
        // and always empty. CheckTwoPoint is called without drawing but still clears Points.
        for (int i = 1; i < NumRow - 1; i++)
        {
            for (int j = 1; j < NumColl - 1; j++)
            {
                if (Items[i, j] == null)
                {
                    continue;
                }
                for (int i1 = 1; i1 < NumRow - 1; i1++)
                {
                    for (int j1 = 0; j1 < NumColl - 1; j1++)
                    {
                        if (i1 <= i && j1 <= j)
                        {
                            continue;
                        }

                        if (Items[i1, j1] == null)
                        {
                            continue;
                        }

                        if (Items[i, j].Loai == Items[i1, j1].Loai)
                        {
                            if (CheckTwoPoint(Items[i, j].P, Items[i1, j1].P, false))
                            {
                                Hint1 = Items[i, j];
                                Hint2 = Items[i1, j1];
                                return true;
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    private void CheckWin()
    {
        // A cleared board completes the level and stops play; otherwise a board with no joinable
        // pair is reshuffled.
        if (NumItem <= 0)
        {
            IsPlay = false;
            IsPlaying = false;
            GamePage.Instance.GameBoard.SetComplete();
        }
        else
        {
            if (!CheckCanEat())
            {
                StartCoroutine(RandomMap());
            }
            return;
        }
    }

    /// <summary>
    /// Preset sizes and time limits. SetMapInfor replaces NumRow, NumColl and _maxTime on the next
    /// CreateNewGame or LoadData. SetSize1 also sets Level to 1.
    /// </summary>
    public void SetSize1()
    {
        Level = 1;
        NumRow = 8;
        NumColl = 8;
        _maxTime = 30;
    }
    public void SetSize2()
    {
        NumRow = 12;
        NumColl = 11;
        _maxTime = 100;
    }
    public void SetSize3()
    {
        NumRow = 16;
        NumColl = 11;
        _maxTime = 200;
    }
    /// <summary>
    /// Levels 0 and 1 use 11 x 12 with the first time limit. Levels 2 to 8 use 11 x 16 and levels 9
    /// onward use 11 x 18, both with the second limit.
    /// </summary>
    private void SetMapInfor()
    {
        if (Level >= 9)
        {
            NumRow = 11;
            NumColl = 18;
            _maxTime = GetPikachuClassic_time2();
        }
        else if (Level >= 2)
        {
            NumRow = 11;
            NumColl = 16;
            _maxTime = GetPikachuClassic_time2();
        }
        else
        {
            NumRow = 11;
            NumColl = 12;
            _maxTime = GetPikachuClassic_time1();
        }
        print("Max time: " + _maxTime);
    }


    /// <summary>
    /// Exchanges two tiles in the grid and in their P coordinates, then tweens each one to the
    /// other's position over 0.2 s. IsMoving stays true until a tile's tween ends, so RandomMap
    /// skips that tile in the meantime.
    /// </summary>
    private void SwapTwoItem(Item item1, Item item2)
    {
        Items[item1.P.Row, item1.P.Col] = item2;
        Items[item2.P.Row, item2.P.Col] = item1;
        Point temp = item1.P;
        item1.P = item2.P;
        item2.P = temp;
        item1.IsMoving = true;
        item2.IsMoving = true;
        // The starting position is stored before item1's tween begins moving it.
        _tempPosMove = item1.transform.position;
        item1.transform.DOMove(item2.transform.position, 0.2f).OnComplete(() =>
        {
            item1.IsMoving = false;
        });
        item2.transform.DOMove(_tempPosMove, 0.2f).OnComplete(() =>
        {
            item2.IsMoving = false;
        });
    }

    /// <summary>
    /// Shuffles by swapping each inner tile that is not moving with a randomly picked tile that is
    /// also not moving, possibly itself. After 0.3 s, long enough for the 0.2 s swap tweens, it
    /// checks again for a joinable pair and starts another shuffle if there is still none.
    /// </summary>
    IEnumerator RandomMap()
    {
        if (!_isSwaping)
        {
            _isSwaping = true;
            for (int r = 1; r < NumRow - 1; r++)
            {
                for (int i = 1; i < NumColl - 1; i++)
                {
                    if (Items[r, i] != null && !Items[r, i].IsMoving)
                    {
                        int row, coll;
                        // The inner loop insists on a tile; the outer loop rejects a tile that is
                        // still animating.
                        do
                        {
                            do
                            {
                                row = UnityEngine.Random.Range(1, NumRow - 1);
                                coll = UnityEngine.Random.Range(1, NumColl - 1);
                            } while (Items[row, coll] == null);
                        } while (Items[row, coll] != null && Items[row, coll].IsMoving);
                        SwapTwoItem(Items[r, i], Items[row, coll]);
                    }
                }
            }
        }
        yield return new WaitForSeconds(0.3f);
        _isSwaping = false;
        if (!CheckCanEat())
        {
            StartCoroutine(RandomMap());
        }
    }

    /// <summary>
    /// Moves the tile at (r2, c2) into the empty cell (r1, c1), updates its coordinates, and tweens
    /// it over 0.5 s to the same centred position CreateNewGame uses. The source cell becomes
    /// empty.
    /// </summary>
    private void SwapNull(int r1, int c1, int r2, int c2)
    {
        Items[r1, c1] = Items[r2, c2];
        Items[r1, c1].transform.DOMove(new Vector3(c1 * _itemSizeX, -r1 * _itemSizeY) - _center, 0.5f);
        Items[r1, c1].P.Row = r1;
        Items[r1, c1].P.Col = c1;
        Items[r2, c2] = null;
    }

    /// <summary>
    /// Move type 1: each row packs its tiles toward column 1, with each empty cell taking the
    /// nearest tile to its right. The last inner column is skipped because nothing lies beyond it.
    /// </summary>
    private void DonMap1()
    {
        for (int i = 1; i < NumRow - 1; i++)
        {
            for (int j = 1; j < NumColl - 2; j++)
            {
                if (Items[i, j] == null)
                {
                    for (int k = j + 1; k < NumColl - 1; k++)
                    {
                        if (Items[i, k] != null)
                        {
                            SwapNull(i, j, i, k);
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Move type 2: each row packs toward the last inner column, with each empty cell pulling the
    /// nearest tile to its left.
    /// </summary>
    private void DonMap2()
    {
        for (int i = 1; i < NumRow - 1; i++)
        {
            for (int j = NumColl - 2; j > 1; j--)
            {
                if (Items[i, j] == null)
                {
                    for (int k = j - 1; k >= 1; k--)
                    {
                        if (Items[i, k] != null)
                        {
                            SwapNull(i, j, i, k);
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Move type 3: each column packs toward the bottom inner row (higher row numbers are drawn
    /// lower), with each empty cell pulling the nearest tile above it.
    /// </summary>
    private void DonMap3()
    {
        for (int j = 1; j < NumColl - 1; j++)
        {
            for (int i = NumRow - 2; i > 1; i--)
            {
                if (Items[i, j] == null)
                {
                    for (int k = i - 1; k >= 1; k--)
                    {
                        if (Items[k, j] != null)
                        {
                            SwapNull(i, j, k, j);
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Move type 4: each column packs toward row 1, with each empty cell pulling the nearest tile
    /// below it.
    /// </summary>
    private void DonMap4()
    {
        for (int j = 1; j < NumColl - 1; j++)
        {
            for (int i = 1; i < NumRow - 2; i++)
            {
                if (Items[i, j] == null)
                {
                    for (int k = i + 1; k < NumRow - 1; k++)
                    {
                        if (Items[k, j] != null)
                        {
                            SwapNull(i, j, k, j);
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Move type 5: each row splits at NumColl / 2. The left part packs left, and the right part,
    /// which includes that middle column as a source, packs right. With 12 columns, columns 1 to 5
    /// move left and columns 6 to 10 move right.
    /// </summary>
    private void DonMap5()
    {
        for (int i = 1; i < NumRow - 1; i++)
        {
            for (int j = 1; j < NumColl / 2; j++)
            {
                if (Items[i, j] == null)
                {
                    for (int k = j + 1; k < NumColl / 2; k++)
                    {
                        if (Items[i, k] != null)
                        {
                            SwapNull(i, j, i, k);
                            break;
                        }
                    }
                }
            }
            for (int j = NumColl - 2; j > NumColl / 2; j--)
            {
                if (Items[i, j] == null)
                {
                    for (int k = j - 1; k >= NumColl / 2; k--)
                    {
                        if (Items[i, k] != null)
                        {
                            SwapNull(i, j, i, k);
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Move type 6: each column splits at NumRow / 2, with the lower part packing down and the
    /// upper part packing up. With 11 rows, rows 6 to 9 fill downward from rows no higher than 5,
    /// and rows 1 to 4 fill upward from rows no lower than 4.
    /// </summary>
    private void DonMap6()
    {
        for (int j = 1; j < NumColl - 1; j++)
        {
            for (int i = NumRow - 2; i > NumRow / 2; i--)
            {
                if (Items[i, j] == null)
                {
                    for (int k = i - 1; k >= NumRow / 2; k--)
                    {
                        if (Items[k, j] != null)
                        {
                            SwapNull(i, j, k, j);
                            break;
                        }
                    }
                }
            }
            for (int i = 1; i < NumRow / 2; i++)
            {
                if (Items[i, j] == null)
                {
                    for (int k = i + 1; k < NumRow / 2; k++)
                    {
                        if (Items[k, j] != null)
                        {
                            SwapNull(i, j, k, j);
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Move type 7: each row packs toward the middle column NumColl / 2. The right side shifts left
    /// first, then the left side shifts right, so either pass can fill the middle column.
    /// </summary>
    private void DonMap7()
    {
        for (int i = 1; i < NumRow - 1; i++)
        {
            for (int j = NumColl / 2; j < NumColl - 2; j++)
            {
                if (Items[i, j] == null)
                {
                    for (int k = j + 1; k < NumColl - 1; k++)
                    {
                        if (Items[i, k] != null)
                        {
                            SwapNull(i, j, i, k);
                            break;
                        }
                    }
                }
            }
            for (int j = NumColl / 2; j > 1; j--)
            {
                if (Items[i, j] == null)
                {
                    for (int k = j - 1; k >= 1; k--)
                    {
                        if (Items[i, k] != null)
                        {
                            SwapNull(i, j, i, k);
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Move type 8: each column packs toward row NumRow / 2. Tiles above shift down first, then
    /// tiles below shift up.
    /// </summary>
    private void DonMap8()
    {
        for (int j = 1; j < NumColl - 1; j++)
        {
            for (int i = NumRow / 2; i > 1; i--)
            {
                if (Items[i, j] == null)
                {
                    for (int k = i - 1; k >= 1; k--)
                    {
                        if (Items[k, j] != null)
                        {
                            SwapNull(i, j, k, j);
                            break;
                        }
                    }
                }
            }
            for (int i = NumRow / 2; i < NumRow - 2; i++)
            {
                if (Items[i, j] == null)
                {
                    for (int k = i + 1; k < NumRow - 1; k++)
                    {
                        if (Items[k, j] != null)
                        {
                            SwapNull(i, j, k, j);
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs the compaction for MoveType as soon as the coroutine starts, then waits 0.51 s, just
    /// past SwapNull's 0.5 s tweens, before CheckWin looks for a win or a stuck board. No case
    /// matches MoveType 0.
    /// </summary>
    public IEnumerator MoveMap()
    {
        switch (MoveType)
        {
            case 1:
                DonMap1();
                break;
            case 2:
                DonMap2();
                break;
            case 3:
                DonMap3();
                break;
            case 4:
                DonMap4();
                break;
            case 5:
                DonMap5();
                break;
            case 6:
                DonMap6();
                break;
            case 7:
                DonMap7();
                break;
            case 8:
                DonMap8();
                break;
        }
        yield return new WaitForSeconds(0.51f);
        CheckWin();
    }

    /// <summary>
    /// Plays the LiecMat animation on one random tile; skipped when no tiles are left.
    /// </summary>
    private void RandomLiecMat()
    {
        if (NumItem <= 0)
            return;
        Item item = GetRandomItem();
        item.Charater.LiecMat();
    }
    /// <summary>
    /// Plays the flash animation on one random tile, with the same empty-board guard.
    /// </summary>
    public void RandomFlash()
    {
        if (NumItem <= 0)
            return;
        Item item = GetRandomItem();
        item.FlashAni.Play(0);
    }

    /// <summary>
    /// Samples random inner cells until one holds a tile. Callers return early when NumItem is 0 or
    /// less because on an empty board this loop would never end.
    /// </summary>
    private Item GetRandomItem()
    {
        do
        {
            r = UnityEngine.Random.Range(1, NumRow - 1);
            c = UnityEngine.Random.Range(1, NumColl - 1);
        } while (Items[r, c] == null);
        return Items[r, c];
    }

    /// <summary>
    /// Draws one lightning segment per pair of consecutive corners: a straight match draws one
    /// segment and a two-bend match draws three. The same centred coordinates as tile placement are
    /// used.
    /// </summary>
    public void CreateLine()
    {
        for (int i = 0; i < Points.Count - 1; i++)
        {
            LightPrefab.Spawn().SetLine(3, new Vector3(Points[i].Col * _itemSizeX, -Points[i].Row * _itemSizeY) - _center, new Vector3(Points[i + 1].Col * _itemSizeX, -Points[i + 1].Row * _itemSizeY) - _center);
        }
    }

    /// <summary>
    /// Skipped while the object is inactive, since Unity cannot start a coroutine on an inactive
    /// object.
    /// </summary>
    private void FlashAll()
    {
        if (!gameObject.activeInHierarchy)
            return;
        StartCoroutine(OnFlashAll());
    }

    /// <summary>
    /// Plays every tile's flash in a sweep, one line every 0.04 s. Case 0 sweeps columns left to
    /// right and case 1 right to left; cases 2 and 3 both sweep rows from the top, walking each row
    /// right to left.
    /// </summary>
    IEnumerator OnFlashAll()
    {
        if (Items == null)
            yield break;
        switch (UnityEngine.Random.Range(0, 4))
        {
            case 0:
                for (int i = 1; i < NumColl - 1; i++)
                {
                    for (int j = 1; j < NumRow - 1; j++)
                    {
                        if (Items[j, i] != null)
                        {
                            Items[j, i].FlashAni.Play(0);
                        }
                    }
                    yield return new WaitForSeconds(0.04f);
                }
                break;
            case 1:
                for (int i = NumColl - 1; i >= 1; i--)
                {
                    for (int j = 1; j < NumRow - 1; j++)
                    {
                        if (Items[j, i] != null)
                        {
                            Items[j, i].FlashAni.Play(0);
                        }
                    }
                    yield return new WaitForSeconds(0.04f);
                }
                break;
            case 2:
                for (int i = 1; i < NumRow - 1; i++)
                {
                    for (int j = NumColl - 1; j >= 1; j--)
                    {
                        if (Items[i, j] != null)
                        {
                            Items[i, j].FlashAni.Play(0);
                        }
                    }
                    yield return new WaitForSeconds(0.04f);
                }
                break;
            case 3:
                for (int i = 1; i < NumRow - 1; i++)
                {
                    for (int j = NumColl - 1; j >= 1; j--)
                    {
                        if (Items[i, j] != null)
                        {
                            Items[i, j].FlashAni.Play(0);
                        }
                    }
                    yield return new WaitForSeconds(0.04f);
                }
                break;
        }
    }

    /// <summary>
    /// Counts elapsed time and drains the time bar, and ScoreTime runs down alongside. Example:
    /// with _maxTime 175 and 35 s elapsed, the fill is 1 - 35/175 = 0.8. Game over is signalled
    /// once _curTime reaches _maxTime.
    /// </summary>
    private void UpdateTime()
    {
        ScoreTime -= Time.deltaTime;
        if (_curTime >= _maxTime)
        {
            IsPlay = false;
            GamePage.Instance.GameBoard.SetGameover();
            print("------_Gameover--------");
        }
        TimeProgess.fillAmount = 1 - _curTime / _maxTime;
        _curTime += Time.deltaTime;
    }

    /// <summary>
    /// CheckCanEat always sets both hints together, so checking Hint1 covers the pair.
    /// </summary>
    private void RemoveHint()
    {
        if (Hint1 == null)
        {
            return;
        }
        Hint1.Deselect();
        Hint2.Deselect();
        Hint1 = null;
        Hint2 = null;
    }
    /// <summary>
    /// Blocks repeated Play taps while the home buttons animate out.
    /// </summary>
    private bool isAnim = false;

    /// <summary>
    /// Reset to MaxScoreTime on each match, where it determines how much time is given back.
    /// </summary>
    public float ScoreTime = 10;

    public int MaxScoreTime = 10;

    /// <summary>
    /// Starts a new run from level 0 once the home buttons have left. It refreshes the counters,
    /// drops the saved run, shows the game page, and builds a board with the score reset.
    /// </summary>
    public void ButtonHomePlayClick()
    {
        if (isAnim)
            return;
        isAnim = true;
        PageManager.Instance.HomePage.MoveButtonOut(() =>
        {
            UpdateSearch(NumSearch);
            UpdateNumRandom(NumRandom);
            // Starting from Play resets the saved level to 0 and drops the saved board, so Continue
            // does not resume an older run afterward.
            PlayerPrefs.SetInt("curLevel", 0);
            PlayerPrefs.SetString("matrix", string.Empty);
            isAnim = false;
            this.enabled = true;
            PageManager.ShowPage(PageManager.Instance.GamePage);
            CreateNewGame(true);
            IsPlaying = true;
        });
    }

    /// <summary>
    /// Resumes the saved board through LoadData, which deals a new board without resetting the
    /// score when nothing is saved.
    /// </summary>
    public void ButtonHomeContinueClick()
    {
        PageManager.Instance.HomePage.MoveButtonOut(() =>
        {
            this.enabled = true;
            IsPlaying = true;
            PageManager.ShowPage(PageManager.Instance.GamePage);
            LoadData();
            IsPlaying = true;
        });
    }

    /// <summary>
    /// Spends one hint charge. It clears any selection, lets CheckCanEat pick a joinable pair and
    /// highlights that pair; with no charges left, the video offer appears instead.
    /// </summary>
    public void ButtonSearchClick()
    {
        if (IsSuggestion)
            return;
        if (NumSearch > 0)
        {
            if (SelectedItem1 != null)
            {
                SelectedItem1.Deselect();
                SelectedItem1 = null;
            }

            if (SelectedItem2 != null)
            {
                SelectedItem2.Deselect();
                SelectedItem2 = null;
            }
            CheckCanEat();
            if (Hint1 != null)
            {
                Hint1.Select();
                Hint2.Select();
            }
            // The setter saves the new count and refreshes its label.
            NumSearch--;
            IsSuggestion = true;
        }
        else
        {
            goVideoSearch.gameObject.SetActive(true);
        }
    }

    public Transform goVideoSearch;
    public Transform goVideoSwap;


    /// <summary>
    /// The rewarded-video handlers set the count to 2 rather than adding to it.
    /// </summary>
    public void CompleteVideoSearch()
    {
        NumSearch = 2;
    }

    public void CompleteVideoSwap()
    {
        NumRandom = 2;
    }

    /// <summary>
    /// Spends one shuffle charge on RandomMap, or shows the video offer when no charges are left.
    /// </summary>
    public void ButtonSwapClick()
    {
        if (NumRandom > 0)
        {
            SoundController.Ins.PlayerSound(SoundController.Ins.RandomSound);
            StartCoroutine(RandomMap());
            NumRandom--;
        }
        else
        {
            goVideoSwap.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Restarts from level 0 with the score reset once the board overlay has hidden.
    /// </summary>
    public void ButtonReplayClick()
    {
        RecycleAllItem();
        GamePage.Instance.GameBoard.Hide(() =>
        {
            Level = 0;
            CreateNewGame(true);
            IsPlaying = true;
        });
    }

    public void ButtonPauseClick()
    {
        GamePage.Instance.GameBoard.SetPause();
    }

    /// <summary>
    /// Moves to the next level and keeps the score, since CreateNewGame is called without reset.
    /// </summary>
    public void ButtonNextClick()
    {
        RecycleAllItem();
        GamePage.Instance.GameBoard.Hide(() =>
        {
            Level++;
            CreateNewGame();
            IsPlaying = true;
        });
    }

    /// <summary>
    /// Saves an unfinished board so Continue can restore it, then returns home with Level set back
    /// to 0.
    /// </summary>
    public void ButtonHomeClick()
    {
        if (IsPlay)
        {
            SaveData();
            IsPlay = false;
        }
        RecycleAllItem();
        PageManager.Instance.GamePage.GameBoard.Hide(() =>
        {
            Level = 0;
            PageManager.ShowPage(PageManager.Instance.HomePage);
        });
    }

    /// <summary>
    /// Closes the overlay and resumes the current board, whose tiles were not recycled.
    /// </summary>
    public void ButtonContinue()
    {
        GamePage.Instance.GameBoard.Hide(() =>
        {
            Contain.gameObject.SetActive(true);
            this.enabled = true;
            IsPlaying = true;
        });
    }

    private void RecycleAllItem()
    {
        GamePool<Item>.RecycleAll();
    }

    private void RandomBirdSound()
    {
        if (IsPlaying)
        {
            // Picks one of the first nine clips in BirdSoundsClip.
            SoundController.Ins.PlayerSound(SoundController.Ins.BirdSoundsClip[UnityEngine.Random.Range(0, 9)]);
        }
    }

    /// <summary>
    /// Saves the size, level, both times and the whole grid, border included. The grid is written
    /// row by row as comma-separated type numbers, with -1 for an empty cell. An 11 x 12 board
    /// gives 132 values, and the trailing comma is trimmed.
    /// </summary>
    public void SaveData()
    {
        PlayerPrefs.SetInt("nrow", NumRow);
        PlayerPrefs.SetInt("ncoll", NumColl);
        PlayerPrefs.SetInt("curLevel", Level);
        PlayerPrefs.SetFloat("curTime", _curTime);
        PlayerPrefs.SetFloat("maxTime", _maxTime);
        string data = string.Empty;
        for (int i = 0; i < NumRow; i++)
        {
            for (int j = 0; j < NumColl; j++)
            {
                if (Items[i, j] == null)
                {
                    data += "-1,";
                }
                else
                {
                    data += Items[i, j].Loai + ",";
                }
            }
        }
        data = data.Substring(0, data.Length - 1);
        PlayerPrefs.SetString("matrix", data);
    }

    /// <summary>
    /// Rebuilds a saved board, or deals a new one when nothing is saved. Tiles are spawned from the
    /// saved types, and NumItem is recounted from the non-empty cells.
    /// </summary>
    private void LoadData()
    {
        string data = PlayerPrefs.GetString("matrix");
        if (data == string.Empty)
        {
            CreateNewGame();
            return;
        }
        RecycleAllItem();
        NumItem = 0;
        // The nrow, ncoll and maxTime values read here are replaced by SetMapInfor from the
        // restored Level, and the matrix is then read using that NumColl, so the saved string must
        // come from a board of the size that level gives.
        NumRow = PlayerPrefs.GetInt("nrow");
        NumColl = PlayerPrefs.GetInt("ncoll");
        // Keeps the current Level when no level is saved.
        Level = PlayerPrefs.GetInt("curLevel", Level);
        LevelView.text = "Level " + (Level + 1);
        string[] arr = data.Split(',');
        // Restores elapsed time so the timer resumes where it stopped.
        _curTime = PlayerPrefs.GetFloat("curTime");
        _maxTime = PlayerPrefs.GetFloat("maxTime");
        UpdateBoost();
        MoveType = Level % 9;
        SetMapInfor();
        IsPlaying = true;
        Items = new Item[NumRow, NumColl];
        _center.x = (NumColl - 1) * _itemSizeX / 2f;
        _center.y = -(NumRow - 1) * _itemSizeY / 2f;
        for (int i = 0; i < NumRow; i++)
        {
            for (int j = 0; j < NumColl; j++)
            {
                if (arr[i * NumColl + j] == "-1")
                    Items[i, j] = null;
                else
                {
                    NumItem++;
                    Item cell = ItemPrefab.Spawn(Contain);
                    Items[i, j] = cell;
                    cell.P.Row = i;
                    cell.P.Col = j;
                    _tempPos.x = _itemSizeX * j - _center.x;
                    _tempPos.y = -_itemSizeY * i - _center.y;
                    cell.transform.position = _tempPos;
                    cell.InitItem(Convert.ToInt32(arr[i * NumColl + j]));
                    cell.Root.localScale = Vector2.zero;
                    cell.Root.DOScale(Vector3.one, 0.3f).SetDelay(i / 100f);
                }
            }
        }
        IsPlay = true;
        Contain.gameObject.SetActive(true);
    }

    /// <summary>
    /// Refreshes both counter labels and both video icons from PlayerPrefs.
    /// </summary>
    public void UpdateBoost()
    {
        SearchView.text = NumSearch == 0 ? string.Empty : NumSearch.ToString();
        RandomeView.text = NumRandom == 0 ? string.Empty : NumRandom.ToString();
        IconVideoRandomView.SetActive(NumRandom <= 0);
        IconVideoSearchView.SetActive(NumSearch <= 0);
    }

    /// <summary>
    /// On exit, saves a board that is still in progress, then saves the high score.
    /// </summary>
    private void OnApplicationQuit()
    {
        if (IsPlay)
        {
            SaveData();
            IsPlay = false;
        }
        SaveHighScore();
    }

    public void SaveHighScore()
    {
        PlayerPrefs.SetInt("HighScore", HighScore);
    }

    public void ButtonRateClick()
    {
        API.Instance.GotoGame();
    }

    /// <summary>
    /// Editor context-menu action that clears every PlayerPrefs key, including the saved board, the
    /// counters and the high score.
    /// </summary>
    [ContextMenu("DeleteAllPlayerPref")]
    public void DeleteAllPlayerPref()
    {
        PlayerPrefs.DeleteAll();
    }
}
