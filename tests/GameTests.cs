using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Starts the scenes as example/ builds them and drives them as a player does, with clicks on board
// squares and key releases, then reads the real objects, the screen the stand-in draws, or the log.
public class GameTests : IDisposable
{
    private readonly StringWriter log = new StringWriter();
    private readonly string folder = Directory.CreateTempSubdirectory().FullName;

    public GameTests()
    {
        Console.SetOut(log);
        Directory.CreateDirectory(Path.Combine(folder, "LevelData"));
        Directory.SetCurrentDirectory(folder);
    }

    public void Dispose()
    {
        Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        Directory.Delete(folder, true);
    }

    // A level file from its lowest rows, with empty rows above them and a wall floor below.
    private static string level(params string[] rows)
    {
        return string.Join("\n", Enumerable.Repeat("X-------X", 8 - rows.Length).Concat(rows).Append("XXXXXXXXX"));
    }

    // Writes the levels as level1.txt, level2.txt and so on, and starts the game on the first.
    private static void start(params string[] levels)
    {
        for (int i = 0; i < levels.Length; i++)
        {
            File.WriteAllText("LevelData/level" + (i + 1) + ".txt", levels[i]);
        }
        Program.loadGameScene();
        Engine.frame();
    }

    private static void click(int x, int y)
    {
        Program.command("click " + (50 * x + 25) + " " + (50 * y + 25));
    }

    // The screen's line for board row y: a sprite's first letter per square, lower case when tinted.
    private static string row(int y)
    {
        return Engine.screen().Split('\n')[8 - y];
    }

    [Fact]
    public void startingTheGameLoadsLevelOne()
    {
        Directory.SetCurrentDirectory(AppContext.BaseDirectory);
        Program.loadGameScene();
        Engine.frame();

        string[] rows = File.ReadAllLines("LevelData/level1.txt");
        var expected = from y in Enumerable.Range(0, 9) from x in Enumerable.Range(0, 9)
                       where rows[8 - y][x] != 'X' && rows[8 - y][x] != '-'
                       select (x, y, rows[8 - y][x]);
        var pieces = GameObject.FindGameObjectsWithTag("GamePiece").Select(o => o.GetComponent<GamePieceScript>())
            .Where(p => p.getCurrentState() != GamePieceScript.eGamePieceState.DEAD)
            .Select(p => ((int)p.getBoardPosition().x, (int)p.getBoardPosition().y, p.getGamePieceType()));
        Assert.Equal(expected.OrderBy(p => p), pieces.OrderBy(p => p));
        Assert.Equal(string.Concat(rows).Count(c => c == 'X'), GameObject.FindGameObjectsWithTag("Tile").Length);
    }

    [Fact]
    public void selectingAPieceTintsItAndMarksWhereItCanSlide()
    {
        start(level("--CA--BX-", "-XXXX-XXX"));

        // Markers stop after the first square with nothing below, and before a wall.
        click(6, 2);
        Assert.Equal("..CA.DbW.", row(2));
        // They stop before a piece; the old piece turns white and its markers go.
        click(3, 2);
        Assert.Equal("..CaDDBW.", row(2));

        click(1, 2);
        Assert.Contains("Clicked, but hit nothing? Hmm.", log.ToString());

        // A vacant leftmost column takes a marker too.
        click(2, 2);
        Assert.Equal("DDcA..BW.", row(2));
    }

    [Fact]
    public void aMovedPieceFallsLandsAndDiesWithItsOwnType()
    {
        start(level("X-A-----X", "X-C-----X", "X-A-A---X", "X-BAX---X"));

        // A slides right, falls beside an A to its left and right and onto one below: all four die.
        // C, left with nothing below, falls onto B, a type that stays.
        click(2, 4);
        click(3, 4);
        Assert.Equal(new[] { "W.......W", "W.......W", "W.C.....W", "W.B.W...W" }, new[] { row(4), row(3), row(2), row(1) });
        Assert.Contains("*** TURN FINISHED ***", log.ToString());

        // C now rests where a dead A lies, and can be selected.
        click(2, 2);
        Assert.Equal("WDcD....W", row(2));
    }

    [Fact]
    public void clearingEachLevelLoadsTheNextThenFinishesTheGame()
    {
        string oneMove = level("XA-A----X");
        start(oneMove, oneMove, oneMove);

        click(1, 1);
        click(2, 1);
        Assert.Contains("Level Complete!", log.ToString());
        Assert.Equal("Level 2", Engine.screen().Split('\n')[9]);

        for (int i = 0; i < 2; i++)
        {
            click(1, 1);
            click(2, 1);
        }
        Assert.Contains("ALL DONE!", log.ToString());
        Assert.Contains("GameFinished", Engine.screen());
        click(4, 4);
        Assert.True(Engine.quitting);
    }

    [Fact]
    public void debugKeysLoadALevelAndShowTheFinish()
    {
        start(level("XA-A----X"), level("XB------X", "XX-B----X"));

        Program.command("key Alpha2");
        Assert.Equal("WB......W", row(2));
        Assert.Equal("WW.B....W", row(1));

        Program.command("key Alpha0");
        Assert.Contains("GameFinished", Engine.screen());
    }

    [Fact]
    public void levelCheckerLogsEachSquareAndRow()
    {
        string oneLine = level("XA-A----X").Replace("\n", "");
        File.WriteAllText("LevelData/testLevel.txt", oneLine);
        Program.loadLevelFileReaderScene();
        Engine.frame();
        Assert.Equal(81, log.ToString().Split('\n').Count(line => line.Contains("='") && !line.Contains("<bad>")));
        Assert.Equal(9, log.ToString().Split('\n').Count(line => line.StartsWith("***DONE ROW")));
        Assert.DoesNotContain("ERROR", log.ToString());

        File.WriteAllText("LevelData/testLevel.txt", oneLine.Replace('A', 'a') + "\n");
        Program.loadLevelFileReaderScene();
        Engine.frame();
        Assert.Contains("ERROR: Level loaded was not the right size (need 9x9 grid of chars)!", log.ToString());
        Assert.Contains("<bad>='a', ascii=97", log.ToString());
        Assert.Contains("<bad>='\n', ascii=10", log.ToString());
    }
}
