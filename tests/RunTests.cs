using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
    [Fact]
    public void Job1_ARunCutsScoresAndEndsOnAnEmptyHealthBar()
    {
        Game game = new Game("SampleScene", ("Coins", 100), ("Score", 10));
        string[] before = game.Trunk();
        for (int i = 0; i < 6; i++) game.SafeTap();
        Assert.Equal("30", game.Text("counterText"));
        Assert.Equal(before.Skip(6).ToArray(), game.Trunk().Take(4).ToArray());
        string output = game.Run("wait 9");
        Assert.Contains("health bar", game.Text("DeathRecap"));
        Assert.Equal("30", game.Text("Score"));
        Assert.Equal(30, game.prefs.getPref(game.prefs.getScore()));
        Assert.Contains("Leaderboard: posted 30", output);
        Assert.True(game.CanPress("Continue"));
    }
}
