/*
 * Checks single gameplay and economy rules: branch and enemy kills, coin pickup, the generator's
 * choice of the next tile, shop tier gating, wheel payouts by stop angle, the spin and ad
 * cooldowns, save-file fallback, wave contents and achievement counting. Rules that depend on
 * chance are checked over many cuts or several seeds instead of one outcome. Private fields such
 * as mustToAdd are read with Game.Field. Preferences are preset through the Game constructor or
 * PlayerPrefs before a scene loads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Theory]
    [InlineData("left", "BranchLeft")]
    [InlineData("right", "BranchRight")]
    public void ABranchInTheTwoLowestTilesKillsOnlyTheDragonOnItsSide(string side, string branch)
    {
        Game game = new Game("SampleScene");
        while (!game.Trunk().Take(2).Contains(branch)) game.SafeTap();
        // With the branch in the two lowest tiles, tapping the other side must not kill the
        // dragon.
        game.Run(side == "left" ? "tap right" : "tap left");
        Assert.False(game.Dead);
        while (!game.Trunk().Take(2).Contains(branch)) game.SafeTap();
        // Tapping the branch's own side kills it, and the recap names branches.
        game.Run("tap " + side);
        Assert.True(game.Dead);
        Assert.Contains("branches", game.Text("DeathRecap"));
    }

    [Theory]
    [InlineData("orc", true)]
    [InlineData("orc", false)]
    [InlineData("archer", true)]
    [InlineData("archer", false)]
    public void AnEnemyKillsTheDragonOnItsSideElseItCutsTheTrunk(string enemy, bool sameSide)
    {
        Game game = new Game("SampleScene");
        // Either an orc or troll, or an archer, is spawned directly. Its side is taken from the
        // spawn x, where negative means left.
        if (enemy == "orc") TreeMap.instance.Ork_Troll_Spawner();
        else TreeMap.instance.ArcherSpawner();
        GameObject spawned = game.Objects().Last(g => g.name.EndsWith("(Clone)"));
        bool enemyLeft = spawned.transform.position.x < 0;
        // Slow cuts, so that no wave comes before the enemy's end.
        for (int i = 0; i < 30 && !game.Dead && spawned != null; i++)
        {
            // Stand keeps the dragon on the enemy's side when sameSide is true, else on the other
            // side.
            game.Stand(enemyLeft == sameSide);
            int score = int.Parse(game.Text("counterText"));
            game.Run("wait 0.45");
            // The score is read after Stand and compared after the wait, so a rise there comes
            // from the enemy cutting the trunk, which passes the away-side cases.
            if (!sameSide && int.Parse(game.Text("counterText")) > score) return;
        }
        // Leaving the loop without that return is valid only on the same side, where the dragon
        // must have died by sword or arrow.
        Assert.True(sameSide);
        Assert.True(game.Dead);
        Assert.Contains(enemy == "orc" ? "sword" : "arrow", TreeMap.instance.deathrecaptxt.text);
    }

    [Fact]
    public void ACoinPaysFiveOnlyToTheDragonOnItsSide()
    {
        foreach (bool sameSide in new[] { true, false })
        {
            Game game = new Game("SampleScene");
            // low picks a cloned coin at or below y -1.19; SafeTap keeps cutting until such a coin
            // exists.
            Func<GameObject> low = () => game.Objects().FirstOrDefault(g => g.name == "Coin(Clone)" && g.transform.position.y <= -1.19f);
            while (low() == null) game.SafeTap();
            bool coinLeft = low().transform.position.x < 0;
            int coins = int.Parse(game.Text("coinsText"));
            game.Run(coinLeft == sameSide ? "tap left" : "tap right");
            // The same side pays 5 and the far side pays nothing. In both cases the coin is gone
            // after the tap.
            Assert.Equal(sameSide ? coins + 5 : coins, int.Parse(game.Text("coinsText")));
            Assert.Null(low());
        }
    }

    [Fact]
    public void ACutPlacesTheQueuedTileElseAKindMissingFromTheThreeBelowOrOneUnlikeTwoEqualTilesAndNeverOppositeBranchesTogether()
    {
        Game game = new Game("SampleScene");
        TreeMap map = TreeMap.instance;
        string[] kinds = Scenes.TileKinds;
        int queuedSeen = 0;
        for (int cut = 0; cut < 300; cut++)
        {
            // The queue is read before the cut, since the cut may both use it and queue a new
            // kind.
            int queued = Game.Field<int>(map, "mustToAdd");
            string[] below = game.Trunk();
            map.CutRoot();
            Host.Frame();
            string[] trunk = game.Trunk();
            string top = trunk[9];
            // A queued kind must appear as the new top tile; queuedSeen counts how often this path
            // ran.
            if (queued != -1)
            {
                queuedSeen++;
                Assert.Equal(kinds[queued], top);
            }
            else
            {
                // With nothing queued, two equal top tiles force a different new tile. For
                // example, if the top two are both Trunk, the new one cannot be Trunk.
                if (below[8] == below[9]) Assert.NotEqual(below[9], top);
                int missing = Enumerable.Range(0, 3).FirstOrDefault(k => !below.Skip(7).Contains(kinds[k]), -1);
                // A kind missing from the top three is placed now, or kinds[0] is placed and the
                // missing kind is queued.
                if (missing != -1) Assert.True(top == kinds[missing] || top == kinds[0] && Game.Field<int>(map, "mustToAdd") == missing);
            }
            // Sorting the pair makes the check order-free: opposite branches in the top two tiles
            // fail either way.
            Assert.False(new[] { trunk[8], top }.OrderBy(k => k).SequenceEqual(new[] { "BranchLeft", "BranchRight" }));
        }
        // The 300 cuts must reach the queued path at least once, or its check above would never
        // have run.
        Assert.True(queuedSeen > 0);
    }

    [Fact]
    public void EachShopTierNeedsItsPriceInCoinsAndRoomUnderTheCap()
    {
        // Bubble at 41 under a cap of 50 lets Bubble5 reach 46, but Bubble10 would reach 51. Fire
        // starts at 0 (20/50 after two tens), so Fire50 fits the cap and fails on price.
        Game game = new Game("ShopScene", ("Coins", 10000), ("MaxBubble", 50), ("MaxFire", 50), ("MaxIce", 50), ("Bubble", 41));
        Assert.True(game.CanPress("Bubble5"));
        Assert.False(game.CanPress("Bubble10"));
        Assert.True(game.CanPress("Ice10"));
        Assert.False(game.CanPress("Ice50"));
        Assert.True(game.CanPress("Fire10"));
        Assert.False(game.CanPress("Fire50"));
        // Two Fire10 purchases at 5000 each spend all 10000 coins, so even the 1-tier buttons
        // become disabled.
        game.Run("click Fire10", "click Fire10");
        Assert.False(game.CanPress("Fire1"));
        Assert.False(game.CanPress("Bubble1"));
        Assert.Equal(0, game.prefs.getPref(game.prefs.getCoins()));
        Assert.Equal("20/50", game.Text("FireStock10"));
    }

    /// <summary>
    /// Maps the wheel's rounded final z angle in degrees to the prize text and the coins and gems
    /// it adds; the eight slots are 45 degrees apart.
    /// </summary>
    static readonly Dictionary<int, (string text, int coins, int gems)> Prizes = new Dictionary<int, (string, int, int)>
    {
        [0] = ("You win 500 coins", 500, 0), [45] = ("You win 1000 coins", 1000, 0), [90] = ("You win 1500 coins", 1500, 0),
        [135] = ("You win 2000 coins", 2000, 0), [180] = ("You win 1 gem", 0, 1), [225] = ("Sorry... try next time!", 0, 0),
        [270] = ("You win 200 coins", 200, 0), [315] = ("You win 300 coins", 300, 0),
    };

    [Fact]
    public void TheWheelPaysThePrizeOfTheAngleItStopsAt()
    {
        HashSet<int> seen = new HashSet<int>();
        for (int seed = 1; seed <= 12; seed++)
        {
            Game game = new Game("SpinWheelScene", ("Coins", 10), ("Gems", 1));
            // Each seed gives a different spin, and twelve seeds must reach more than three
            // distinct angles so that several slots are covered.
            game.Run("seed " + seed, "touch", "wait 10");
            // The rounded angle must be one of the dictionary keys, or the lookup throws.
            int angle = Mathf.RoundToInt(game.Find("Wheel").transform.eulerAngles.z);
            seen.Add(angle);
            Assert.Equal(Prizes[angle].text, game.Text("Prize"));
            // For example, a stop at 90 adds 1500 to the starting 10, for 1510 coins.
            Assert.Equal(10 + Prizes[angle].coins, game.prefs.getPref(game.prefs.getCoins()));
            Assert.Equal(1 + Prizes[angle].gems, game.prefs.getPref(game.prefs.getGems()));
        }
        Assert.True(seen.Count > 3);
    }

    [Fact]
    public void TheSpinWaitsADayAndTheShopAdAMinute()
    {
        // Ago returns the ticks of DateTime.Now minus the span, as a string, which is the form the
        // test writes into Lastspintime and Lastadstime.
        string Ago(TimeSpan span) => (DateTime.Now.Ticks - span.Ticks).ToString();
        Game game = new Game("MainMenuScene");
        // A last spin 23h 0m 30s ago leaves 59m 30s, shown as 00h 59m.
        PlayerPrefs.SetString("Lastspintime", Ago(TimeSpan.FromHours(23) + TimeSpan.FromSeconds(30)));
        game.Run("scene MainMenuScene");
        Assert.False(game.CanPress("Spin"));
        Assert.StartsWith("00h 59m", game.Text("SpinTimer"));
        // Just over 24 hours ago reopens the spin.
        PlayerPrefs.SetString("Lastspintime", Ago(TimeSpan.FromHours(24.01)));
        game.Run("scene MainMenuScene");
        Assert.True(game.CanPress("Spin"));

        // A last ad 30.5 seconds ago leaves 29.5 seconds of the minute, shown as 00m 29s.
        PlayerPrefs.SetString("Lastadstime", Ago(TimeSpan.FromSeconds(30.5)));
        game.Run("scene ShopScene");
        Assert.False(game.CanPress("Ad"));
        Assert.Equal("00m 29s ", game.Text("AdTimer"));
        PlayerPrefs.SetString("Lastadstime", Ago(TimeSpan.FromSeconds(61)));
        game.Run("scene ShopScene");
        Assert.True(game.CanPress("Ad"));
    }

    [Fact]
    public void AMissingShortOrWrongLengthSaveFileLoadsTheDefaults()
    {
        new Game("MainMenuScene");
        string file = Path.Combine(Application.persistentDataPath, "player.sav");
        // The defaults are 1000 coins, three charges of 5 and a score of 0. With no file present
        // yet, they come back directly.
        int[] defaults = { 1000, 5, 5, 5, 0 };
        Assert.Equal(defaults, SaveLoadManager.LoadPlayer());
        // The first file holds five ints but begins with 4, and the second holds only three ints.
        // Both must fall back to the defaults.
        foreach (int[] content in new[] { new[] { 4, 1, 2, 3, 4 }, new[] { 5, 1, 2 } })
        {
            File.WriteAllBytes(file, content.SelectMany(BitConverter.GetBytes).ToArray());
            Assert.Equal(defaults, SaveLoadManager.LoadPlayer());
        }
    }

    [Fact]
    public void WavesHoldWizardsOnlyInMode2AndAreNeverEmptyAndAreReplacedWhenInitialisedAgain()
    {
        EnemySpawner spawner = new EnemySpawner();
        foreach (int mode in new[] { 0, 1, 2 })
        {
            spawner.initializeWave1();
            spawner.initializeWave2(mode);
            spawner.initializeWave3(mode);
            spawner.initializeWave4();
            // waves lists the wave numbers each mode must fill: mode 0 fills wave 1, mode 1 waves
            // 1 to 3, and mode 2 waves 2 to 4. Only mode 2's waves above 1 contain wizards.
            int[] waves = mode == 0 ? new[] { 1 } : mode == 1 ? new[] { 1, 2, 3 } : new[] { 2, 3, 4 };
            foreach (int n in waves)
            {
                Assert.NotEmpty(spawner.getWaves(n));
                Assert.Equal(mode == 2 && n > 1, spawner.getWaves(n).Contains(EnemySpawner.Enemies.wizard));
            }
        }
        int count = spawner.getWaves(2).Count;
        spawner.initializeWave2(2);
        // Initialising wave 2 again must keep its size, so the list is replaced and not appended
        // to.
        Assert.Equal(count, spawner.getWaves(2).Count);
    }

    [Fact]
    public void AnAchievementComesFromTheCountsARunLeavesAndOnlyOnce()
    {
        // The orc counts meet both orc achievements, while the run score of 95 is still short of
        // 100.
        Game game = new Game("MainMenuScene", ("AchOrc", 10), ("AchOrcIn1", 1), ("RunScore", 95));
        Assert.Equal(new[] { "Burn an orc", "Burn 10 orcs" }, new Achievements().CheckAchievementProgress().Select(a => a.getTitle()));
        game.prefs.setPref(game.prefs.getscroreName(), 100);
        // Raising the score preference to 100 reports only the score achievement; the orc ones are
        // not reported again, and the next check reports nothing.
        Assert.Equal(new[] { "Score 100 in a run" }, new Achievements().CheckAchievementProgress().Select(a => a.getTitle()));
        Assert.Empty(new Achievements().CheckAchievementProgress());
    }
}
