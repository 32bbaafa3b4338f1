/*
 * Plays the memory game end to end as a user would, through the World helpers. Each test starts a
 * fresh engine on the menu, then drives the dropdowns, buttons, card clicks and frames. It asserts
 * on the objects the scenes leave behind: Singleton, CardManager, PlayerManagerScript and the
 * canvases in Scenes. Between scenes, the tests read the chosen players and their results through
 * Singleton.instance.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// One test a job, through the example's scenes and the frame loop.
/// </summary>
public class JobTests
{
    [Fact]
    public void MenuStoresTheChosenPlayersAndStartsTheGame()
    {
        World.Start();
        var menu = Scenes.menu;
        // The dropdown value is the player count minus one, as World.Game sets it, so 1 means two
        // players and only the first two selection rows are shown.
        menu.playerCountDropdown.value = 1;
        menu.OnPlayerNumberChange();
        Assert.Equal(new[] { true, true, false, false }, menu.playerSelections.Select(p => p.gameObject.activeSelf));

        // The second row keeps its default name, and its colour index 3 is expected to give the
        // yellow figure instead of the blue one that row 2 gets in the later tests.
        menu.playerSelections[0].inputFieldName.text = "Ann";
        menu.playerSelections[1].dropdownColor.value = 3;
        menu.OnPlayButtonClick();
        // Settle runs frames until the scene load is done, so the active scene is the game scene
        // at build index 1.
        World.Settle();

        var players = Singleton.instance.singletonPlayers;
        Assert.Equal(new[] { "Ann", "Player 2" }, players.Select(p => p.playerName));
        Assert.Equal(new[] { "Red figure", "Yellow figure" }, players.Select(p => p.sprite.name));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void GameDealsTwoOfEachPrefabOnTheGridAndMakesThePlayers()
    {
        World.Game("Ann", "Bob");
        var cards = CardManager.instance.cards;

        // Eighteen cards means nine prefabs dealt twice, and cards with the same front sprite must
        // share one cardNumber.
        Assert.Equal(18, cards.Count);
        Assert.All(cards.GroupBy(c => c.averseSprite.name), pair => Assert.Single(pair.Select(c => c.cardNumber).Distinct()));
        Assert.Equal(9, cards.Select(c => c.cardNumber).Distinct().Count());
        // No two cards share a cell, and every cell lies in 0 to 4 on both axes, so seven of the
        // 25 cells stay empty.
        Assert.Equal(18, cards.Select(c => c.position).Distinct().Count());
        Assert.All(cards, c =>
        {
            Assert.InRange(c.position.x, 0, 4);
            Assert.InRange(c.position.y, 0, 4);
            // A card's world position is its cell shifted by minus 2 on each axis, so cell 0,4
            // lies at -2,2.
            Assert.Equal(OnScreen(c.position), (Vector2)c.transform.position);
            Assert.Equal("Back", c.spriteRenderer.sprite.name);
        });

        var players = PlayerManagerScript.instance.players;
        Assert.Equal(new[] { "Ann", "Bob" }, players.Select(p => p.nameText.text));
        Assert.Equal(new[] { "Red figure", "Blue figure" }, players.Select(p => p.figureSR.sprite.name));
        // The first player starts on turn, which is marked by a green image.
        Assert.Same(players[0], PlayerManagerScript.instance.activePlayer);
        Assert.Equal(Color.green, players[0].activeImage.color);
    }

    [Fact]
    public void MatchingPairGoesToThePlayerOnTurnWhoGoesAgain()
    {
        World.Game("Ann", "Bob");
        // Cards<T> matches the exact type, so this returns only the two plain cards and no
        // subclass cards.
        var pair = World.Cards<CardScript>();
        var other = World.Cards<HorseCardScript>()[0];
        var ann = PlayerManagerScript.instance.players[0];

        World.Click(pair[0]);
        // A second click on the same card must not count as the second pick.
        World.Click(pair[0]);
        Assert.Null(CardManager.instance.secondSelectedCard);
        World.Click(pair[1]);
        // A third click while the pair is being resolved is ignored, and that card stays face
        // down.
        World.Click(other);
        Assert.Equal("Back", other.spriteRenderer.sprite.name);
        World.Settle();

        Assert.False(pair[0].onTable || pair[1].onTable);
        // The first card of the pair moves to the player's position offset by firstCardPosition,
        // read from its Rigidbody2D.
        Assert.Equal((Vector2)ann.transform.position + ann.firstCardPosition, pair[0].GetComponent<Rigidbody2D>().position);
        Assert.Equal("Card", pair[1].spriteRenderer.sprite.name);
        Assert.Equal("Pairs: 1", ann.pairsText.text);
        // One turn of two cards counts as one move, and a match keeps the turn with the same
        // player.
        Assert.Equal(1, ann.movesCount);
        Assert.Same(ann, PlayerManagerScript.instance.activePlayer);
        Assert.True(other.onTable);
    }

    [Fact]
    public void FailedPairIsTurnedBackAndPassesTheTurnRound()
    {
        World.Game("Ann", "Bob");
        var players = PlayerManagerScript.instance.players;
        var card = World.Cards<CardScript>()[0];
        // The sound changer is used as the mismatch because it moves no cards, so the grid stays
        // as dealt.
        var other = World.Cards<SoundChangerScript>()[0];

        World.Turn(card, other);
        Assert.Equal("Back", card.spriteRenderer.sprite.name);
        Assert.Equal("Back", other.spriteRenderer.sprite.name);
        // After a failed pair the turn passes to the next player, and the old player's image goes
        // back to white.
        Assert.Same(players[1], PlayerManagerScript.instance.activePlayer);
        Assert.Equal(Color.white, players[0].activeImage.color);
        Assert.Equal(1, players[0].movesCount);

        World.Turn(card, other);
        // With two players, Bob's failed turn wraps back round to Ann.
        Assert.Same(players[0], PlayerManagerScript.instance.activePlayer);
        Assert.Equal(1, players[1].movesCount);
        Assert.Equal("Pairs: 0", players[1].pairsText.text);
    }

    [Fact]
    public void ChessCardSwapsWithACardItsPieceReachesAfterAFailedPair()
    {
        World.Game("Ann", "Bob");
        var cards = CardManager.instance.cards;
        var king = World.Cards<KingScript>()[0];
        // Records every card's cell before the turn, so the one card that moved can be found
        // afterwards.
        var before = cards.ToDictionary(c => c, c => c.position);

        // The king and a plain card make a failed pair, which lets the king swap cells.
        World.Turn(king, World.Cards<CardScript>()[0]);

        // Single fails unless exactly one other card changed cell.
        var partner = cards.Single(c => c != king && !c.position.Equals(before[c]));
        Assert.Equal(before[partner], king.position);
        Assert.Equal(before[king], partner.position);
        // The swap partner lies at most one cell away on each axis, which is a king's step.
        Assert.True(Mathf.Abs(king.position.x - partner.position.x) <= 1 && Mathf.Abs(king.position.y - partner.position.y) <= 1);
        Assert.All(cards, c => Assert.Equal(OnScreen(c.position), (Vector2)c.transform.position));
    }

    [Fact]
    public void ChangerCardsSetTheBackgroundTheBacksAndTheMusic()
    {
        World.Game("Ann", "Bob");
        var backround = World.Cards<BackroundChangerScript>()[0];
        var reaper = World.Cards<ReaperCardScript>()[0];

        // The background changer switches the background as soon as it is turned.
        World.Click(backround);
        Assert.Equal("Night", BackroundScript.instance.backroundImage.sprite.name);
        World.Click(reaper);
        // The reaper gives every face-down card the dark back, while the two face-up cards still
        // show their fronts.
        Assert.All(CardManager.instance.cards.Except(new[] { backround, reaper }), c => Assert.Equal("DarkBack", c.spriteRenderer.sprite.name));
        Assert.Equal("Backround", backround.spriteRenderer.sprite.name);
        Assert.Equal("Reaper", reaper.spriteRenderer.sprite.name);
        World.Settle();
        // Once the failed pair turns back, the background card shows the dark back too.
        Assert.Equal("DarkBack", backround.spriteRenderer.sprite.name);

        World.Click(World.Cards<SoundChangerScript>()[0]);
        Assert.Equal("March", SoundManager.instance.audioSource.clip.name);
        Assert.True(SoundManager.instance.audioSource.isPlaying);
    }

    [Fact]
    public void LastPairShowsTheResultsAndTheBestPlayer()
    {
        World.Game("Ann", "Bob");
        PlayTwoPairsThenSeven();

        Assert.Equal("EndScene", SceneManager.GetActiveScene().name);
        var ends = Scenes.endCanvas.playerEnds;
        // Panels follow player order; Ann has 2 pairs and loses to Bob's 7.
        Assert.Equal(new[] { "Looser", "Winner" }, ends.Take(2).Select(p => p.winText.text));
        Assert.Equal(new[] { "Ann", "Bob" }, ends.Take(2).Select(p => p.playerNameText.text));
        Assert.Equal(new[] { "Red figure", "Blue figure" }, ends.Take(2).Select(p => p.figureImage.sprite.name));
        Assert.Equal(new[] { "2", "7" }, ends.Take(2).Select(p => p.pairsCountText.text));
        // Two panels sit at y -90 and 90, and the panels for absent players are hidden.
        Assert.Equal(new[] { -90f, 90f }, ends.Take(2).Select(p => p.transform.localPosition.y));
        Assert.Equal(new[] { false, false }, ends.Skip(2).Select(p => p.gameObject.activeSelf));
        // Ann's 3 moves are two matches plus one failed turn, and Bob's 7 are his seven matches.
        Assert.Equal(new[] { 3, 7 }, Singleton.instance.singletonPlayers.Select(p => p.moves));
        Assert.Equal("New best player Bob in duel, pairs: 7.", Scenes.endCanvas.bestPlayerText.text);

        Scenes.endCanvas.OnQuitButtonClick();
        World.Settle();
        // The game is played again by the same two players, whose names are kept in the Singleton.
        Scenes.menu.playerCountDropdown.value = 1;
        Scenes.menu.OnPlayButtonClick();
        World.Settle();
        PlayTwoPairsThenSeven();
        // The same 7 pairs do not beat the stored record, so the text names the holder instead of
        // a new best.
        Assert.Equal("Best player in duel is Bob with 7 pairs.", Scenes.endCanvas.bestPlayerText.text);

        Scenes.endCanvas.OnResetStatisticClick();
        Assert.Equal("The score has been reset.", Scenes.endCanvas.bestPlayerText.text);
        // After the reset, the next check is a new best again, and the second player shows as
        // Player 2.
        Assert.Equal("New best player Player 2 in duel, pairs: 7.", Singleton.instance.GetBestScoreText());
    }

    [Fact]
    public void OnePlayerSeesTheMovesAtTheEnd()
    {
        World.Game("Ann");
        // ToList fixes the groups before any card is turned, and each cardNumber group is one
        // pair.
        foreach (var pair in CardManager.instance.cards.GroupBy(c => c.cardNumber).ToList())
        {
            World.Turn(pair.First(), pair.Last());
        }

        var panel = Scenes.endCanvas.playerEnds[0];
        // Nine pairs taken without a miss cost nine moves, and the lone panel sits centred.
        Assert.Equal("Moves: 9", panel.winText.text);
        Assert.Equal(Vector3.zero, panel.transform.localPosition);
        Assert.Equal("New best player Ann, moves: 9.", Scenes.endCanvas.bestPlayerText.text);
    }

    [Fact]
    public void QuitAndCancelGoBackToTheMenuAndQuitFromIt()
    {
        World.Game("Ann", "Bob");
        var singleton = Singleton.instance;
        var quits = 0;
        // Counts quit requests, so any extra or missing Application.quitting call shows up.
        Application.quitting += () => quits++;

        Scenes.gameCanvas.OnQuitButtonClick();
        World.Settle();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Same(singleton, Singleton.instance);
        Assert.Equal(new[] { "Ann", "Bob" }, singleton.singletonPlayers.Select(p => p.playerName));
        // A second Singleton left on the menu would quit twice
        Input.PressButton("Cancel");
        World.Settle();
        Assert.Equal(1, quits);

        Scenes.menu.OnPlayButtonClick();
        World.Settle();
        // Cancel in the game scene returns to the menu instead of quitting.
        Input.PressButton("Cancel");
        World.Settle();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        singleton.LoadScene("EndScene");
        World.Settle();
        Scenes.endCanvas.OnQuitButtonClick();
        World.Settle();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);

        // With html set, neither the menu's Quit button nor Cancel raises a quit, so the count
        // stays at 1.
        singleton.html = true;
        Scenes.menu.OnQuitButtonClick();
        Input.PressButton("Cancel");
        World.Settle();
        Assert.Equal(1, quits);
    }

    // Ann takes two pairs and fails with cards that do not move; the other player takes the rest
    private static void PlayTwoPairsThenSeven()
    {
        // The king and queen are matched first, so neither can swap cells after the failed turn.
        Match(typeof(KingScript));
        Match(typeof(QueenCardScript));
        // This failed turn gives Ann her third move and passes the turn to Bob.
        World.Turn(World.Cards<CardScript>()[0], World.Cards<SoundChangerScript>()[0]);
        foreach (var type in new[] { typeof(CardScript), typeof(TowerScript), typeof(ShooterScript), typeof(HorseCardScript),
            typeof(BackroundChangerScript), typeof(ReaperCardScript), typeof(SoundChangerScript) })
        {
            Match(type);
        }
    }

    private static void Match(Type type)
    {
        // Relies on exactly two cards having this exact type, which holds for each prefab dealt
        // twice.
        var pair = CardManager.instance.cards.Where(c => c.GetType() == type).ToList();
        World.Turn(pair[0], pair[1]);
    }

    // Where the card of a grid cell lies on the 5 by 5 board
    private static Vector2 OnScreen(Vector2 cell)
    {
        // For example, cell 4,0 maps to 2,-2 and cell 2,2 to the centre.
        return new Vector2(cell.x - 2f, cell.y - 2f);
    }
}
