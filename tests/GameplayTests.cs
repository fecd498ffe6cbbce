/*
 * xUnit checks driven only by Example.Command strings, reading the one-line replies and fields of
 * Example.game. The constructor reloads scene 0 before each test, but Time.time and
 * Application.quitting are not reset by it and carry over.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests
{
    Gameplay game => Example.game;

    public GameplayTests() => Example.Load();

    /// <summary>
    /// Runs the commands in order and returns only the last reply.
    /// </summary>
    static string Play(params string[] commands) => commands.Aggregate("", (_, command) => Example.Command(command));

    // Clicks the cup that many places on from the coin's.
    string Pick(int shift) => Play($"click {400 + 100 * game.containers[(game.coinpos + shift) % 3].transform.position.x} 260");

    [Fact]
    public void StartLowersCupsOverHiddenCoin()
    {
        // The second "start" finds no active Start object, so the reply is the state after one;
        // cups sit at 260, the Coin's height.
        Assert.Equal("\"\" Stakan(200,260) Stakan(400,260) Stakan(600,260)", Play("start", "start"));
    }

    [Fact]
    public void ShuffleEndsWithCupsInPlaceAndCoinShown()
    {
        string line = Play("start", "wait 3");
        Assert.StartsWith("\"Выберите стакан", line);
        Assert.EndsWith($" Coin({400 + 100 * game.containers[game.coinpos].transform.position.x},260)", line);
        // Sorted, since the shuffle may leave cups in any order.
        Assert.Equal([-2f, 0, 2], game.containers.Select(c => c.transform.position.x).Order());
        Assert.False(game.Move);
    }

    [Fact]
    public void CupOverCoinWinsOnceARound()
    {
        Play("start", "wait 3");
        Assert.StartsWith("\"Вы победили!\" Restart(", Pick(0));
        Assert.StartsWith("\"Вы победили!", Pick(1));
    }

    [Fact]
    public void OtherCupRisesAndLoses()
    {
        Play("start", "wait 3");
        // The picked cup rises from 260 to 310.
        Assert.Matches("^\"Вы проиграли.*,310\\)", Pick(1));
    }

    [Fact]
    public void RestartOnlyAfterPickLoadsAFreshRound()
    {
        var first = game;
        Play("start", "wait 3", "restart");
        // Restart is still hidden before any pick, so "restart" is ignored and game stays the same
        // object.
        Assert.Same(first, game);
        Assert.StartsWith("\"\" Start(200,50) Stakan", Play("click 400 550", "restart"));
        Assert.NotSame(first, game);
        Assert.Equal(0, game.i);
    }

    [Fact]
    public void ExitQuits()
    {
        Play("exit");
        Assert.True(Application.quitting);
    }
}
