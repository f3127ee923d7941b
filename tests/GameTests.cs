using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Starts the scenes as example/ builds them and drives them as a player does.
public class GameTests
{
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
}
