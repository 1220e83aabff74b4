/*
 * Checks the side controls through GameRun: hints and shuffles with their video offers, pause,
 * saving on Home, sound, rate, the more-games panel and a remote time limit. WithPrefs appends
 * keys to PlayerPrefs.txt before a run, which is how a test sets the hint and shuffle counts the
 * game starts from.
 */
using System.IO;
using System.Linq;
using Xunit;

public class SideTests
{
    private static string WithPrefs(string directory, string prefs)
    {
        File.AppendAllText(Path.Combine(directory, "PlayerPrefs.txt"), prefs);
        return directory;
    }

    [Fact]
    public void HintMarksAMatchablePairOnceAndAtZeroOffersTheVideo()
    {
        // Both the 1s in row 1 and the 2s in row 2 can match, yet the first search marks only the
        // 1s and spends one of two hints; a second search while they are marked spends none; after
        // tap 0 0 on the empty border corner the third search spends the last, and the fourth
        // opens the video.
        string[] screens = GameRun.Run(WithPrefs(GameRun.SavedBoard(0, 0, "1..1", "2.2"), "nSearch=2\n"),
            "continue;search;search;tap 0 0;search;tap 0 0;search");

        Assert.Equal(new[] { "1*", ".", ".", "1*" }, GameRun.Grid(screens[2])[1].Skip(1).Take(4));
        Assert.Equal(new[] { "2", ".", "2" }, GameRun.Grid(screens[2])[2].Skip(1).Take(3));
        Assert.Contains("| Hint 1 |", screens[2]);
        Assert.Contains("| Hint 1 |", screens[3]);
        Assert.Contains("| Hint - (video) |", screens[5]);
        Assert.Contains("== game | open: hint video", screens[7]);
    }

    [Fact]
    public void ShuffleMovesTheSameTilesAndAtZeroOffersTheVideo()
    {
        string[] screens = GameRun.Run(WithPrefs(GameRun.NewDirectory(), "nRandom=1\n"), "play;swap;swap");

        // Sorted, the tiles are the same; in order they differ, and the one shuffle nRandom=1
        // allowed is spent.
        Assert.NotEqual(string.Join(" ", GameRun.Tiles(screens[1])), string.Join(" ", GameRun.Tiles(screens[2])));
        Assert.Equal(GameRun.Tiles(screens[1]).OrderBy(tile => tile), GameRun.Tiles(screens[2]).OrderBy(tile => tile));
        Assert.Contains("| Shuffle - (video) |", screens[2]);
        Assert.Contains("== game | open: shuffle video", screens[3]);
    }

    [Fact]
    public void WatchedVideoRefillsAndNoLeavesZero()
    {
        // Yes after the hint video refills Hint to 2; no after the shuffle video just closes it,
        // and the count stays at zero.
        string[] screens = GameRun.Run(WithPrefs(GameRun.NewDirectory(), "nSearch=0\nnRandom=0\n"), "play;search;yes;swap;no");

        Assert.Contains("== game\n", screens[3]);
        Assert.Contains("| Hint 2 |", screens[3]);
        Assert.Contains("== game\n", screens[5]);
        Assert.Contains("| Shuffle - (video) |", screens[5]);
    }

    [Fact]
    public void PauseHidesTilesAndStopsTheClockUntilContinue()
    {
        // Time holds across wait 3 while paused and falls again once continue restarts the clock.
        string[] screens = GameRun.Run(GameRun.NewDirectory(), "play;pause;wait 3;continue");

        Assert.Contains("== game | board: pause", screens[2]);
        Assert.Contains("(tiles hidden)", screens[2]);
        Assert.Equal(GameRun.Time(screens[2]), GameRun.Time(screens[3]));
        Assert.Equal(90, GameRun.Tiles(screens[4]).Length);
        Assert.True(GameRun.Time(screens[4]) < GameRun.Time(screens[3]));
    }

    [Fact]
    public void HomeSavesTheBoardAndContinueBringsItBack()
    {
        string directory = GameRun.SavedBoard(0, 0, "11", "2..2");
        // The adjacent 1s at (1,1) and (1,2) match, leaving the 2s; the board of screens[3] comes
        // back after home and continue and in a new process too, so it is written to the
        // directory.
        string[] screens = GameRun.Run(directory, "continue;tap 1 1;tap 1 2;pause;home;continue");

        Assert.Contains("== home", screens[5]);
        string[][] board = GameRun.Grid(screens[3]);
        Assert.Equal(board, GameRun.Grid(screens[6]));
        Assert.Equal(new[] { "2", "2" }, GameRun.Tiles(screens[6]));
        Assert.Equal(board, GameRun.Grid(GameRun.Run(directory, "continue")[1]));

        // An empty directory holds no board, so continue deals a full 9 × 10 one.
        Assert.Equal(90, GameRun.Tiles(GameRun.Run(GameRun.NewDirectory(), "continue")[1]).Length);

        // Play drops an older, wider saved board, so Continue after an unsaved game deals a new one.
        string config = Path.Combine(GameRun.NewDirectory(), "remote.txt");
        File.WriteAllText(config, "PikachuClassic_time1=3\n");
        // This config and wait are the ones that reach game over in
        // RemoteConfigSetsTheLevelOneTimeLimit; screens[4] follows continue.
        screens = GameRun.Run(GameRun.SavedBoard(2, 0, "11", "2..2"), "play;wait 2.5;home;continue", config);
        Assert.Contains("== game\nLevel 1 |", screens[4]);
        Assert.Equal(90, GameRun.Tiles(screens[4]).Length);
    }

    [Fact]
    public void SoundButtonStopsAndRestartsTheMusic()
    {
        // The sound setting made on the home screen carries into the game, where it also stops and
        // restarts the music.
        string[] screens = GameRun.Run(GameRun.NewDirectory(), "sound;play;sound");

        Assert.StartsWith("== home | Sound off", screens[1].Split('\n')[1]);
        Assert.Contains("| Sound off, music stopped", screens[2]);
        Assert.Contains("| Sound on, music playing", screens[3]);
    }

    [Fact]
    public void RateOpensTheStorePage()
    {
        Assert.Contains("OpenURL market://details?id=Game", GameRun.Run(GameRun.NewDirectory(), "rate")[1]);
    }

    [Fact]
    public void MoreGamesPanelOpensAndCloses()
    {
        string[] screens = GameRun.Run(GameRun.NewDirectory(), "more;close");

        Assert.Contains("== home | Sound on | open: more games", screens[1]);
        Assert.DoesNotContain("open:", screens[2]);
    }

    [Fact]
    public void RemoteConfigSetsTheLevelOneTimeLimit()
    {
        string config = Path.Combine(GameRun.NewDirectory(), "remote.txt");
        File.WriteAllText(config, "PikachuClassic_time1=3\n");
        // Run puts the config's path in REMOTE_CONFIG after removing any inherited value; the
        // level-one key set to 3 replaces the default limit of 175, so wait 2.5 reaches game over.
        string[] screens = GameRun.Run(GameRun.NewDirectory(), "play;wait 2.5", config);

        Assert.Contains("Max time: 3\n", screens[1]);
        Assert.Contains("== game | board: gameover", screens[2]);

        screens = GameRun.Run(GameRun.NewDirectory(), "play;wait 2.5");
        Assert.Contains("Max time: 175\n", screens[1]);
        Assert.Contains("== game\n", screens[2]);
    }
}
