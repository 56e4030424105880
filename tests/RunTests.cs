/*
 * Plays whole runs in the game scene and through the end-of-run screens using the Game harness. It
 * covers cutting and scoring, the three charges, waves and level-ups, the assistant bird and its
 * gifts, achievement chests, pause and loading, and ad-driven continue and coin doubling. Tests
 * advance play with SafeTap, Play, Stand and scripted Run commands. State is read back from HUD
 * texts, found objects, preferences and TreeMap.instance. Many steps wait fixed seconds, so timer
 * and effect durations are part of what is checked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RunTests
{
    [Fact]
    public void Job1_ARunCutsScoresAndEndsOnAnEmptyHealthBar()
    {
        // Each safe cut scores 5, so six cuts give 30. When the run ends, the preset Score of 10
        // is replaced by 30.
        Game game = new Game("SampleScene", ("Coins", 100), ("Score", 10));
        string[] before = game.Trunk();
        for (int i = 0; i < 6; i++) game.SafeTap();
        Assert.Equal("30", game.Text("counterText"));
        // Six cuts remove six tiles from the bottom, so old tiles 6..9 are now the lowest four.
        Assert.Equal(before.Skip(6).ToArray(), game.Trunk().Take(4).ToArray());
        // With no input, nine seconds empty the health bar. Run returns the log text, which must
        // show the leaderboard post.
        string output = game.Run("wait 9");
        Assert.Contains("health bar", game.Text("DeathRecap"));
        Assert.Equal("30", game.Text("Score"));
        Assert.Equal(30, game.prefs.getPref(game.prefs.getScore()));
        Assert.Contains("Leaderboard: posted 30", output);
    }

    [Fact]
    public void Job2_BubbleLastsNineCutsFireBurnsAnOrcIceFreezesTheHealthBar()
    {
        Game game = new Game("SampleScene", ("Bubble", 2), ("Fire", 2), ("Ice", 2));
        // The bubble survives eight cuts and is gone after the ninth, leaving one of the two
        // charges.
        game.Run("click Bubble");
        Assert.NotNull(game.Find("Bubble(Clone)"));
        for (int i = 0; i < 8; i++) game.SafeTap();
        Assert.NotNull(game.Find("Bubble(Clone)"));
        game.SafeTap();
        Assert.Null(game.Find("Bubble(Clone)"));
        Assert.Equal("x1", game.Text("BubbleCount"));

        TreeMap.instance.Ork_Troll_Spawner();
        GameObject orc = game.Objects().First(g => g.name.EndsWith("(Clone)") && g.tag is "Orc" or "Troll");
        int coins = int.Parse(game.Text("coinsText"));
        // The dragon stands on the orc's side and waits 2.5 seconds before breathing fire. The
        // burn pays 50 coins and leaves a tombstone.
        game.Stand(orc.transform.position.x < 0);
        game.Run("wait 2.5", "click Fire", "wait 2");
        Assert.Equal(coins + 50, int.Parse(game.Text("coinsText")));
        Assert.NotNull(game.Find("Tombstone(Clone)"));
        Assert.True(orc == null);
        Assert.Equal("x1", game.Text("FireCount"));

        // Three seconds in, the ice timer reads 01.98, and the health bar does not drain for the
        // next 1.5 seconds. One more second ends the freeze: the button works again and the bar
        // falls below its frozen level.
        game.Run("click Ice", "wait 3");
        Assert.Equal("01.98", game.Text("iceabilitytimertxt"));
        float frozen = TreeMap.instance.Healthbar.fillAmount;
        game.Run("wait 1.5");
        Assert.Equal(frozen, TreeMap.instance.Healthbar.fillAmount);
        Assert.Equal("x1", game.Text("IceCount"));
        game.Run("wait 1");
        Assert.True(game.CanPress("Ice"));
        Assert.True(TreeMap.instance.Healthbar.fillAmount < frozen);
    }

    [Fact]
    public void Job2_ABubbleSavesTheDragonFromOneMeteorAndFireAwayFromTheWizardFliesOn()
    {
        Game game = new Game("SampleScene", ("Bubble", 1), ("Fire", 1));
        TreeMap.instance.WizardSpawner();
        bool wizardLeft = game.Find("Wizard(Clone)").transform.position.x < 0;
        // Fire breathed away from the wizard flies on, and the dragon turns back.
        game.Stand(!wizardLeft);
        game.Run("click Fire", "wait 0.5");
        Assert.NotNull(game.Find("DragonFire(Clone)"));
        Assert.Equal(0, game.Find(wizardLeft ? "Player_Right" : "Player").transform.eulerAngles.y);
        // Keep standing away from the wizard, in steps of 0.2 seconds and at most 50 of them,
        // until a meteor appears.
        for (int i = 0; i < 50 && game.Find("Meteor(Clone)") == null; i++)
        {
            game.Stand(!wizardLeft);
            game.Run("wait 0.2");
        }
        // The bubble then takes the meteor: both are gone after two seconds and the dragon lives.
        game.Run("click Bubble", "wait 2");
        Assert.False(game.Dead);
        Assert.Null(game.Find("Bubble(Clone)"));
        Assert.Null(game.Find("Meteor(Clone)"));
    }

    [Fact]
    public void Job3_AWaveComesAtCut30To49AndTheDragonsLevelUpAfterEachModesWaves()
    {
        Game game = new Game("SampleScene", ("Fire", 50), ("MaxFire", 50));
        int cut = 0;
        // Cuts are counted until the first orc, troll or archer appears; that first wave must
        // start between cut 30 and 49.
        while (!game.Objects().Any(g => g.name is "Orc(Clone)" or "Troll(Clone)" or "Archer(Clone)"))
        {
            game.Play(1);
            cut++;
        }
        Assert.InRange(cut, 30, 49);
        SpriteRenderer sky = game.Find("Sky").GetComponent<SpriteRenderer>();
        // The sky sprite is null until the first level-up. It then becomes afternoon, with the
        // left animator's orange flag set; the loops are bounded so a missing level-up fails
        // instead of hanging.
        for (int i = 0; i < 120 && sky.sprite == null; i++) game.Play(1);
        Assert.Equal("afternoon", sky.sprite.name);
        Assert.Equal(true, TreeMap.instance.animator.parameters["orange"]);
        // The next level-up brings night with purpleright on the right animator, with no death
        // along the way, and wizards follow later.
        for (int i = 0; i < 400 && sky.sprite.name == "afternoon"; i++) game.Play(1);
        Assert.False(game.Dead);
        Assert.Equal("night", sky.sprite.name);
        Assert.Equal(true, TreeMap.instance.animatorright.parameters["purpleright"]);
        for (int i = 0; i < 200 && game.Find("Wizard(Clone)") == null; i++) game.Play(1);
        Assert.NotNull(game.Find("Wizard(Clone)"));
    }

    [Fact]
    public void Job4_TheAssistantBirdComesAtCut50AndItsCaughtEggGivesACharge()
    {
        Game game = new Game("SampleScene", ("Assistant", 1), ("Fire", 20), ("MaxFire", 20));
        // Right after the scene starts, the assistant preference preset to 1 already reads 0.
        Assert.Equal(0, game.prefs.getPref(game.prefs.getAssistant()));
        // 49 cuts bring no bird; the 50th does.
        game.Play(49);
        Assert.Null(game.Find("Bird(Clone)"));
        game.Play(1);
        Assert.NotNull(game.Find("Bird(Clone)"));
        for (int i = 0; i < 40 && game.Find("Egg(Clone)") == null; i++) game.Play(1);
        Assert.NotNull(game.Find("Egg(Clone)"));
        string[] counts = null;
        // counts is taken before each step, so it holds the charges from just before the egg
        // disappears.
        for (int i = 0; i < 20 && game.Find("Egg(Clone)") != null; i++)
        {
            counts = Counts(game);
            game.Play(1);
        }
        Assert.False(game.Dead);
        Image popup = TreeMap.instance.achievementImage;
        Assert.True(popup.gameObject.activeSelf);
        // The popup sprite names the gifted charge: bubble, fire and ice map to indexes 0 to 2 of
        // Counts, and that count must have risen by one.
        int gift = System.Array.IndexOf(new[] { "bubble", "fire", "ice" }, popup.sprite.name);
        Assert.Equal(int.Parse(counts[gift]) + 1, int.Parse(Counts(game)[gift]));

        // An enemy's cut, as an orc's chop, that reaches cut 50 brings the bird on the next tap.
        game = new Game("SampleScene", ("Assistant", 1), ("Fire", 20), ("MaxFire", 20));
        game.Play(49);
        TreeMap.instance.CutRoot();
        game.Play(1);
        Assert.False(game.Dead);
        Assert.NotNull(game.Find("Bird(Clone)"));
    }

    /// <summary>
    /// Counts drops the leading x of each HUD count, so x5 becomes 5.
    /// </summary>
    static string[] Counts(Game game) => new[] { "BubbleCount", "FireCount", "IceCount" }.Select(t => game.Text(t).Substring(1)).ToArray();

    [Fact]
    public void EachGiftRaisesTheChargeItsPopupShows()
    {
        Game game = new Game("SampleScene", ("Bubble", 1), ("Fire", 1), ("Ice", 1));
        TreeMap map = TreeMap.instance;
        // Each gift raises its charge from 1 to 2 and switches the popup sprite to that kind.
        foreach ((System.Action gift, string sprite, string count) in new (System.Action, string, string)[]
            { (map.FireGift, "fire", "FireCount"), (map.IceGift, "ice", "IceCount"), (map.BubbleGift, "bubble", "BubbleCount") })
        {
            gift();
            Assert.Equal(sprite, map.achievementImage.sprite.name);
            Assert.Equal("x2", game.Text(count));
        }
    }
}

public class EndOfRunTests
{
    [Fact]
    public void Job5_EachReachedAchievementOpensItsChestOnceAndItsRewardIsSaved()
    {
        // Twenty cuts give a score of 100, reaching the score achievement, and the AchOrc preset
        // of 10 already meets the orc one.
        Game game = new Game("SampleScene", ("Coins", 7), ("AchOrc", 10));
        for (int i = 0; i < 20; i++) game.SafeTap();
        int runCoins = int.Parse(game.Text("coinsText"));
        game.Run("wait 9");
        Assert.Equal(100, game.prefs.getPref(game.prefs.getscroreName()));
        Assert.Equal("Achievement Unlocked!", game.Text("Caption"));
        game.Run("click Chest");
        Assert.Equal("Score 100 in a run", game.Text("Caption"));
        Assert.Equal("100", game.Text("RewardAmount"));
        Assert.Equal("coins", game.Find("RewardKind").GetComponent<UnityEngine.UI.Image>().sprite.name);
        // The stored coins are the preset 7, plus the run's coins, plus the 100-coin reward.
        Assert.Equal(7 + runCoins + 100, game.prefs.getPref(game.prefs.getCoins()));
        // Each chest shows for about three seconds before the next one can be opened. The orc
        // chest's reward brings gems to 3.
        game.Run("wait 3.1", "click Chest");
        Assert.Equal("Burn 10 orcs", game.Text("Caption"));
        Assert.Equal(3, game.prefs.getPref(game.prefs.getGems()));
        game.Run("wait 3.1");
        Assert.Null(game.Find("AchievementPanel"));
        Assert.NotNull(game.Find("GameOver"));

        // A second run that reaches the same marks shows no achievement panel, so each chest opens
        // only once.
        game.Run("click Restart");
        for (int i = 0; i < 20; i++) game.SafeTap();
        game.Run("wait 9");
        Assert.Null(game.Find("AchievementPanel"));
        Assert.NotNull(game.Find("GameOver"));
    }

    [Fact]
    public void Job6_PauseResumeRestartMenuAndLoading()
    {
        Game game = new Game("SampleScene");
        for (int i = 0; i < 3; i++) game.SafeTap();
        // Taps made while paused do not cut: three cuts give 15 on both score texts.
        game.Run("click Pause", "tap left", "tap right");
        Assert.Equal("15", game.Text("PausedScore"));
        Assert.Equal("15", game.Text("counterText"));
        game.Run("click Resume");
        Assert.Null(game.Find("Paused"));
        // After resuming, one more cut makes 20.
        game.SafeTap();
        Assert.Equal("20", game.Text("counterText"));
        game.Run("click Pause", "click Restart");
        Assert.Equal("0", game.Text("counterText"));
        game.Run("click Pause", "click Menu");
        Assert.Equal("MainMenuScene", Host.sceneName);

        // After a run ends, LoadLevel shows a loading panel whose progress is between 0.1 and 0.9
        // at 0.2 seconds. Within another 0.5 seconds the panel is gone and the game scene is
        // loaded.
        game.Run("scene SampleScene", "wait 9", "click LoadLevel", "wait 0.2");
        Assert.NotNull(game.Find("Loading"));
        Assert.InRange(game.Find("Progress").GetComponent<UnityEngine.UI.Slider>().value, 0.1f, 0.9f);
        game.Run("wait 0.5");
        Assert.Null(game.Find("Loading"));
        Assert.Equal("SampleScene", Host.sceneName);
    }

    [Fact]
    public void Job7_AdsContinueTheRunAndDoubleTheCoinsOrSayTheyFailed()
    {
        Game game = new Game("SampleScene", ("Coins", 10));
        for (int i = 0; i < 17; i++) game.SafeTap();
        int runCoins = int.Parse(game.Text("coinsText"));
        Assert.True(runCoins > 0);
        while (!game.Dead) game.Run(game.Trunk().Take(2).Contains("BranchLeft") ? "tap left" : "tap right");
        // A result of 0 makes the ad fail: the info text mentions connection and Continue stays
        // available.
        AdManager.instance.result = 0;
        game.Run("click Continue");
        Assert.Contains("connection", game.Text("ContinueInfo"));
        Assert.True(game.CanPress("Continue"));
        AdManager.instance.result = 1;
        // A result of 1 succeeds: doubling saves the preset 10 plus twice the run's coins, then
        // disables the button.
        game.Run("click DoubleCoins");
        Assert.Equal(10 + runCoins * 2, game.prefs.getPref(game.prefs.getCoins()));
        Assert.False(game.CanPress("DoubleCoins"));
        // A successful continue revives the dragon with a full health bar.
        game.Run("click Continue");
        Assert.False(game.Dead);
        Assert.Equal(1, TreeMap.instance.Healthbar.fillAmount);
        game.SafeTap();
        Assert.False(game.Dead);
        // The counter reads 95, that is 19 cuts at 5 each, so the continued run keeps its earlier
        // score.
        Assert.Equal((5 * 19).ToString(), game.Text("counterText"));
        game.Run("wait 9");
        Assert.True(game.Dead);
        // After the second death the stored coins equal 10, plus runCoins, plus the final coin
        // counter.
        Assert.Equal(10 + runCoins + int.Parse(game.Text("coinsText")), game.prefs.getPref(game.prefs.getCoins()));
    }
}
