using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

// Runs the start program as a user would: its own working directory, typed commands, the printed screens.
public static class GameRun
{
    public static string NewDirectory()
    {
        return Directory.CreateTempSubdirectory("game").FullName;
    }

    // A saved board as ManagerController.SaveData writes it, as wide as the level's; rows are the inside
    // rows from the top left, '.' for empty.
    public static string SavedBoard(int level, int time, params string[] rows)
    {
        string directory = NewDirectory();
        int cols = level >= 9 ? 18 : level >= 2 ? 16 : 12;
        var matrix = new List<string>();
        for (int row = 0; row < 11; row++)
        {
            for (int col = 0; col < cols; col++)
            {
                char cell = row >= 1 && row <= rows.Length && col >= 1 && col <= rows[row - 1].Length ? rows[row - 1][col - 1] : '.';
                matrix.Add(cell == '.' ? "-1" : cell.ToString());
            }
        }
        File.WriteAllText(Path.Combine(directory, "PlayerPrefs.txt"), string.Format(
            "nrow=11\nncoll={0}\ncurLevel={1}\ncurTime={2}\nmaxTime=175\nmatrix={3}\n", cols, level, time, string.Join(",", matrix)));
        return directory;
    }

    // The screens printed: the first at start, then one after each command.
    public static string[] Run(string directory, string commands, string remoteConfig = null)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Game.dll"))
        {
            WorkingDirectory = directory,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true
        };
        start.Environment.Remove("REMOTE_CONFIG");
        if (remoteConfig != null)
            start.Environment["REMOTE_CONFIG"] = remoteConfig;
        using (var process = Process.Start(start))
        {
            process.StandardInput.Write(commands.Replace(';', '\n') + "\nquit\n");
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            Assert.Equal(string.Empty, process.StandardError.ReadToEnd());
            process.WaitForExit();
            return output.Split("\n> ");
        }
    }

    // The tiles as printed: a row of cells, "." for empty, a type number with "*" when it wobbles.
    public static string[][] Grid(string screen)
    {
        return screen.Split('\n').Where(line => line.StartsWith("  ")).Select(line => line.Split(' ', StringSplitOptions.RemoveEmptyEntries)).ToArray();
    }

    public static float Time(string screen)
    {
        int at = screen.IndexOf("| Time ") + 7;
        return float.Parse(screen.Substring(at, screen.IndexOf('%', at) - at), System.Globalization.CultureInfo.InvariantCulture);
    }

    public static string[] Tiles(string screen)
    {
        return Grid(screen).SelectMany(row => row).Where(cell => cell != ".").ToArray();
    }
}
