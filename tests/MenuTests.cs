/*
 * Drives the menu-side scenes (tutorial, shop, daily spin and settings) through a Game harness. It
 * also covers the player save file, the trunk generator and the drifting clouds. Each test builds
 * its own Game from a scene name and optional preference pairs, then sends scripted taps, clicks,
 * waits and scene loads through Run. Results are read back through visible texts, button states,
 * found objects and stored preferences. Host.sceneName is checked after a click to confirm which
 * scene a button leads to.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void Job8_TheTutorialTeachesEachLessonInOrderAndEnds()
    {
        Game game = new Game("TutorialScene");
        // A fresh tutorial starts with five fire charges, shown as x5.
        Assert.Equal("x5", game.Text("FireCount"));
        // Each row is the input script for one lesson. Before a row runs, the lesson of that index
        // must be the only object named Lesson-something, so overlapping or skipped lessons fail
        // the loop.
        string[][] lessons =
        {
            new[] { "tap right", "tap right", "tap left", "wait 0.5" },
            new[] { "click Fire", "wait 3" },
            new[] { "wait 8" },
            new[] { "wait 2", "click Fire", "wait 3" },
            new[] { "tap right", "wait 8" },
            new[] { "click Ice", "wait 5.5" },
            new[] { "click Bubble", "wait 6" },
            new[] { "tap right", "wait 6" },
            new[] { "wait 3" },
        };
        for (int i = 0; i < lessons.Length; i++)
        {
            Assert.Equal(new[] { "Lesson" + i }, game.Objects().Where(g => g.name.StartsWith("Lesson")).Select(g => g.name));
            game.Run(lessons[i]);
        }
        Assert.NotNull(game.Find("TutorialEnd"));
        // After all nine lessons the first-time preference reads 2.
        Assert.Equal(2, game.prefs.getPref(game.prefs.getFirsttime()));
        game.Run("click Exit");
        Assert.Equal("MainMenuScene", Host.sceneName);
    }

    [Fact]
    public void Job9_TheShopSellsChargesForCoinsAndCapsAndAssistantsForGems()
    {
        // Fire starts at 6 under a cap of 10, so Fire1 fits while Fire5 would reach 11. Bubble5
        // fits its cap of 10. Ice1 stays disabled with no ice cap given here.
        Game game = new Game("ShopScene", ("Coins", 3000), ("Gems", 35), ("Fire", 6), ("MaxFire", 10), ("MaxBubble", 10));
        Assert.True(game.CanPress("Fire1"));
        Assert.False(game.CanPress("Fire5"));
        Assert.True(game.CanPress("Bubble5"));
        Assert.False(game.CanPress("Ice1"));
        // Cap purchases sit under the gem category, so FireCap is absent until that category is
        // opened.
        Assert.Null(game.Find("FireCap"));
        game.Run("click Fire1");
        // One fire charge costs 500 coins here: 3000 drops to 2500, and the stock label reads
        // 7/10.
        Assert.Equal(7, game.prefs.getPref(game.prefs.getFire()));
        Assert.Equal("2500", game.Text("Coins"));
        Assert.Equal("7/10", game.Text("FireStock1"));

        game.Run("click GemCat");
        Assert.Null(game.Find("Fire1"));
        game.Run("click FireCap");
        // Buying the fire cap raises MaxFire from 10 to 50, and that button is then disabled.
        Assert.Equal(50, game.prefs.getPref(game.prefs.getMaxFire()));
        Assert.False(game.CanPress("FireCap"));
        // After eight assistants are bought, the smaller 3-assistant tier can no longer be
        // pressed.
        game.Run("click Assistants8");
        Assert.Equal(8, game.prefs.getPref(game.prefs.getAssistant()));
        Assert.False(game.CanPress("Assistants3"));
        game.Run("click GoldCat");
        // Back in the coin category, the raised cap lets Fire5 through: 7 + 5 stays under 50.
        Assert.True(game.CanPress("Fire5"));
        Assert.Equal("7/50", game.Text("FireStock5"));

        game.Run("click Ad");
        Assert.Equal(5, game.prefs.getPref(game.prefs.getGems()));
        Assert.False(game.CanPress("Ad"));
        // The regex accepts 00m 59s or 01m 00s to allow for one tick passing, and it includes the
        // trailing space the timer text carries.
        Assert.Matches("^(00m 59|01m 00)s $", game.Text("AdTimer"));
        game.Run("click Close");
        Assert.Equal("MainMenuScene", Host.sceneName);
    }

    [Fact]
    public void Job10_TheDailySpinPaysOnceThenWaitsADay()
    {
        Game game = new Game("MainMenuScene", ("Coins", 50));
        game.Run("click Spin");
        Assert.Equal("SpinWheelScene", Host.sceneName);
        // Close stays disabled until the wheel has been spun.
        Assert.False(game.CanPress("Close"));
        game.Run("touch", "wait 10");
        string prize = game.Text("Prize");
        // The expected prefix is picked from the prize text itself: a gem prize must read You win
        // 1 gem, the losing slot starts with Sorry, and the rest start with You win.
        Assert.StartsWith(prize.Contains("gem") ? "You win 1 gem" : prize.Contains("Sorry") ? "Sorry" : "You win", prize);
        // The coin label on the wheel scene must match the stored coin preference after the
        // payout.
        Assert.Equal(game.Text("Coins"), game.prefs.getPref(game.prefs.getCoins()).ToString());
        Assert.True(game.CanPress("Close"));
        // A second touch leaves the prize unchanged, so the wheel pays once per visit.
        game.Run("touch", "wait 10");
        Assert.Equal(prize, game.Text("Prize"));
        game.Run("click Close");
        Assert.False(game.CanPress("Spin"));
        // Back on the main menu the spin is locked, and its timer shows about a day left, again
        // allowing for one tick.
        Assert.Matches("^(23h 59m|24h 00m)", game.Text("SpinTimer"));
    }

    [Fact]
    public void Job11_SettingsCloseToTheMainMenu()
    {
        Game game = new Game("SettingsScene");
        game.Run("click Close");
        Assert.Equal("MainMenuScene", Host.sceneName);
    }

    [Fact]
    public void Job12_ThePlayerSaveFileKeepsCoinsChargesAndBestScore()
    {
        Game game = new Game("TutorialScene");
        PlayerManager player = game.Find("PlayerManager").GetComponent<PlayerManager>();
        // A fresh player manager starts at 1000 coins.
        Assert.Equal(1000, player.getCoins());
        player.SetCoins(234);
        player.setAbilities("FIRE", 3);
        player.setHighScore(90);
        player.Save();
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "player.sav")));
        // Reloading the scene rebuilds the player manager, which must then read the saved file.
        game.Run("scene TutorialScene");
        player = game.Find("PlayerManager").GetComponent<PlayerManager>();
        // As this test expects, SetCoins and setAbilities add to the current values: coins 1000 +
        // 234 = 1234 and fire 5 + 3 = 8. Bubble and freeze keep 5, and the high score is 90.
        Assert.Equal(new[] { 1234, 5, 8, 5, 90 }, new[] { player.getCoins(), player.getSpecificAbility("BUBBLE"), player.getSpecificAbility("FIRE"), player.getSpecificAbility("FREEZE"), player.getHighScore() });
        // The tutorial's fire label reflects the loaded charge count.
        Assert.Equal("x8", game.Text("FireCount"));
    }

    [Fact]
    public void Job13_TheTrunkGeneratorKeepsOppositeBranchesApartAsItBurns()
    {
        new Game("MainMenuScene");
        // The tile prefabs are tagged with their own names so that the tiles query below can pick
        // them out by tag.
        TreeManager tree = new GameObject("Tree").AddComponent<TreeManager>();
        tree.Tiles = Scenes.TileKinds.Select(kind => Host.Prefab(kind)).ToArray();
        foreach (GameObject tile in tree.Tiles) tile.tag = tile.name;
        tree.MapGenerator(0);
        Func<GameObject[]> tiles = () => Host.Active().Where(g => Scenes.TileKinds.Contains(g.tag)).OrderBy(g => g.transform.position.y).ToArray();
        // MapGenerator(0) lays out ten tiles, sorted here from lowest to highest.
        Assert.Equal(10, tiles().Length);
        for (int burn = 0; burn < 50; burn++)
        {
            GameObject[] before = tiles();
            // mustToAdd is read by reflection; -1 means no tile is queued.
            int queued = Game.Field<int>(tree, "mustToAdd");
            // missing is the first of the first three tile kinds absent from the top three tiles
            // (indexes 7 to 9), or -1 if all three are present.
            int missing = Enumerable.Range(0, 3).FirstOrDefault(k => !before.Skip(7).Any(g => g.tag == Scenes.TileKinds[k]), -1);
            tree.BurnTree();
            Host.Frame();
            GameObject[] after = tiles();
            Assert.Equal(10, after.Length);
            // Each burn shifts the stack down by one: old tiles 1..9 become new 0..8, a new top
            // tile sits at y 7.81, and the lowest sits at -3.35.
            Assert.Equal(before.Skip(1), after.Take(9));
            Assert.Equal(7.81f, after[9].transform.position.y, 3);
            Assert.Equal(-3.35f, after[0].transform.position.y, 3);
            // With nothing queued and a kind missing from the top three, the new tile is that
            // kind. Otherwise it is a Trunk, with the missing kind queued for the next burn.
            if (queued == -1 && missing != -1) Assert.True(after[9].tag == Scenes.TileKinds[missing] || after[9].tag == "Trunk" && Game.Field<int>(tree, "mustToAdd") == missing);
            string kinds = string.Join(" ", after.Select(g => g.tag));
            // The stack is joined bottom to top, so a left and a right branch next to each other
            // in either order fail these checks.
            Assert.DoesNotContain("BranchLeft BranchRight", kinds);
            Assert.DoesNotContain("BranchRight BranchLeft", kinds);
        }
    }

    [Fact]
    public void Job14_OneCloudAtATimeDriftsLeftAndANewOneComesAfterIt()
    {
        Game game = new Game("MainMenuScene");
        // Exactly one cloned cloud exists at the start, at x 15.
        GameObject cloud = game.Objects().Single(g => g.name.StartsWith("Cloud") && g.name.EndsWith("(Clone)"));
        Assert.Equal(15, cloud.transform.position.x, 1);
        game.Run("wait 10");
        // After 10 seconds it is near x 0, so it drifts about 1.5 units per second.
        Assert.Equal(0, cloud.transform.position.x, 0);
        game.Run("wait 10.1");
        // A destroyed Unity object compares equal to null through its overloaded ==, hence this
        // check instead of Assert.Null.
        Assert.True(cloud == null);
        GameObject next = game.Objects().Single(g => g.name.StartsWith("Cloud") && g.name.EndsWith("(Clone)"));
        // The replacement starts between x 14.5 and 15, allowing for the time that passed after it
        // spawned.
        Assert.InRange(next.transform.position.x, 14.5f, 15);
    }
}
