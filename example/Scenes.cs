/*
 * Builds each scene's object tree in code. Register pairs each scene name, in build order, with a
 * builder method. Each builder creates objects through Obj, Add, Txt, Btn and Prefab, points the
 * scripts' fields at those objects and hooks buttons to script methods. Wire fills a script's
 * fields from a name-to-value map by reflection, and gives unset serialized UI, sound, sprite,
 * animation and particle fields blank objects. Run, the largest builder, serves both the game and
 * the tutorial and swaps in the tutorial's map, touch handler and manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// What the scene files would hold: each scene's objects, with the names, tags, children and
/// components that the scripts look up, their serialized fields, and each button's onClick. The
/// art is left out: sprites and sounds are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each tile kind is also the name and the tag of its tile prefab.
    /// </summary>
    public static readonly string[] TileKinds = { "Trunk", "BranchLeft", "BranchRight" };

    /// <summary>The build list, in order: LoadLevel and LoadSceneAsync count from 0.</summary>
    public static void Register()
    {
        // A scene's position in this list is its index. The LoadLevel button built in Run passes
        // 1, which is SampleScene, so reordering the list changes where that button leads.
        Host.AddScene("MainMenuScene", MainMenu);
        Host.AddScene("SampleScene", () => Run(false));
        Host.AddScene("TutorialScene", () => Run(true));
        Host.AddScene("ShopScene", Shop);
        Host.AddScene("SpinWheelScene", SpinWheel);
        Host.AddScene("SettingsScene", Settings);
    }

    /// <summary>
    /// A null parent leaves the object at the root.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, params Type[] components)
    {
        GameObject g = new GameObject(name, components);
        g.transform.parent = parent;
        return g;
    }

    /// <summary>
    /// Returns the same object, so placement can wrap creation. The z coordinate is always 0.
    /// </summary>
    static GameObject At(GameObject g, float x, float y)
    {
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }

    /// <summary>
    /// Every object made this way carries an AudioSource beside T.
    /// </summary>
    static T Add<T>(string name, Transform parent = null) where T : Component =>
        Obj(name, parent, typeof(T), typeof(AudioSource)).GetComponent<T>();

    /// <summary>
    /// The text starts empty unless one is given. Only TutorialManager's lesson texts are given one
    /// in this builder.
    /// </summary>
    static Text Txt(string name, Transform parent = null, string text = "")
    {
        Text t = Add<Text>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>
    /// The listener is bound when the button is built, so the script that owns the method must
    /// already exist. The button also gets an Image and an AudioSource.
    /// </summary>
    static Button Btn(string name, UnityAction onClick, Transform parent = null)
    {
        Button b = Obj(name, parent, typeof(Button), typeof(Image), typeof(AudioSource)).GetComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>
    /// Every prefab gets an AudioSource added to the listed components, and its tag defaults to
    /// Untagged.
    /// </summary>
    static GameObject Prefab(string name, string tag = "Untagged", params Type[] components)
    {
        GameObject p = Host.Prefab(name, components.Append(typeof(AudioSource)).ToArray());
        p.tag = tag;
        return p;
    }

    /// <summary>
    /// Child i is a prefab named after the parent and i, and holds the i-th type and no
    /// AudioSource. For example, Tombstone gets Tombstone child 0 and Tombstone child 1, each with
    /// a ParticleSystem.
    /// </summary>
    static GameObject WithChildren(GameObject g, params Type[] childComponents)
    {
        for (int i = 0; i < childComponents.Length; i++)
        {
            Host.Prefab(g.name + " child " + i, childComponents[i]).transform.parent = g.transform;
        }
        return g;
    }

    /// <summary>
    /// Creates a blank asset whose only content is its name, which Commands.Show prints after
    /// showing.
    /// </summary>
    static T Named<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    /// <summary>Sets serialized fields by name, as a scene file does; those left unset that are
    /// plain texts, images, sounds, sprites, animators or particles get a blank one named after
    /// the field.</summary>
    static void Wire(Component target, Dictionary<string, object> values)
    {
        // GetFields returns the runtime type's own fields, both public and non-public, but not a
        // base class's private fields. Keys in values that match no field are ignored.
        foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            // A given value is always set, even over one already present. Otherwise a field is
            // skipped if it already holds something, which includes every value-type field such as
            // an int, or if it is neither public nor marked SerializeField. Unset sounds and
            // sprites get an unnamed blank, and the five component types get a new root object
            // named after the field. Fields of any other type stay null.
            if (values.TryGetValue(f.Name, out object value)) f.SetValue(target, value);
            else if (f.GetValue(target) != null || !(f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
            else if (f.FieldType == typeof(AudioClip) || f.FieldType == typeof(Sprite)) f.SetValue(target, Activator.CreateInstance(f.FieldType));
            else if (new[] { typeof(Text), typeof(Image), typeof(AudioSource), typeof(Animator), typeof(ParticleSystem) }.Contains(f.FieldType))
                f.SetValue(target, Obj(f.Name, null, f.FieldType, typeof(AudioSource)).GetComponent(f.FieldType));
        }
    }

    static GameObject Clouds()
    {
        ScrollingHandler clouds = Obj("Clouds", null, typeof(ScrollingHandler)).GetComponent<ScrollingHandler>();
        // Range(1, 4) yields 1 to 4, so there are four clouds, Cloud1 to Cloud4. The object is
        // returned so that Run can hand its ScrollingHandler to the map as bg.
        clouds.Clouds = Enumerable.Range(1, 4).Select(i => Prefab("Cloud" + i, "Untagged", typeof(Rigidbody2D), typeof(SpriteRenderer))).ToArray();
        return clouds.gameObject;
    }

    static void MainMenu()
    {
        Obj("Main Camera", null, typeof(Camera));
        Clouds();
        // The Spin button calls SpinWheelClick on its own SpinningWheel, and the wheel's timer
        // text is a separate root object.
        SpinningWheel spin = Obj("Spin", null, typeof(Button), typeof(SpinningWheel)).GetComponent<SpinningWheel>();
        spin.timertxt = Txt("SpinTimer");
        spin.GetComponent<Button>().onClick.AddListener(spin.SpinWheelClick);
    }

    static void Settings()
    {
        SettingsManager settings = Obj("Settings", null, typeof(SettingsManager)).GetComponent<SettingsManager>();
        // Close is this scene's only button.
        Btn("Close", settings.CloseSettings);
    }

    static void SpinWheel()
    {
        WheelScript wheel = Obj("Wheel", null, typeof(WheelScript), typeof(AudioSource)).GetComponent<WheelScript>();
        // Only the prize text, the two currency texts and the close button are given here. Wire
        // fills the wheel's other unset serialized texts, images, sounds, sprites, animators and
        // particles with blanks.
        Wire(wheel, new Dictionary<string, object>
        {
            ["wintxt"] = Txt("Prize"),
            ["currencies"] = new[] { Txt("Coins"), Txt("Gems") },
            ["closeBtn"] = Btn("Close", wheel.CloseWheel),
        });
    }

    static void Shop()
    {
        ShopManager shop = Obj("Shop", null, typeof(ShopManager), typeof(AudioSource)).GetComponent<ShopManager>();
        // Both category buttons share these same two sprite objects and start out showing neutral.
        Sprite neutral = Named<Sprite>("neutral"), highlight = Named<Sprite>("highlight");
        ShopButtons Category(string name, GameObject list)
        {
            GameObject button = Obj(name, null, typeof(Image), typeof(ShopButtons), typeof(Button));
            button.GetComponent<Image>().sprite = neutral;
            ShopButtons category = button.GetComponent<ShopButtons>();
            category.achievementList = list;
            category.neutral = neutral;
            category.highlight = highlight;
            // The click passes the category's GameObject, not its ShopButtons, to ChangeCategory.
            // Each call of Category captures its own button.
            button.GetComponent<Button>().onClick.AddListener(() => shop.ChangeCategory(button));
            return category;
        }
        // Each list is a RectTransform object tagged shoplist, and every item button and stock
        // text below becomes its child.
        GameObject coinList = Obj("CoinItems", null, typeof(RectTransform));
        GameObject gemList = Obj("GemItems", null, typeof(RectTransform));
        coinList.tag = gemList.tag = "shoplist";
        Category("GoldCat", coinList);
        Category("GemCat", gemList);
        string[] kinds = { "Bubble", "Fire", "Ice" };
        // The twelve purchases are listed tier by tier, with Bubble, Fire and Ice in that order
        // within each tier, which is the order the item names below rely on.
        UnityAction[] buys =
        {
            shop.BuyItem1, shop.BuyItem2, shop.BuyItem3,
            shop.BuyitemBubble5, shop.Buyitemfire5, shop.BuyitemIce5,
            shop.Buyitembubble10, shop.Buyitemfire10, shop.Buyitemice10,
            shop.Buyitembubble50, shop.Buyitemfire50, shop.Buyitemice50,
        };
        int[] tiers = { 1, 5, 10, 50 };
        string[] stockOrder = { "Fire", "Bubble", "Ice" };
        // Gem packs 1 to 6 become FireCap, IceCap, BubbleCap and the 8, 5 and 3 assistant packs,
        // all under the gem list. The scroll view, ad button, counters and ad timer are separate
        // root objects.
        Wire(shop, new Dictionary<string, object>
        {
            ["itembuttons"] = buys.Select((buy, i) => Btn(kinds[i % 3] + tiers[i / 3], buy, coinList.transform)).ToArray(),
            ["itemavailabilities"] = buys.Select((buy, i) => Txt(stockOrder[i % 3] + "Stock" + tiers[i / 3], coinList.transform)).ToArray(),
            ["gembuttons"] = new[]
            {
                Btn("FireCap", shop.BuyPack1, gemList.transform), Btn("IceCap", shop.BuyPack2, gemList.transform),
                Btn("BubbleCap", shop.BuyPack3, gemList.transform), Btn("Assistants8", shop.BuyPack4, gemList.transform),
                Btn("Assistants5", shop.BuyPack5, gemList.transform), Btn("Assistants3", shop.BuyPack6, gemList.transform),
            },
            ["scrollRect"] = Obj("Scroll", null, typeof(ScrollRect)).GetComponent<ScrollRect>(),
            ["AdBtn"] = Btn("Ad", shop.ShowAd),
            ["coinUI"] = Txt("Coins"),
            ["gemUI"] = Txt("Gems"),
            ["assistUI"] = Txt("Assistants"),
            ["timerTxt"] = Txt("AdTimer"),
        });
        Btn("Close", shop.CloseStore);
    }

    /// <summary>SampleScene (a run) or TutorialScene: the trunk, the dragons, the enemies and the
    /// panels, shared by TreeMap and TutorialTreeMap, which read the same field names.</summary>
    static void Run(bool tutorial)
    {
        // The camera is tagged ScreenShake, and its CameraShake drives the camera's own Animator.
        GameObject camera = Obj("Main Camera", null, typeof(Camera), typeof(Animator), typeof(CameraShake));
        camera.tag = "ScreenShake";
        camera.GetComponent<CameraShake>().camAnim = camera.GetComponent<Animator>();
        GameObject clouds = Clouds();
        Type[] dragon = { typeof(SpriteRenderer), typeof(AudioSource), typeof(Animator), typeof(BoxCollider2D), typeof(eventsanim) };
        // Both dragons share one component list and stand at x = -2 and x = 2 on the line y =
        // -2.7.
        GameObject left = At(Obj("Player", null, dragon), -2, -2.7f), right = At(Obj("Player_Right", null, dragon), 2, -2.7f);
        left.tag = "Left_Player";
        right.tag = "Right_Player";
        // Each dragon's box is its half of the screen, up to where the assistant bird flies.
        left.GetComponent<BoxCollider2D>().size = right.GetComponent<BoxCollider2D>().size = new Vector2(3.5f, 10);
        // Only the left dragon's events component is wired. It holds both dragons' animators, and
        // the right dragon's copy stays unwired.
        eventsanim events = left.GetComponent<eventsanim>();
        events.animator = left.GetComponent<Animator>();
        events.animatorright = right.GetComponent<Animator>();
        GameObject map = Obj("MapObject");
        // The casts to MonoBehaviour let the rest of this builder handle either type alike, and
        // the tutorial branch below casts them back.
        MonoBehaviour treemap = (MonoBehaviour)map.AddComponent(tutorial ? typeof(TutorialTreeMap) : typeof(TreeMap));
        MonoBehaviour handler = (MonoBehaviour)left.AddComponent(tutorial ? typeof(TutorialTouchHandler) : typeof(TouchHandler));
        Dictionary<string, object> dragons = new Dictionary<string, object>
        {
            ["LeftPlayer"] = left, ["RightPlayer"] = right, ["events"] = events,
            ["animatorchild"] = left.GetComponent<Animator>(), ["animatorchildright"] = right.GetComponent<Animator>(),
        };
        Wire(handler, dragons);
        // The bird drops its egg over a dragon whose box has a touch handler; the right one's
        // stays off, so only the left one reads taps.
        if (!tutorial)
        {
            Behaviour rightHandler = (Behaviour)right.AddComponent(typeof(TouchHandler));
            Wire(rightHandler, dragons);
            rightHandler.enabled = false;
        }

        PauseResume pause = Obj("PauseResume", null, typeof(PauseResume)).GetComponent<PauseResume>();
        // Calls a public map method by name through reflection, so the same buttons work for both
        // map types. LoadLevel alone receives an argument, 1, and every other method receives
        // none.
        Action<string> call = method => treemap.GetType().GetMethod(method).Invoke(treemap, method == "LoadLevel" ? new object[] { 1 } : null);
        Button Calls(string name, string method, Transform parent = null) => Btn(name, () => call(method), parent);

        Image gameOver = Add<Image>("GameOver");
        Image paused = Add<Image>("Paused");
        // GameOver and Paused are images that parent their buttons and texts, and Loading holds
        // only the progress slider.
        GameObject loading = Obj("Loading");
        // TreeMap reads the panel's children by index: 2 (with its 0 and 3) and 3 (with its 0 and 1).
        GameObject chestPanel = Obj("AchievementPanel");
        // Creation order sets the sibling indices: Banner is 0, Chest 1, Title 2 and Reward 3.
        // Under Title, Caption is 0 and Icon 3, with Frame and Ribbon holding 1 and 2. Under
        // Reward, RewardKind is 0 and RewardAmount 1.
        Obj("Banner", chestPanel.transform);
        Button chest = Calls("Chest", "ChestUnlocked", chestPanel.transform);
        chest.gameObject.AddComponent<eventsanim>();
        chest.gameObject.AddComponent<Animator>();
        // A click first calls ChestUnlocked on the map and then OpenChest, which needs the
        // Animator added to the chest's own object.
        chest.onClick.AddListener(chest.GetComponent<eventsanim>().OpenChest);
        GameObject title = Obj("Title", chestPanel.transform);
        Txt("Caption", title.transform);
        Obj("Frame", title.transform);
        Obj("Ribbon", title.transform);
        Add<Image>("Icon", title.transform);
        GameObject reward = Obj("Reward", chestPanel.transform);
        Add<Image>("RewardKind", reward.transform);
        Txt("RewardAmount", reward.transform);
        // Restart and Menu appear on both panels, while Resume appears only on the pause panel.
        Calls("Restart", "RestartScene", gameOver.transform);
        Calls("Menu", "MainMenuLoad", gameOver.transform);
        Calls("Resume", "ResumeGame", paused.transform);
        Calls("Restart", "RestartScene", paused.transform);
        Calls("Menu", "MainMenuLoad", paused.transform);

        GameObject[] tiles = TileKinds.Select(kind => Prefab(kind, kind, typeof(SpriteRenderer))).ToArray();
        GameObject egg = Prefab("Egg", "Untagged", typeof(EggController));
        GameObject bird = Prefab("Bird", "Untagged", typeof(BirdController), typeof(BoxCollider2D));
        // The bird prefab's controller gets the same egg prefab that the run passes as Eggs.
        bird.GetComponent<BirdController>().egg = egg;
        // In the tutorial, Birds and Eggs are bare prefabs with no controller. ach_icons follow
        // the order score, orc, archer, meteor, and achivementImg holds coins then gems, matching
        // the indices that AchievementInfo stores.
        Dictionary<string, object> fields = new Dictionary<string, object>
        {
            ["Tiles"] = tiles,
            ["TilesDogCat"] = new[] { Prefab("Orc", "Orc", typeof(Animator)), Prefab("Troll", "Troll", typeof(Animator)) },
            ["Wizard"] = WithChildren(Prefab("Wizard", "Untagged", typeof(Animator)), typeof(ParticleSystem)),
            ["Archer"] = Prefab("Archer", "Untagged", typeof(Animator)),
            ["Arrow"] = Prefab("Arrow"),
            ["Birds"] = tutorial ? Prefab("Bird") : bird,
            ["Eggs"] = tutorial ? Prefab("Egg") : egg,
            ["Poison"] = Prefab("Poison"),
            ["fireball"] = Prefab("Meteor", "Untagged", typeof(Animator)),
            ["tombstonePrefab"] = WithChildren(Prefab("Tombstone"), typeof(ParticleSystem), typeof(ParticleSystem)),
            ["dragonFirePrefab"] = Prefab("DragonFire"),
            ["bubbleAbilityanim"] = Prefab("Bubble", "Untagged", typeof(Animator)),
            ["iceabilityanim"] = Prefab("IceSpell", "Untagged", typeof(Animator)),
            ["icehealth"] = Prefab("FrozenHealth", "Untagged", typeof(Animator)),
            ["coin"] = Prefab("Coin", "Untagged", typeof(SpriteRenderer)),
            ["achievementpref"] = Prefab("ChestDrop", "Untagged", typeof(Animator), typeof(eventsanim)),
            ["rewardpref"] = WithChildren(Prefab("RewardBurst"), typeof(ParticleSystem)),
            ["point_arrows"] = Enumerable.Range(0, 3).Select(i => Prefab("Pointer" + i, "Untagged", typeof(Rigidbody2D))).ToArray(),
            ["sky"] = Obj("Sky", null, typeof(SpriteRenderer)),
            ["afternoon"] = Named<Sprite>("afternoon"),
            ["night"] = Named<Sprite>("night"),
            ["achievementCoins"] = Named<Sprite>("coins"),
            ["achievementFire"] = Named<Sprite>("fire"),
            ["achievementIce"] = Named<Sprite>("ice"),
            ["achievementBubble"] = Named<Sprite>("bubble"),
            ["achivementImg"] = new[] { Named<Sprite>("coins"), Named<Sprite>("gems") },
            ["ach_icons"] = new[] { "score", "orc", "archer", "meteor" }.Select(Named<Sprite>).ToArray(),
            ["animator"] = left.GetComponent<Animator>(),
            ["animatorright"] = right.GetComponent<Animator>(),
            ["thandler"] = handler,
            ["bg"] = clouds.GetComponent<ScrollingHandler>(),
            ["pauseResume"] = pause,
            ["playermanager"] = Obj("PlayerManager", null, typeof(PlayerManager)).GetComponent<PlayerManager>(),
            ["abilityButtons"] = new[] { Calls("Bubble", "startBubbleAbility"), Calls("Fire", "startFireAbility"), Calls("Ice", "startIceAbility") },
            ["abilitiesUiText"] = new[] { Txt("BubbleCount"), Txt("FireCount"), Txt("IceCount") },
            ["pausebtn"] = Btn("Pause", pause.PauseGame),
            ["gameOverImage"] = gameOver,
            ["gamePausedImage"] = paused,
            ["gameOverScore"] = Txt("Score", gameOver.transform),
            ["gameOverCoins"] = Txt("RunCoins", gameOver.transform),
            ["gameOverGems"] = Txt("RunGems", gameOver.transform),
            ["deathrecaptxt"] = Txt("DeathRecap", gameOver.transform),
            ["adsInfoText"] = new[] { Txt("ContinueInfo", gameOver.transform), Txt("DoubleCoinsInfo", gameOver.transform) },
            ["adsButtons"] = new[] { Calls("Continue", "ContinueGameAd", gameOver.transform), Calls("DoubleCoins", "DoubleCoinsAd", gameOver.transform) },
            ["gamePausedScore"] = Txt("PausedScore", paused.transform),
            ["gamePausedCoins"] = Txt("PausedCoins", paused.transform),
            ["AchievementPanel"] = chestPanel,
            ["achievementbtn"] = chest,
            ["loadingScreen"] = loading,
            ["slider"] = Obj("Progress", loading.transform, typeof(Slider)).GetComponent<Slider>(),
            ["EndTut"] = Obj("TutorialEnd"),
        };
        // In a run, the extra game-over button calls LoadLevel with 1, which is SampleScene. In
        // the tutorial, an Exit button under TutorialEnd calls ExitBtn instead.
        Calls(tutorial ? "Exit" : "LoadLevel", tutorial ? "ExitBtn" : "LoadLevel", ((GameObject)(tutorial ? fields["EndTut"] : gameOver.gameObject)).transform);
        // Wire runs after every entry is in the map. Fields left out of the map, such as the five
        // hidden below, get blank objects here.
        Wire(treemap, fields);
        // These five are read as public fields after Wire has filled them, and they start
        // inactive.
        foreach (string hidden in new[] { "achievementText", "achievementImage", "outerAchievementsImage", "iceabilitytimertxt", "poisonTimerTxt" })
            ((Component)treemap.GetType().GetField(hidden).GetValue(treemap)).gameObject.SetActive(false);
        // The panels are hidden only after all their children have been built.
        foreach (GameObject panel in new[] { gameOver.gameObject, paused.gameObject, loading, chestPanel, (GameObject)fields["EndTut"] }) panel.SetActive(false);

        if (tutorial)
        {
            TutorialManager manager = Obj("TutorialManager", null, typeof(TutorialManager)).GetComponent<TutorialManager>();
            manager.thandler = (TutorialTouchHandler)handler;
            manager.treemap = (TutorialTreeMap)treemap;
            // Nine lesson texts, Lesson0 to Lesson8, take Lessons[i] in order, so the range must
            // match the array's length.
            manager.expText = Enumerable.Range(0, 9).Select(i => Txt("Lesson" + i, null, Lessons[i])).ToArray();
        }
    }

    static readonly string[] Lessons =
    {
        "Tap both dragons to cut the trunk",
        "An orc! Burn it with fire",
        "Another orc: step away and let it pass",
        "An archer! Burn it with fire",
        "Another archer: stay on the right",
        "Freeze the health bar with ice",
        "A wizard! Raise your bubble",
        "Dodge the meteor",
        "Catch the bird's egg",
    };
}
