/*
 * Plays saved boards through GameRun and checks the printed screens, where screens[n] follows the
 * n-th command and Grid cells are [row][column] counted from the empty border at 0, as the tap
 * commands count them.
 */
using System.Linq;
using Xunit;

public class BoardTests
{
    [Fact]
    public void TapsSelectDeselectMoveAndMatchAndTheBestScoreIsKept()
    {
        string directory = GameRun.SavedBoard(0, 0, "11", "2..2", "3");
        // The first three taps select, deselect and reselect the 1 at (1,1); tap 2 1 moves the
        // selection to a 2, and tap 2 4 joins the 2s across the two empty cells between them.
        string[] screens = GameRun.Run(directory, "continue;tap 1 1;tap 1 1;tap 1 1;tap 2 1;tap 2 4");

        Assert.Equal("1*", GameRun.Grid(screens[2])[1][1]);
        Assert.Equal("1", GameRun.Grid(screens[3])[1][1]);
        Assert.Equal("1", GameRun.Grid(screens[5])[1][1]);
        Assert.Equal("2*", GameRun.Grid(screens[5])[2][1]);
        string[][] grid = GameRun.Grid(screens[6]);
        Assert.Equal(new[] { ".", "1", "1", "." }, grid[1].Take(4));
        Assert.Equal(new[] { ".", ".", ".", ".", "." }, grid[2].Take(5));
        Assert.Equal("3", grid[3][1]);
        Assert.Contains("| Score 2 | Best 2 |", screens[6]);
        Assert.True(GameRun.Time(screens[6]) > GameRun.Time(screens[5]));

        // A new process on the same directory still shows Best 2, so the best score is written
        // there.
        Assert.Contains("| Best 2 |", GameRun.Run(directory, "play")[1]);
    }

    [Fact]
    public void PathsJoinWithAtMostTwoTurns()
    {
        string directory = GameRun.SavedBoard(0, 0, "1.....7", ".....960", "..1...8", "", "24", "3", "25", "11", ".........6");
        // The 1s at (1,1) and (3,3) join with one turn; (7,1) can only be left into border column
        // 0, so (7,0), (5,0), (5,1) joins the 2s with two turns; the 6 at (2,7) is boxed in by 7,
        // 9, 0 and 8, so nothing joins it.
        string[] screens = GameRun.Run(directory, "continue;tap 1 1;tap 3 3;tap 5 1;tap 7 1;tap 2 7;tap 9 10");

        Assert.Equal(".", GameRun.Grid(screens[3])[3][3]);
        Assert.Contains("| Score 2 |", screens[3]);
        Assert.Equal(".", GameRun.Grid(screens[5])[7][1]);
        Assert.Contains("| Score 4 |", screens[5]);
        string[][] grid = GameRun.Grid(screens[7]);
        Assert.Equal("6", grid[2][7]);
        Assert.Equal("6", grid[9][10]);
        Assert.Contains("| Score 4 |", screens[7]);
    }

    [Fact]
    public void LevelTwoSlidesEachRowLeft()
    {
        // Saved level 1 prints as Level 2; once the 1s at columns 1 and 3 go, the row's 2 and 3
        // close up from column 1.
        string directory = GameRun.SavedBoard(1, 0, "1.1.2..3", "55");
        string[] screens = GameRun.Run(directory, "continue;tap 1 1;tap 1 3");

        Assert.Contains("Level 2 |", screens[3]);
        string[][] grid = GameRun.Grid(screens[3]);
        Assert.Equal(new[] { ".", "2", "3", ".", ".", ".", ".", ".", "." }, grid[1].Take(9));
        Assert.Equal(new[] { ".", "5", "5", "." }, grid[2].Take(4));
    }

    [Fact]
    public void ClearedBoardCompletesTheLevelAndNextDealsALargerOne()
    {
        string[] screens = GameRun.Run(GameRun.SavedBoard(1, 0, "11"), "continue;tap 1 1;tap 1 2;next");

        Assert.Contains("== game | board: complete", screens[3]);
        Assert.Contains("== game\nLevel 3 |", screens[4]);
        // Level 3 has 16 columns; its inside, 9 rows by 14 columns, holds all 126 tiles, and level
        // 10 has 18 columns, 9 × 16 = 144 tiles.
        Assert.Equal(16, GameRun.Grid(screens[4])[0].Length);
        Assert.Equal(126, GameRun.Tiles(screens[4]).Length);

        screens = GameRun.Run(GameRun.SavedBoard(8, 0, "11"), "continue;tap 1 1;tap 1 2;next");
        Assert.Contains("Level 10 |", screens[4]);
        Assert.Equal(18, GameRun.Grid(screens[4])[0].Length);
        Assert.Equal(36, GameRun.Tiles(screens[4]).Distinct().Count());
        Assert.Equal(144, GameRun.Tiles(screens[4]).Length);
    }

    [Fact]
    public void ClockRunningOutEndsTheGameAndReplayStartsLevelOne()
    {
        // The clock is saved at 171 against the 175-second limit SavedBoard writes, and wait 3
        // after the match brings game over; replay deals the full 9 × 10 level-one inside.
        string[] screens = GameRun.Run(GameRun.SavedBoard(1, 171, "11", "22"), "continue;tap 1 1;tap 1 2;wait 3;replay");

        Assert.Contains("| Score 2 |", screens[3]);
        Assert.Contains("== game | board: gameover", screens[4]);
        Assert.Contains("== game\nLevel 1 | Score 0 |", screens[5]);
        Assert.Equal(90, GameRun.Tiles(screens[5]).Length);
    }
}
