/*
 * Checks in isolation the rules that the game tests depend on. The first test covers which cells
 * each chess card may swap to, from a fixed cell with one cell taken off the table. The others
 * cover the best score text that Singleton keeps for one player and for groups of players. Each
 * test builds its state through World.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the jobs rest on: where chess cards may swap to, and who holds the best score.
/// </summary>
public class RuleTests
{
    // The piece stands at cell 1,2 of the dealt board (columns 0 to 2 full, column 3 rows 0 to 2);
    // the first three cells it reaches hold the pair card, the used card and a card off the table
    [Theory]
    [InlineData(typeof(KingScript), "0,1 0,2 0,3 1,1 1,3 2,1 2,2 2,3")]
    [InlineData(typeof(QueenCardScript), "1,0 0,2 2,3 1,1 1,3 1,4 2,2 3,2 0,1 0,3 2,1 3,0")]
    [InlineData(typeof(TowerScript), "1,0 1,1 1,3 1,4 0,2 2,2 3,2")]
    [InlineData(typeof(ShooterScript), "0,1 2,3 0,3 2,1 3,0")]
    [InlineData(typeof(HorseCardScript), "0,0 0,4 2,0 2,4 3,1")]
    public void ChessCardReachesItsPieceMovesButNotItselfThePairTheUsedOrOffTable(Type piece, string reach)
    {
        World.Game("Ann", "Bob");
        var card = CardManager.instance.cards.First(c => c.GetType() == piece);
        var there = World.At(1, 2);
        (there.position, card.position) = (card.position, there.position);
        // Each "x,y" pair becomes a float array, so "0,1" gives {0, 1}.
        var cells = reach.Split(' ').Select(cell => cell.Split(',').Select(float.Parse).ToArray()).ToList();
        var pairCard = World.At(cells[0][0], cells[0][1]);
        var used = World.At(cells[1][0], cells[1][1]);
        World.At(cells[2][0], cells[2][1]).onTable = false;

        var targets = card.GetPossibleChanges(pairCard, used);

        // Both sides are sorted, so the order of the targets does not matter. For the king, its
        // eight neighbours minus the pair, used and off-table cells leave 1,1 1,3 2,1 2,2 2,3.
        Assert.Equal(cells.Skip(3).Select(c => (c[0], c[1])).OrderBy(c => c), targets.Select(c => (c.position.x, c.position.y)).OrderBy(c => c));
    }

    [Fact]
    public void OnePlayerBestScoreKeepsTheFewestMoves()
    {
        World.Start();
        var player = new SingletonPlayer { playerName = "Ann", moves = 12 };
        Singleton.instance.singletonPlayers = new() { player };

        // The first call stores 12 moves as the record.
        Assert.Equal("New best player Ann, moves: 12.", Singleton.instance.GetBestScoreText());
        player.playerName = "Bob";
        // The same count under a new name does not beat the record, so Ann stays the holder.
        Assert.Equal("Best player is Ann with 12 moves.", Singleton.instance.GetBestScoreText());
        player.moves = 11;
        Assert.Equal("New best player Bob, moves: 11.", Singleton.instance.GetBestScoreText());
    }

    [Theory]
    [InlineData(2, "in duel", "Best player in duel is")]
    [InlineData(3, "in three player game", "Best player in three player game is")]
    [InlineData(4, "in four player game", "Best player in four player game is")]
    public void GroupBestScoreKeepsTheMostPairsAndATieKeepsTheHolder(int count, string mode, string stored)
    {
        // The default players are trimmed to the group size, and each is given 3 pairs.
        World.Start();
        var players = Singleton.instance.singletonPlayers.Take(count).ToList();
        Singleton.instance.singletonPlayers = players;
        players.ForEach(p => p.cardsCount = 3);
        Assert.Equal($"New best player Player 1 {mode}, pairs: 3.", Singleton.instance.GetBestScoreText());

        players[0].playerName = "Ann";
        // A renamed first player with the same 3 pairs is a tie, so the stored holder Player 1 is
        // still reported.
        Assert.Equal($"{stored} Player 1 with 3 pairs.", Singleton.instance.GetBestScoreText());

        // One pair more makes the last player the new best.
        players[count - 1].cardsCount = 4;
        Assert.Equal($"New best player Player {count} {mode}, pairs: 4.", Singleton.instance.GetBestScoreText());
    }
}
