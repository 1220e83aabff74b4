/*
 * Runs a fresh game directory on the input "play", then checks the home screen, the level-one
 * header, an 11 by 12 grid with an empty border, and 90 tiles of which each kind occurs an even
 * number of times.
 */
using System.Linq;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartsOnHomeAndPlayDealsLevelOne()
    {
        string[] screens = GameRun.Run(GameRun.NewDirectory(), "play");

        Assert.StartsWith("== home", screens[0]);
        Assert.Contains("== game\n", screens[1]);
        Assert.Contains("Level 1 | Score 0 | Best 0 | Hint 3 | Shuffle 3 |", screens[1]);
        string[][] grid = GameRun.Grid(screens[1]);
        Assert.Equal(11, grid.Length);
        Assert.All(grid, row => Assert.Equal(12, row.Length));
        // Only the 9 by 10 interior holds tiles, 9 × 10 = 90, which matches the tile count
        // asserted below.
        Assert.All(grid[0].Concat(grid[10]).Concat(grid.Select(row => row[0])).Concat(grid.Select(row => row[11])), cell => Assert.Equal(".", cell));
        string[] tiles = GameRun.Tiles(screens[1]);
        Assert.Equal(90, tiles.Length);
        Assert.All(tiles.GroupBy(tile => tile), type => Assert.Equal(0, type.Count() % 2));
    }
}
