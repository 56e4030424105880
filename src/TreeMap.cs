/*
 * Runs one round of a game in which each cut shifts a column of ten tile objects down one slot,
 * adds 5 to the score and ends the run when the bottom tiles hold the branch kind for the player's
 * side. Update drives it all each frame: a tap cut calls UpdateCoins then CutRoot, the cut count
 * starts enemy waves through WaveSpawnerInit, WaveSpawer and enemySpawner, and the enemy update
 * code calls checkWaveStatus when an enemy leaves or dies so the next one spawns. Abilities,
 * coins, a health bar and a game over that saves totals and offers rewarded ads share these
 * fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Exposes itself through the static instance field set in Awake. Tap input arrives as
/// thandler.needcut, which Update reads and clears, and the player's side is read from
/// thandler.left, thandler.right and thandler.PlayerSide.
/// </summary>
public class TreeMap : MonoBehaviour
{
    /// <summary>
    /// Loop bound Start uses to fill Map. Map is allocated with 10 slots and CutRoot works with
    /// Map.Length, so changing one without the other breaks the column.
    /// </summary>
    private int Size = 10;
    public AudioSource bgmusictreemap;
    /// <summary>
    /// 1 turns sound effects on. Awake sets it to 1 when no preference is stored and otherwise
    /// copies the stored value, and every effect sound checks it for exactly 1.
    /// </summary>
    private int effectsenabled;
    public ParticleSystem burntreeparticle;
    public ParticleSystem burntreebyenemiesparticle;
    private ParticleSystem dragonFireEplosionparticle;
    public ParticleSystem bubbledestructionparticle;
    public ParticleSystem enemyspawnerparticle;
    public ParticleSystem playerdeadparticle;
    public ParticleSystem coinsfromkillparticle;
    public ParticleSystem dragonlevelupparticle;
    public ParticleSystem meteorexplosionparticle;
    public ParticleSystem fireworksparticles;
    public ParticleSystem spiritsparticle;

    /// <summary>
    /// Start clears this and notswiftright. GiveReward sets notswiftleft when a continue moves the
    /// player to the left side and notswiftright when it moves the player to the right.
    /// </summary>
    public bool notswiftleft;
    public bool notswiftright;
    public AudioClip shootSoundplayer;
    public AudioClip shootSoundDragonDead;
    public AudioClip shootSoundbubble;
    public AudioSource source;
    public AudioClip shootSoundice;
    public AudioSource sourcecoins;
    public AudioClip shootSoundcoins;
    public AudioClip shootSoundwizard;
    public AudioClip shootSoundarrow;
    public AudioClip shootSoundbird;
    public AudioClip shootSoundmeteor;
    public AudioClip achievementsound;
    public AudioClip tombstonesound;
    public AudioClip shootSoundork_troll;
    /// <summary>
    /// Health points. UpdateHealthbar subtracts damage or adds heal once per frame, not per second,
    /// and clamps to 0 and maxhitpoint. At 60 frames per second a full bar of 2000 empties in 400
    /// frames, about 6.7 s of slow tapping.
    /// </summary>
    private float hitpoint = 2000f;
    private float maxhitpoint = 2000f;
    private float damage = 5f;
    private float heal = 7f;
    /// <summary>
    /// Wave set in use: 0 plays wave 1 only, 1 plays waves 1 to 3, 2 plays waves 2 to 4.
    /// checkWaveStatus moves it from 0 to 1 and from 1 to 2 when a set is used up, and leaves 2 in
    /// place.
    /// </summary>
    private int GameMode;
    /// <summary>
    /// Counts every cut, whether tapped or caused by an orc, arrow or meteor, since all of them go
    /// through CutRoot. The wave and bird triggers are measured against it.
    /// </summary>
    private int totalwoodscut;

    public Text achievementText;
    public Image achievementImage;
    public Image outerAchievementsImage;
    public Sprite achievementCoins;
    public Sprite achievementFire;
    public Sprite achievementIce;
    public Sprite achievementBubble;

    /// <summary>
    /// Score. CutRoot adds 5 per cut, and GameOver saves it and posts it when it beats the stored
    /// best.
    /// </summary>
    int counter;
    public Text counterText;
    public GameObject[] Tiles;
    public Text assisttxt;
    public Image Healthbar;
    private float[] choice;
    public GameObject[] TilesDogCat;
    private GameObject currOrk;
    public Animator animator;
    public Animator animatorright;
    /// <summary>
    /// Set by GameOver and cleared by a successful continue ad. While it is true, Update runs only
    /// UpdateAchievement.
    /// </summary>
    public bool gameover;
    /// <summary>
    /// Index into the orc's spawn sides {-14, 14}: 0 starts on the left and walks right, 1 starts
    /// on the right and walks left. Ork_Troll branches on it.
    /// </summary>
    private int objectchoice;
    /// <summary>
    /// Length in seconds of the orc's stand-and-attack window once it reaches its target. Ork_Troll
    /// counts it down from 0.5 and restores 0.5 when the orc leaves.
    /// </summary>
    private float waitingTimeBefork = 0.5f;
    int x;
    /// <summary>
    /// 0 until the orc's single cut in the current attack window has happened, then 1. It returns
    /// to 0 when the orc walks off, so each orc cuts once.
    /// </summary>
    private int cutfromork;
    private GameObject currAbility;
    /// <summary>
    /// Bubble ability. Update reduces its duration on each tap cut and pops the bubble at 0, and
    /// UpdateFireBall pops it early when it blocks a meteor.
    /// </summary>
    private AbilitiesManager ab1;
    /// <summary>
    /// Fire ability, one shot per use. UpdateDragonFire and Ork_Troll disable it when the shot hits
    /// something or leaves the screen.
    /// </summary>
    private AbilitiesManager ab2;
    /// <summary>
    /// Freeze ability. Its duration becomes the seconds counted by iceabilitytimer in Update,
    /// during which UpdateHealthbar does nothing.
    /// </summary>
    private AbilitiesManager ab3;
    private int bubbleremainingtiles = 5;
    public Button[] abilityButtons;
    public Text iceabilitytimertxt;
    private float iceabilitytimer;
    public GameObject bubbleAbilityanim;
    /// <summary>
    /// Object of the active bubble ability. CutRoot keeps it on the player's position, and it is
    /// destroyed when the ability ends or at game over.
    /// </summary>
    private GameObject currentBubble;
    public Animator bubbleanim;
    public GameObject dragonFirePrefab;
    /// <summary>
    /// Fire shot in flight, or null. UpdateDragonFire moves it and Ork_Troll tests orcs against its
    /// x.
    /// </summary>
    private GameObject dragonFire;
    /// <summary>
    /// Seconds left before the shooting player, turned 180 degrees while firing, is turned back to
    /// rotation 0. startFireAbility sets it to 0.1.
    /// </summary>
    private float timeBeforeResetPosition = 0.1f;
    /// <summary>
    /// 0 when the shot came from the left player and travels left, 1 when it came from the right
    /// player.
    /// </summary>
    int dragonfireSpawnSide;
    public GameObject iceabilityanim;
    private GameObject currentice;
    private Animator iceanim;

    public GameObject icehealth;
    private GameObject currenticehealth;
    private Animator icehealthanim;

    public Text[] abilitiesUiText;

    public Text coinsText;

    public ScrollingHandler bg;
    public TouchHandler thandler;
    private int abilitytime;
    /// <summary>
    /// Coin objects in play. UpdateCoins moves each of them down 1.7 with every cut and collects
    /// and removes the one that has reached the bottom rows.
    /// </summary>
    List<GameObject> coins;
    public GameObject coin;
    GameObject tempcoin;
    float[] coinsposy = new float[10];
    bool[] coinsexistance = new bool[10];
    /// <summary>
    /// Coins earned this run: 5 per collected coin, 50 per fire kill and 200 from an egg gift.
    /// </summary>
    int coinCounter;
    /// <summary>
    /// Gems granted by achievement chests during this run, shown on the game-over panel.
    /// </summary>
    int achGems;
    // What an earlier game over of this run already added to the saved totals, so that a game
    // over after a continue adds only what came since.
    int savedCoinCounter;
    /// <summary>
    /// Plays the same part as savedCoinCounter for the orc, archer and wizard counts that
    /// handleAchievementStatus adds to their lifetime totals.
    /// </summary>
    int savedKillOrc;
    int savedDestroyArrow;
    int savedAvoidWizard;
    /// <summary>
    /// Cuts left until the next coin. CutRoot decrements it and spawns a coin on the new top tile
    /// when it reaches 0; Start picks 2 to 9 for the first coin.
    /// </summary>
    int coinspawner;
    /// <summary>
    /// Tile column from bottom (slot 0) to top (slot 9). Slot i sits at y = -2.7 + 1.7 i, so slot 9
    /// is at 12.6, and CutRoot keeps the array in slot order as tiles move down.
    /// </summary>
    GameObject[] Map = new GameObject[10];
    /// <summary>
    /// -1, or the tile index CutRoot must place on the next cut after it has inserted a plain tile
    /// so that a branch tile does not sit next to a branch tile of the other side.
    /// </summary>
    int mustToAdd;
    public Image gameOverImage;
    public Text gameOverCoins;
    public Text gameOverScore;
    public Text gameOverGems;
    public Text deathrecaptxt;
    /// <summary>
    /// Which reward ad is running: 1 continue, 2 double coins, 0 none. GiveReward reads it because
    /// the ad callback only passes a result code.
    /// </summary>
    int adspurpose;
    public Image gamePausedImage;
    public Text gamePausedCoins;
    public Text gamePausedScore;
    public PauseResume pauseResume;

    public GameObject Wizard;
    private GameObject currWizard;
    /// <summary>
    /// Seconds the wizard stands before casting. It counts down from 2, with the attack animation
    /// during the last 0.5.
    /// </summary>
    private float waitingTimeBefPoison = 2f;
    /// <summary>
    /// 0 when the wizard is on the left, 1 on the right. Its meteor enters from the opposite edge
    /// and resolves at the player position on that far side; a teleport flips this value.
    /// </summary>
    private int wizardSide;
    private int wizardtimesspawner;
    public Animator wizardAnim;
    /// <summary>
    /// 0 before the first meteor resolves, 1 after the wizard has teleported, 2 once its second
    /// meteor is cast. UpdateFireBall removes the wizard when a meteor resolves at 2.
    /// </summary>
    private int timesOfTeleport;
    public GameObject Poison;
    private GameObject currPoison;
    /// <summary>
    /// True once the wizard has cast during its current stand; a teleport clears it so the wizard
    /// casts again.
    /// </summary>
    private bool poisonspawned;
    private float poisontimer;
    public Text poisonTimerTxt;

    public GameObject Archer;
    private GameObject currArcher;
    private bool arrowspawned;
    /// <summary>
    /// Seconds the archer aims before shooting; ArcherSpawner resets it to 3.
    /// </summary>
    private float waitingTimeBefArrow = 3f;
    private int archerSide;
    public Animator archerAnim;
    /// <summary>
    /// True after the shot, when the archer walks back off its own edge.
    /// </summary>
    private bool archerTurnBack;
    public GameObject Arrow;
    private GameObject currArrow;

    public GameObject Birds;
    private GameObject currBird;
    /// <summary>
    /// Limits each bird to one egg.
    /// </summary>
    private bool eggspawned;
    private int birdside;
    /// <summary>
    /// Cut count at which the next bird comes. BirdSpwner pushes it 50 cuts later and UpdateBird
    /// redraws it within the next 100 cuts.
    /// </summary>
    private int birdtimespawner;
    /// <summary>
    /// Assistants held when the run started, before Start takes one away from the stored count.
    /// </summary>
    private int availbirds;

    public GameObject Eggs;
    GameObject curregg;

    EnemySpawner enemiesspawn = new EnemySpawner();
    /// <summary>
    /// True when the current mode's wave set is used up or not yet built; a wave trigger then
    /// builds a fresh set with WaveSpawnerInit.
    /// </summary>
    bool iswavesofmodedone = true;
    List<EnemySpawner.Enemies> wave1 = new List<EnemySpawner.Enemies>();
    List<EnemySpawner.Enemies> wave2 = new List<EnemySpawner.Enemies>();
    List<EnemySpawner.Enemies> wave3 = new List<EnemySpawner.Enemies>();
    List<EnemySpawner.Enemies> wave4 = new List<EnemySpawner.Enemies>();
    /// <summary>
    /// Waves of the current set not yet played. WaveSpawer removes one at random at each trigger.
    /// </summary>
    List<List<EnemySpawner.Enemies>> waveslist = new List<List<EnemySpawner.Enemies>>();
    /// <summary>
    /// Enemies of the wave in play, spawned one at a time from the front. checkWaveStatus spawns
    /// the next one when the previous enemy is gone.
    /// </summary>
    List<EnemySpawner.Enemies> currwave = new List<EnemySpawner.Enemies>();
    /// <summary>
    /// True while Ork_Troll drives currOrk. It is cleared when the orc is killed by fire or has
    /// walked off.
    /// </summary>
    bool enemyobject;
    /// <summary>
    /// Freezes the approaching orc once it starts an attack.
    /// </summary>
    bool stopmove;
    /// <summary>
    /// 0 while the orc approaches, 1 once it has turned to leave. While it is 1, Ork_Troll stays in
    /// the leaving branch whatever the orc's x is.
    /// </summary>
    int countfire;

    public GameObject tombstonePrefab;
    GameObject tombStone;
    float tombstonetimeBeforeDestroy = 2f;
    /// <summary>
    /// Makes the landing effects and the enemy removal happen once per tombstone.
    /// </summary>
    bool tombstoneisdone;

    /// <summary>
    /// Makes the right-side orc's approach mirroring happen once.
    /// </summary>
    int orkTurned;
    /// <summary>
    /// Seconds into the attack window before the orc's cut lands; it is restored to 0.25 after the
    /// cut.
    /// </summary>
    float waitOrkBeforeAnimationtime = 0.25f;
    Animator ork;
    Animator troll;

    public GameObject sky;
    public Sprite afternoon;
    public Sprite night;
    SpriteRenderer spriteRenderer;
    /// <summary>
    /// Set for one tap cut when mode 1 first builds its waves, and ishardstarted likewise for mode
    /// 2. Update then plays the level-up effects and clears the flag.
    /// </summary>
    bool ismediumstarted = false;
    bool ishardstarted;

    public GameObject fireball;
    GameObject meteor;
    int countattack;
    public Animator meteorAnim;
    CameraShake camShake;
    /// <summary>
    /// Value of totalwoodscut at which the next wave starts. Start picks 30 to 49 and
    /// checkWaveStatus picks later ones relative to the cut count at the end of a wave.
    /// </summary>
    int nextwavestart;
    private bool isenemydead;
    bool iswaveexist;
    int wavenumber;
    bool iscurrwavedone;

    /// <summary>
    /// Seconds the achievement chest stays after landing before the game-over panel shows.
    /// </summary>
    float achievementtimeBeforeDestroy = 2.5f;

    private Achievements ach;
    private int avoidWizard;
    private int killOrc;
    private int destroyArrow;
    public GameObject achievementpref;
    private GameObject achievementobj;
    private bool achievementdone;
    /// <summary>
    /// Achievements not yet shown; HandleChests shows them from the front and removes each one.
    /// </summary>
    List<AchievementInfo> completedAchievements = new List<AchievementInfo>();
    public GameObject rewardpref;
    private GameObject rewardobj;
    public GameObject AchievementPanel;
    public Button achievementbtn;
    public Sprite[] achivementImg;
    public Sprite[] ach_icons;
    /// <summary>
    /// True while shakeGameObjectCOR runs on the achievement button.
    /// </summary>
    bool shaking;
    /// <summary>
    /// Title of the chest being shown, copied in HandleChests along with ach_icon_index, because
    /// the entry is removed from completedAchievements before ChestUnlocked needs them.
    /// </summary>
    string achievetxt;
    int ach_icon_index;
    int gemCounter;
    public Text[] adsInfoText;
    public Button[] adsButtons;

    public static TreeMap instance;

    public GameObject loadingScreen;
    public Slider slider;
    public Button pausebtn;

    void Awake()
    {
        // Keeps one live instance: a second copy destroys its own object, though the rest of this
        // Awake still runs for it.
        if (instance != null)
        {
            Destroy(this.gameObject);
        }
        else
        {
            instance = this;
        }

        pauseResume.ResumeGame();

        // Background music plays when the music preference is 1 or has never been stored, so a
        // fresh install starts with music on.
        if (SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getBgmusic()) == 1 || (!PlayerPrefs.HasKey(SaveLoadPrefManager.instance.getBgmusic())))
        {
            bgmusictreemap.Play();
        }

        if (!PlayerPrefs.HasKey(SaveLoadPrefManager.instance.getSoundeffect()))
        {
            effectsenabled = 1;
        }
        else
        {
            effectsenabled = SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getSoundeffect());
        }
    }

    void OnEnable()
    {
        // Registers for reward-ad results. OnDisable removes the handler, so a disabled object
        // gets no results.
        AdManager.rp += GiveReward;
    }

    void OnDisable()
    {
        AdManager.rp -= GiveReward;
    }

    // Use this for initialization
    void Start()
    {
        // Resets the per-run counters. ach is the achievement checker that handleAchievementStatus
        // queries at game over.
        ach = new Achievements();
        GameMode = 0;
        avoidWizard = 0;
        killOrc = 0;
        destroyArrow = 0;
        notswiftleft = false;
        notswiftright = false;
        // Camera shake component found by tag; if no object carries the tag, the lookup returns
        // null and the GetComponent call throws.
        camShake = GameObject.FindGameObjectWithTag("ScreenShake").GetComponent<CameraShake>();

        // One stored assistant is spent for this run: the saved count drops by one while
        // availbirds keeps the count as it was, which assisttxt shows.
        availbirds = SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getAssistant());
        if (availbirds >= 1)
        {
            SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getAssistant(), (availbirds - 1));
        }

        // Random.Range with ints excludes the upper bound, so the first wave comes on cut 30 to
        // 49.
        nextwavestart = Random.Range(30, 50);

        // Without an assistant, birdtimespawner stays 0, so no bird ever comes.
        if (availbirds > 0)
        {
            birdtimespawner = 50;
        }

        coins = new List<GameObject>();
        coinCounter = 0;
        achGems = 0;
        // First coin slot, 2 to 9. Values 4 to 9 are placed by the loop below; 2 and 3 are under
        // the loop's first index, so that coin comes from CutRoot after 2 or 3 cuts.
        coinspawner = Random.Range(2, 10);
        coinsText.text = coinCounter.ToString();
        assisttxt.text = availbirds.ToString();
        abilitiesUiText[0].text = "x" + SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getBubble()).ToString();
        abilitiesUiText[1].text = "x" + SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getFire()).ToString();
        abilitiesUiText[2].text = "x" + SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getIce()).ToString();
        mustToAdd = -1;
     
        gameover = false;
        // The round starts with only the left player showing.
        thandler.RightPlayer.GetComponent<Renderer>().enabled = false;
        // Charges come from the stored counts, and the third argument sets each ability's starting
        // duration.
        ab1 = new AbilitiesManager("BUBBLE", SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getBubble()), 9);
        ab2 = new AbilitiesManager("FIRE", SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getFire()), 1);
        ab3 = new AbilitiesManager("FREEZE", SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getIce()), 5);

        // An ability with no charges starts with its button locked.
        if (ab1.getAbilityLeft() == 0)
        {
            abilityButtons[0].interactable = false;
        }

        if (ab2.getAbilityLeft() == 0)
        {
            abilityButtons[1].interactable = false;
        }

        if (ab3.getAbilityLeft() == 0)
        {
            abilityButtons[2].interactable = false;
        }

        abilitytime = 8;
        counter = 0;
        counterText.text = counter.ToString();

        // The bottom four slots are fixed: plain, plain, one branch tile (Tiles[1] or Tiles[2]),
        // plain, spaced 1.7 apart from y -2.7.
        Map[0] = Instantiate(Tiles[0]);
        Map[0].transform.position = new Vector3(0, -2.7f, 0);
        Map[1] = Instantiate(Tiles[0]);
        Map[1].transform.position = new Vector3(0, -1f, 0);
        Map[2] = Instantiate(Tiles[Random.Range(1,3)]);
        Map[2].transform.position = new Vector3(0, 0.7f, 0);
        Map[3] = Instantiate(Tiles[0]);
        Map[3].transform.position = new Vector3(0, 2.4f, 0);
        // Slots 4 to 9 follow the same neighbour rule as CutRoot: after a plain tile anything,
        // after Tiles[1] only plain or Tiles[1], after Tiles[2] only plain or Tiles[2], so the two
        // branch kinds are never neighbours.
        for (int i = 4; i < Size; i++)
        {


            if (Map[i - 1].gameObject.tag.Equals(Tiles[0].gameObject.tag))
            {
                Map[i] = Instantiate(Tiles[Random.Range(0, 3)]);
            }
            else if (Map[i - 1].gameObject.tag.Equals(Tiles[1].gameObject.tag))
            {
                Map[i] = Instantiate(Tiles[Random.Range(0, 2)]);
            }
            else if (Map[i - 1].gameObject.tag.Equals(Tiles[2].gameObject.tag))
            {
                // Rerolls until the pick is not 1, giving 0 or 2 with equal odds.
                int num = Random.Range(0, 3);
                while (num == 1)
                {
                    num = Random.Range(0, 3);
                }

                Map[i] = Instantiate(Tiles[num]);
            }

            // The coin goes on the side the tile's branch does not block: x -1.27 for plain and
            // Tiles[2], 1.27 for Tiles[1], 0.69 below the tile. With coinspawner 7 it lands at y
            // -2.7 + 11.9 - 0.69 = 8.51.
            if (coinspawner == i)
            {
                tempcoin = Instantiate(coin);
                if (Map[i].gameObject.tag.Equals(Tiles[0].gameObject.tag))
                {
                    tempcoin.transform.position = new Vector3(-1.27f, -2.7f + (i * 1.7f) - 0.69f, 0);
                }
                if (Map[i].gameObject.tag.Equals(Tiles[1].gameObject.tag))
                {
                    tempcoin.transform.position = new Vector3(1.27f, -2.7f + (i * 1.7f) - 0.69f, 0);
                }
                if (Map[i].gameObject.tag.Equals(Tiles[2].gameObject.tag))
                {
                    tempcoin.transform.position = new Vector3(-1.27f, -2.7f + (i * 1.7f) - 0.69f, 0);
                }
                coins.Add(tempcoin);
                // Later coins come every 4 cuts from CutRoot. Since i has already passed 4, no
                // second coin is placed in this loop.
                coinspawner = 4;
            }

            Map[i].transform.position = new Vector3(0, -2.7f + (i*1.7f), 0);
        }
    }
    void OnCollisionEnter(Collision col)
    {
    }
    void OnTriggerEnter2D(Collider2D collision)
    {
    }

    void Update()
    {

        // While paused only the pause panel is refreshed; nothing moves.
        if (PauseResume.GameIsPaused)
        {
            GamePaused();
        }
        else if (!gameover)
        {
            // Enemy, tombstone and ability updates run every frame, before the tap cut below is
            // handled.
            Ork_Troll();
            UpdateTombStone();

            // Freeze countdown: the ice effect object goes once the timer drops under 4.8, about
            // 0.2 s after a 5 s start. Below 0 the health overlay and the freeze end, and the
            // button returns with the duration reset to 5 if charges remain.
            if (ab3.getAbilityEnable())
            {
                iceabilitytimer -= Time.deltaTime;
                iceabilitytimertxt.text = iceabilitytimer.ToString("00.00");
                if (iceabilitytimer < 4.8f && currentice != null)
                {
                    Destroy(currentice);
                }

                if (iceabilitytimer < 0)
                {
                    Destroy(currenticehealth);
                    ab3.setAbilityDisable();
                    iceabilitytimertxt.gameObject.SetActive(false);
                    if (ab3.getAbilityLeft() > 0)
                    {
                        abilityButtons[2].interactable = true;
                        ab3.resetAbilityDuration(5);
                    }
                }
            }

            UpdateFireBall();
            UpdateArcher();
            UpdateArrow();
            UpdateWizard();
            UpdateDragonFire();
            UpdateHealthbar();

            // Clearing needcut first makes each value of 1 yield exactly one cut, even though
            // Update runs every frame.
            if (thandler.needcut == 1)
            {
                thandler.needcut = 0;
                burntreeparticle.Play();
                // Coins are checked and moved before the tiles shift, which keeps each coin level
                // with its tile.
                UpdateCoins();
                CutRoot();

                // The bubble lasts a number of tap cuts: each one reduces its duration, and at 0
                // it pops with particle and sound, and its button returns with duration 10 if
                // charges remain.
                if (ab1.getAbilityEnable())
                {
                    ab1.reduceAbilityDuration();

                    if (ab1.getAbilityDuration() == 0)
                    {
                        if (effectsenabled == 1)
                        {
                            bubbledestructionparticle.GetComponent<AudioSource>().Play();
                        }
						bubbledestructionparticle.transform.position = currentBubble.transform.position;
                        bubbledestructionparticle.Play();
                        ab1.setAbilityDisable();
                        Destroy(currentBubble);
                        if (ab1.getAbilityLeft() > 0)
                        {
                            abilityButtons[0].interactable = true;
                            ab1.resetAbilityDuration(10);
                        }
                    }

                }

                if (effectsenabled == 1)
                {
                    thandler.LeftPlayer.GetComponent<AudioSource>().PlayOneShot(shootSoundplayer, 0.3f);
                }
                // Exact match: the wave starts on the tap cut that brings totalwoodscut to
                // nextwavestart.
                if (nextwavestart == totalwoodscut)
                {
                    if (effectsenabled == 1)
                    {
                        enemyspawnerparticle.GetComponent<AudioSource>().Play();
                    }
                    enemyspawnerparticle.Play();

                    // Mode 0 rebuilds its one-wave set each time. Modes 1 and 2 build a set when
                    // the previous one is used up (iswavesofmodedone) and otherwise draw the next
                    // wave from the set already built; building raises the level-up flag handled
                    // below.
                    if (GameMode == 0)
                    {
                        WaveSpawnerInit();
                        WaveSpawer();
                        enemySpawner();
                    }
                    else if (GameMode == 1)
                    {

                        if (iswavesofmodedone)
                        {
                            ismediumstarted = true;
                            WaveSpawnerInit();
                            WaveSpawer();
                            enemySpawner();
                        }
                        else if (!iswavesofmodedone)
                        {
                            WaveSpawer();
                            enemySpawner();
                        }

                    }
                    else if (GameMode == 2)
                    {
                        if (iswavesofmodedone)
                        {
                            ishardstarted = true;
                            WaveSpawnerInit();
                            WaveSpawer();
                            enemySpawner();

                        }
                        else if (!iswavesofmodedone)
                        {
                            WaveSpawer();
                            enemySpawner();
                        }

                    }
                }

                // Level-up effects on the player's side: particle and sound, animator colour
                // flags, the afternoon sky sprite and the Level Up popup. The flag is cleared so
                // they play once per built set.
                if (ismediumstarted)
                {

                    if (thandler.left)
                    {
                        if (effectsenabled == 1)
                        {
                            dragonlevelupparticle.gameObject.GetComponent<AudioSource>().Play();
                        }
                        dragonlevelupparticle.transform.position = thandler.LeftPlayer.transform.position;
                        dragonlevelupparticle.Play();
                    }
                    else if (thandler.right)
                    {
                        if (effectsenabled == 1)
                        {
                            dragonlevelupparticle.gameObject.GetComponent<AudioSource>().Play();
                        }
                        dragonlevelupparticle.transform.position = thandler.RightPlayer.transform.position;
                        dragonlevelupparticle.Play();
                    }



                    animator.SetBool("orange", true);
                    animatorright.SetBool("orangeright", true);
                    spriteRenderer = sky.GetComponent<SpriteRenderer>();
                    spriteRenderer.sprite = afternoon;

                    StartCoroutine("LevelUpAch");
                    ismediumstarted = false;
                }

                // Same for mode 2 with the purple flags and the night sky. Mode 2 rebuilds its set
                // each time it runs out, so this replays every time.
                if (ishardstarted)
                {
                    if (thandler.left)
                    {
                        if (effectsenabled == 1)
                        {
                            dragonlevelupparticle.gameObject.GetComponent<AudioSource>().Play();
                        }
                        dragonlevelupparticle.transform.position = thandler.LeftPlayer.transform.position;
                        dragonlevelupparticle.Play();
                    }
                    else if (thandler.right)
                    {
                        if (effectsenabled == 1)
                        {
                            dragonlevelupparticle.gameObject.GetComponent<AudioSource>().Play();
                        }
                        dragonlevelupparticle.transform.position = thandler.RightPlayer.transform.position;
                        dragonlevelupparticle.Play();
                    }
                    animator.SetBool("purple", true);
                    animatorright.SetBool("purpleright", true);
                    spriteRenderer = sky.GetComponent<SpriteRenderer>();
                    spriteRenderer.sprite = night;

                    StartCoroutine("LevelUpAch");
                    ishardstarted = false;
                }

                // An enemy's cut may pass the trigger count between two taps, so reaching it is
                // enough.
                if (birdtimespawner > 0 && birdtimespawner <= totalwoodscut)
                {
                    // BirdSpwner moves the trigger 50 cuts on, so one bird comes per trigger.
                    BirdSpwner();
                }
            }
        }
        else if(gameover) {
            // After game over, only the achievement chest animation keeps running.
            UpdateAchievement();
        }
    }



    /// <summary>
    /// Shows a text-only popup for 1.5 s; the achievement icon stays hidden for it.
    /// </summary>
    IEnumerator LevelUpAch()
    {
        outerAchievementsImage.gameObject.SetActive(true);
        achievementImage.gameObject.SetActive(false);
        achievementText.text = "Level Up";
        achievementText.gameObject.SetActive(true);
        if (effectsenabled == 1)
        {
            outerAchievementsImage.gameObject.GetComponent<AudioSource>().PlayOneShot(achievementsound, 0.8f);
        }
        yield return new WaitForSeconds(1.5f);
        outerAchievementsImage.gameObject.SetActive(false);
        achievementText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Builds the wave set for the current GameMode: each waveN list is cleared and refilled from
    /// the spawner, and waveslist is cleared and given references to those lists. WaveSpawer copies
    /// their entries into currwave, so the waveN lists themselves are not consumed.
    /// </summary>
    public void WaveSpawnerInit()
    {
        if (GameMode == 0)
        {
            enemiesspawn.initializeWave1();
            if (wave1.Count != 0)
            {
                wave1.Clear();
            }
            wave1.AddRange(enemiesspawn.getWaves(1));
            if (waveslist.Count != 0)
            {
                waveslist.Clear();
            }
            waveslist.Add(wave1);
        }

        else if (GameMode == 1)
        {
            // Mode 1 builds waves 1 to 3, passing the mode number to waves 2 and 3.
            enemiesspawn.initializeWave1();
            enemiesspawn.initializeWave2(GameMode);
            enemiesspawn.initializeWave3(GameMode);
            if (wave1.Count != 0)
            {
                wave1.Clear();
            }
            wave1.AddRange(enemiesspawn.getWaves(1));
            if (wave2.Count != 0)
            {
                wave2.Clear();
            }
            wave2.AddRange(enemiesspawn.getWaves(2));
            if (wave3.Count != 0)
            {
                wave3.Clear();
            }
            wave3.AddRange(enemiesspawn.getWaves(3));
            if (waveslist.Count != 0)
            {
                waveslist.Clear();
            }
            waveslist.Add(wave1);
            waveslist.Add(wave2);
            waveslist.Add(wave3);
        }
        else if (GameMode == 2)
        {
            // Mode 2 leaves wave 1 out and adds wave 4.
            enemiesspawn.initializeWave2(GameMode);
            enemiesspawn.initializeWave3(GameMode);
            enemiesspawn.initializeWave4();
            if (wave2.Count != 0)
            {
                wave2.Clear();
            }
            wave2.AddRange(enemiesspawn.getWaves(2));
            if (wave3.Count != 0)
            {
                wave3.Clear();
            }
            wave3.AddRange(enemiesspawn.getWaves(3));
            if (wave4.Count != 0)
            {
                wave4.Clear();
            }
            wave4.AddRange(enemiesspawn.getWaves(4));
            if (waveslist.Count != 0)
            {
                waveslist.Clear();
            }
            waveslist.Add(wave2);
            waveslist.Add(wave3);
            waveslist.Add(wave4);
        }
    }

    /// <summary>
    /// Spawns the enemy named at the front of currwave and removes that entry. currwave must be
    /// non-empty, or the index throws. Modes 0 and 1 handle archers and orcs; mode 2 also handles
    /// wizards.
    /// </summary>
    public void enemySpawner()
    {
        if (GameMode == 0)
        {
            if (currwave[0].Equals(EnemySpawner.Enemies.archer))
            {
                ArcherSpawner();
                currwave.Remove(currwave[0]);
            }

            else if (currwave[0].Equals(EnemySpawner.Enemies.orc))
            {
                Ork_Troll_Spawner();
                currwave.Remove(currwave[0]);
            }

            iscurrwavedone = false;
        }

        else if (GameMode == 1)
        {
            if (currwave[0].Equals(EnemySpawner.Enemies.archer))
            {
                ArcherSpawner();
                currwave.Remove(currwave[0]);
            }
            else if (currwave[0].Equals(EnemySpawner.Enemies.orc))
            {
                Ork_Troll_Spawner();
                currwave.Remove(currwave[0]);
            }
            iscurrwavedone = false;
        }

        else if (GameMode == 2)
        {
            if (currwave[0].Equals(EnemySpawner.Enemies.archer))
            {
                ArcherSpawner();
                currwave.Remove(currwave[0]);
            }
            else if (currwave[0].Equals(EnemySpawner.Enemies.orc))
            {
                Ork_Troll_Spawner();
                currwave.Remove(currwave[0]);
            }
            else if (currwave[0].Equals(EnemySpawner.Enemies.wizard))
            {
                WizardSpawner();
                currwave.Remove(currwave[0]);
            }

            iscurrwavedone = false;
        }
    }

    /// <summary>
    /// Appends one randomly chosen remaining wave to currwave and removes it from waveslist, so
    /// each wave of a set plays once. Random.Range(0, Count) covers every index; an empty waveslist
    /// throws at waveslist[rand].
    /// </summary>
    public void WaveSpawer()
    {
        int rand = Random.Range(0, waveslist.Count);
        currwave.AddRange(waveslist[rand]);
        waveslist.RemoveAt(rand);
    }

    /// <summary>
    /// Called when an enemy is gone. If the wave still holds enemies the next one spawns at once.
    /// Otherwise the next trigger is set: 20 to 29 cuts later while the set has waves left, or 40
    /// to 49 cuts later with GameMode advanced after the set's last wave. At cut 120 the set-end
    /// range is 160 to 169.
    /// </summary>
    public void checkWaveStatus()
    {
        if (GameMode == 0)
        {
            if (currwave.Count == 0)
            {
                iscurrwavedone = true;
                if (waveslist.Count == 0)
                {
                    // iswavesofmodedone true makes the next trigger build the new mode's set.
                    iswavesofmodedone = true;
                    nextwavestart= Random.Range(totalwoodscut + 40, totalwoodscut + 50);
                    GameMode = 1;
                }
                else
                {
                    iswavesofmodedone = false;
                    nextwavestart = Random.Range(totalwoodscut + 20, totalwoodscut + 30);
                }
            }
            else
            {
                enemySpawner();
            }
        }
        else if (GameMode == 1)
        {
            if (currwave.Count == 0)
            {
                iscurrwavedone = true;
                if (waveslist.Count == 0)
                {
                    iswavesofmodedone = true;
                    nextwavestart = Random.Range(totalwoodscut + 40, totalwoodscut + 50);
                    GameMode = 2;
                }
                else
                {
                    iswavesofmodedone = false;
                    nextwavestart = Random.Range(totalwoodscut + 20, totalwoodscut + 30);
                }
            }
            else
            {
                enemySpawner();
            }
        }
        else if (GameMode == 2)
        {
            if (currwave.Count == 0)
            {
                iscurrwavedone = true;
                if (waveslist.Count == 0)
                {
                    iswavesofmodedone = true;
                    nextwavestart = Random.Range(totalwoodscut + 40, totalwoodscut + 50);
                }
                else
                {
                    iswavesofmodedone = false;
                    nextwavestart = Random.Range(totalwoodscut + 20, totalwoodscut + 30);
                }
            }
            else
            {
                enemySpawner();
            }
        }

    }

    /// <summary>
    /// This spawns one orc or troll at random. The TilesDogCat[0] tag selects the ork animator and
    /// anything else the troll animator. objectchoice picks x -14 or 14 on the ground at y -3.92.
    /// Only one is alive at a time, because currOrk is overwritten.
    /// </summary>
    public void Ork_Troll_Spawner()
    {
        // enemyobject hands the orc to Ork_Troll, and stopmove, countfire and orkTurned reset its
        // approach state.
        enemyobject = true;
        stopmove = false;
        currOrk = Instantiate(TilesDogCat[Random.Range(0, 2)]);
        countfire = 0;
        orkTurned = 0;

        // Only the animator field matching the prefab's tag is refreshed; the other keeps the
        // previous orc's animator.
        if (currOrk.gameObject.tag.Equals(TilesDogCat[0].gameObject.tag))
        {
            ork = currOrk.GetComponent<Animator>();
        }
        else
        {
            troll = currOrk.GetComponent<Animator>();
        }

        float[] side = { -14, 14 };
        objectchoice = Random.Range(0, side.Length);

        currOrk.transform.position = new Vector3(side[objectchoice], -3.92f, 0);


    }

    /// <summary>
    /// Places a coin on Map[index] by the same side rule as Start (right of Tiles[1], left
    /// otherwise) and sets the cuts until the next coin by mode: 9, 5, 4, and 2 for mode 3. CutRoot
    /// passes slot 9, giving y -2.7 + 15.3 - 0.69 = 11.91.
    /// </summary>
    public void CoinsSpawner(int index)
    {
        tempcoin = Instantiate(coin);
        if (Map[index].gameObject.tag.Equals(Tiles[0].gameObject.tag))
        {
            tempcoin.transform.position = new Vector3(-1.27f, -2.7f + (index * 1.7f) - 0.69f, 0);
        }
        if (Map[index].gameObject.tag.Equals(Tiles[1].gameObject.tag))
        {
            tempcoin.transform.position = new Vector3(1.27f, -2.7f + (index * 1.7f) - 0.69f, 0);
        }
        if (Map[index].gameObject.tag.Equals(Tiles[2].gameObject.tag))
        {
            tempcoin.transform.position = new Vector3(-1.27f, -2.7f + (index * 1.7f) - 0.69f, 0);
        }
        coins.Add(tempcoin);
        if (GameMode == 0)
        {
            coinspawner = 9;
        }
        else if (GameMode == 1)
        {
            coinspawner = 5;
        }
        else if (GameMode == 2)
        {
            coinspawner = 4;
        }
        else if (GameMode == 3)
        {
            coinspawner = 2;
        }
    }

    /// <summary>
    /// Starts a bird at x -10 or 10 at height 1.43, allowed one egg. The trigger moves 50 cuts on,
    /// so Update does not spawn another bird at each cut.
    /// </summary>
    public void BirdSpwner()
    {
        eggspawned = false;
        currBird = Instantiate(Birds);
        float[] side = { -10, 10 };
        birdside = Random.Range(0, 2);
        currBird.transform.position = new Vector3(side[birdside], 1.43f, 0);

        birdtimespawner = (birdtimespawner + 50);

    }

    /// <summary>
    /// Starts an archer walking in from x -14 or 14 on the ground line with a fresh 3 s aim time
    /// and no shot yet.
    /// </summary>
    public void ArcherSpawner()
    {
        archerTurnBack = false;
        waitingTimeBefArrow = 3f;
        arrowspawned = false;
        currArcher = Instantiate(Archer);
        archerAnim = currArcher.GetComponent<Animator>();
        archerAnim.SetBool("isMoving", true);
        float[] side = { -14, 14 };
        archerSide = Random.Range(0, 2);
        currArcher.transform.position = new Vector3(side[archerSide], -3.92f, 0);
    }

    public void ArrowSpawner()
    {

    }

    /// <summary>
    /// Starts a wizard walking in from x -14 or 14 at y -3.62 with a 2 s cast delay and no
    /// teleports yet, and plays its child particle system.
    /// </summary>
    public void WizardSpawner()
    {
        waitingTimeBefPoison = 2f;
        poisonspawned = false;
        timesOfTeleport = 0;
        currWizard = Instantiate(Wizard);
        wizardAnim = currWizard.GetComponent<Animator>();
        wizardAnim.SetBool("isMoving", true);
        float[] side = { -14, 14 };
        wizardSide = Random.Range(0, 2);
        currWizard.transform.position = new Vector3(side[wizardSide], - 3.62f, 0);
        currWizard.GetComponentInChildren<ParticleSystem>().Play();
    }

    public void PoisonSpawner()
    {
    }

    /// <summary>
    /// Drives the current orc each frame. It walks in at 2 units per second toward the player on
    /// its side, and if that player is within 1.5 units the run ends. Otherwise it walks past the
    /// player's x, stands 0.5 s making one cut 0.25 s in, then turns and walks off past x 20 or
    /// -20, where it is destroyed and checkWaveStatus runs. A fire shot that reaches it first kills
    /// it and drops a tombstone, whose landing removes the orc.
    /// </summary>
    public void Ork_Troll()
    {
        if (enemyobject)
        {
            // Orc from the right, tested against RightPlayer.
            if (objectchoice == 1)
            {
                // Kill test: the right player's shot travels right, so they meet once the orc's x
                // is at or below the shot's. Coins rise by 50, killOrc by 1, the shot ends and its
                // button returns if charges remain. enemyobject false stops driving the orc; the
                // tombstone landing removes it.
                if (ab2.getAbilityEnable())
                {
                    if (currOrk.transform.position.x <= dragonFire.transform.position.x)
                    {
                        if (thandler.left)
                        {
                            if (effectsenabled == 1)
                            {
                                coinsfromkillparticle.gameObject.GetComponent<AudioSource>().Play();
                            }
							coinsfromkillparticle.transform.position = new Vector3(thandler.LeftPlayer.transform.position.x, thandler.LeftPlayer.transform.position.y + 1, thandler.LeftPlayer.transform.position.z);
                            coinsfromkillparticle.Play();
                        }
                        else if (thandler.right)
                        {
                            if (effectsenabled == 1)
                            {
                                coinsfromkillparticle.gameObject.GetComponent<AudioSource>().Play();
                            }
							coinsfromkillparticle.transform.position = new Vector3(thandler.RightPlayer.transform.position.x, thandler.RightPlayer.transform.position.y + 1, thandler.RightPlayer.transform.position.z);
                            coinsfromkillparticle.Play();
                        }

                        coinCounter += 50;
                        coinsText.text = coinCounter.ToString();
                        tombstoneisdone = false;
                        tombStone = Instantiate(tombstonePrefab);
                        tombStone.transform.position = new Vector3(currOrk.transform.position.x, 7, 0);
                        tombStone.transform.Translate(Vector2.down * Time.deltaTime * 40);
                        Destroy(dragonFire);
                        killOrc++;
                        ab2.setAbilityDisable();
                        if (ab2.getAbilityLeft() > 0)
                        {
                            abilityButtons[1].interactable = true;
                            ab2.resetAbilityDuration(1);
                        }
                        enemyobject = false;
                    }
                }

                // Attack-or-leave branch: entered once the orc is left of RightPlayer's x, which
                // it reaches only when the right player was not there to end the run, and held by
                // countfire 1 while the orc leaves.
                if (currOrk.transform.position.x < thandler.RightPlayer.transform.position.x || countfire == 1)
                {
                    waitingTimeBefork -= Time.deltaTime;

                    // First 0.5 s: attack animation, movement stopped, and after 0.25 s one cut
                    // with sound, shake, vibration and particle, marked by cutfromork.
                    if (waitingTimeBefork <= 0.5f && waitingTimeBefork > 0)
                    {
                        if (currOrk.gameObject.tag.Equals(TilesDogCat[0].gameObject.tag))
                        {
                            currOrk.transform.position = new Vector3(currOrk.transform.position.x, -3.92f, 0);
                            ork.SetInteger("attack", 1);
                        }
                        else
                        {
                            currOrk.transform.position = new Vector3(currOrk.transform.position.x, -3.92f, 0);
                            troll.SetInteger("troll_attack", 1);
                        }

                        stopmove = true;
                        currOrk.transform.Translate(Vector2.left * Time.deltaTime * 0);

                        if (cutfromork == 0)
                        {
                            waitOrkBeforeAnimationtime -= Time.deltaTime;
                            if (waitOrkBeforeAnimationtime <= 0)
                            {
                                if (effectsenabled == 1)
                                {
                                    currOrk.GetComponent<AudioSource>().PlayOneShot(shootSoundork_troll, 0.8f);
                                }
                                camShake.CamShakeLeftRight();
                                Handheld.Vibrate();
                                burntreebyenemiesparticle.Play();
                                // Same coin-then-cut order as a tap cut.
                                UpdateCoins();
                                CutRoot();
                                cutfromork = 1;
                                waitOrkBeforeAnimationtime = 0.25f;
                            }
                        }
                    }
                    else if (waitingTimeBefork <= 0)
                    {
                        // Stand over: the attack flag goes to -1 and the orc walks right; only its
                        // scale was mirrored, which does not change the direction of a local
                        // Translate, and it is mirrored once more on the first frame.
                        if (currOrk.gameObject.tag.Equals(TilesDogCat[0].gameObject.tag))
                        {
                            currOrk.transform.position = new Vector3(currOrk.transform.position.x, -3.92f, 0);
                            ork.SetInteger("attack", -1);
                        }
                        else
                        {
                            currOrk.transform.position = new Vector3(currOrk.transform.position.x, -3.92f, 0);
                            troll.SetInteger("troll_attack", -1);
                        }
                        currOrk.transform.Translate(-Vector2.left * Time.deltaTime * 2);
                        if (countfire == 0)
                        {
                            Vector3 theScale = currOrk.transform.localScale;
                            theScale.x *= -1;
                            currOrk.transform.localScale = theScale;
                        }
                        countfire = 1;

                        // Off screen past x 20: destroyed, with the stand timer and cut flag
                        // restored for the next orc, and checkWaveStatus spawns the next enemy.
                        if (currOrk.transform.position.x > 20f)
                        {
                            Destroy(currOrk);
                            enemyobject = false;
                            waitingTimeBefork = 0.5f;
                            cutfromork = 0;
                            isenemydead = true;
                            checkWaveStatus();
                        }
                    }
                }

                else if (currOrk.transform.position.x >= thandler.RightPlayer.transform.position.x && countfire == 0)
                {
                    // Approach: walk left unless an attack has stopped it.
                    if (!stopmove)
                    {
                        currOrk.transform.Translate(Vector2.left * Time.deltaTime * 2);
                    }

                    // Mirrored once on its first approach frame; the left-side orc has no such
                    // flip and is only mirrored when it leaves.
                    if (orkTurned == 0)
                    {
                        Vector3 theScale = currOrk.transform.localScale;
                        theScale.x *= -1;
                        currOrk.transform.localScale = theScale;
                        orkTurned = 1;
                    }


                    // Within 1.5 units of RightPlayer while the player is there: attack animation
                    // and game over.
                    if (currOrk.transform.position.x <= thandler.RightPlayer.transform.position.x + 1.5f && thandler.right)
                    {
                        if (currOrk.gameObject.tag.Equals(TilesDogCat[0].gameObject.tag))
                        {
                            ork.SetInteger("attack", 1);
                        }
                        else
                        {
                            currOrk.transform.position = new Vector3(currOrk.transform.position.x, -3.92f, 0);
                            troll.SetInteger("troll_attack", 1);
                        }

                        stopmove = true;
                        currOrk.transform.Translate(Vector2.left * Time.deltaTime * 0);
                        deathrecaptxt.text = "Orcs' sword is dangerous!";
                        GameOver();
                    }
                }
            }

            else if (objectchoice == 0)
            {
                // Left-side orc: the same steps mirrored against LeftPlayer, with the fire kill
                // when the orc's x is at or above the shot's, the exit past x -20, and right and
                // left swapped in every move.
                if (ab2.getAbilityEnable())
                {
                    if (currOrk.transform.position.x >= dragonFire.transform.position.x)
                    {
                        if (thandler.left)
                        {
                            if (effectsenabled == 1)
                            {
                                coinsfromkillparticle.gameObject.GetComponent<AudioSource>().Play();
                            }
							coinsfromkillparticle.transform.position = new Vector3(thandler.LeftPlayer.transform.position.x, thandler.LeftPlayer.transform.position.y + 1, thandler.LeftPlayer.transform.position.z);
                            coinsfromkillparticle.Play();
                        }
                        else if (thandler.right)
                        {
                            if (effectsenabled == 1)
                            {
                                coinsfromkillparticle.gameObject.GetComponent<AudioSource>().Play();
                            }
							coinsfromkillparticle.transform.position = new Vector3(thandler.RightPlayer.transform.position.x, thandler.RightPlayer.transform.position.y + 1, thandler.RightPlayer.transform.position.z);
                            coinsfromkillparticle.Play();
                        }

                        coinCounter += 50;
                        coinsText.text = coinCounter.ToString();
                        tombstoneisdone = false;
                        tombStone = Instantiate(tombstonePrefab);
                        tombStone.transform.position = new Vector3(currOrk.transform.position.x, 7, 0);
                        tombStone.transform.Translate(Vector2.down * Time.deltaTime * 40);
                        Destroy(dragonFire);
                        killOrc++;
                        ab2.setAbilityDisable();
                        if (ab2.getAbilityLeft() > 0)
                        {
                            abilityButtons[1].interactable = true;
                            ab2.resetAbilityDuration(1);
                        }
                        enemyobject = false;
                    }
                }

                if (currOrk.transform.position.x > thandler.LeftPlayer.transform.position.x || countfire == 1)
                {
                    waitingTimeBefork -= Time.deltaTime;

                    if (waitingTimeBefork <= 0.5f && waitingTimeBefork > 0)
                    {
                        if (currOrk.gameObject.tag.Equals(TilesDogCat[0].gameObject.tag))
                        {
                            currOrk.transform.position = new Vector3(currOrk.transform.position.x, -3.92f, 0);
                            ork.SetInteger("attack", 1);
                        }
                        else
                        {
                            currOrk.transform.position = new Vector3(currOrk.transform.position.x, -3.92f, 0);
                            troll.SetInteger("troll_attack", 1);
                        }
                        stopmove = true;
                        currOrk.transform.Translate(Vector2.left * Time.deltaTime * 0);
                        if (cutfromork == 0)
                        {
                            waitOrkBeforeAnimationtime -= Time.deltaTime;
                            if (waitOrkBeforeAnimationtime <= 0)
                            {
                                if (effectsenabled == 1)
                                {
                                    currOrk.GetComponent<AudioSource>().PlayOneShot(shootSoundork_troll, 0.8f);
                                }
                                camShake.CamShakeLeftRight();
                                Handheld.Vibrate();
                                burntreebyenemiesparticle.Play();
                                UpdateCoins();
                                CutRoot();
                                cutfromork = 1;
                                waitOrkBeforeAnimationtime = 0.25f;
                            }
                        }
                    }
                    else if (waitingTimeBefork <= 0)
                    {
                        if (currOrk.gameObject.tag.Equals(TilesDogCat[0].gameObject.tag))
                        {
                            currOrk.transform.position = new Vector3(currOrk.transform.position.x, -3.92f, 0);
                            ork.SetInteger("attack", -1);
                        }
                        else
                        {
                            currOrk.transform.position = new Vector3(currOrk.transform.position.x, -3.92f, 0);
                            troll.SetInteger("troll_attack", -1);
                        }
                        // -Vector2.right walks it left, back past x -14 and out at -20.
                        currOrk.transform.Translate(-Vector2.right * Time.deltaTime * 2);
                        if (countfire == 0)
                        {
                            Vector3 theScale = currOrk.transform.localScale;
                            theScale.x *= -1;
                            currOrk.transform.localScale = theScale;
                        }
                        countfire = 1;

                        if (currOrk.transform.position.x < -20f)
                        {
                            Destroy(currOrk);
                            enemyobject = false;
                            waitingTimeBefork = 0.5f;
                            cutfromork = 0;
                            isenemydead = true;
                            checkWaveStatus();
                        }
                    }
                }

                else if (currOrk.transform.position.x <= thandler.LeftPlayer.transform.position.x && countfire == 0)
                {
                    if (!stopmove)
                    {
                        currOrk.transform.Translate(Vector2.right * Time.deltaTime * 2);
                    }

                    if (currOrk.transform.position.x >= thandler.LeftPlayer.transform.position.x - 1.5f && thandler.left)
                    {
                        if (currOrk.gameObject.tag.Equals(TilesDogCat[0].gameObject.tag))
                        {
                            ork.SetInteger("attack", 1);
                        }
                        else
                        {
                            currOrk.transform.position = new Vector3(currOrk.transform.position.x, -3.92f, 0);
                            troll.SetInteger("troll_attack", 1);
                        }

                        stopmove = true;
                        currOrk.transform.Translate(Vector2.right * Time.deltaTime * 0);
                        deathrecaptxt.text = "Orcs' sword is dangerous!";
                        GameOver();
                    }
                }
            }


        }
    }

    /// <summary>
    /// Moves every coin down one row (1.7) and collects the coin already at or below y -1.19. A
    /// coin made at slot 2 sits at y 0.01, drops to -1.69 on the next cut, and on the cut after is
    /// scored if the player is on its side and then removed.
    /// </summary>
    public void UpdateCoins()
    {
        GameObject destroycoin = null;
        for (int i = 0; i < coins.Count; i++)
        {
            if (coins[i].transform.position.y <= -1.19f)
            {
                // destroycoin keeps the last coin found at or below the line, and that coin is
                // removed after the loop; when no coin is low enough it stays null.
                destroycoin = coins[i];
                if (thandler.left)
                {
                    // The exact float match holds because coins are placed at exactly -1.27 or
                    // 1.27 and only their y changes afterward.
                    if (coins[i].transform.position.x == -1.27f)
                    {
                        coinCounter += 5;
                    }
                }
                if (thandler.right)
                {
                    if (coins[i].transform.position.x == 1.27f)
                    {
                        coinCounter += 5;
                    }
                }
            }

            // Every coin moves down, including the one about to be removed.
            Vector3 newpos = new Vector3(coins[i].transform.position.x, coins[i].transform.position.y - 1.7f, 0);
            coins[i].transform.position = newpos;
        }

        coinsText.text = coinCounter.ToString();
        coins.Remove(destroycoin);
        Destroy(destroycoin);
    }

    /// <summary>
    /// Flies the bird across at 2 units per second and drops one egg as it passes the player's x on
    /// its side. At the far edge it hides the popup, destroys the bird and redraws the next trigger
    /// within the next 100 cuts.
    /// </summary>
    public void UpdateBird()
    {
        if (currBird != null)
        {
            if (birdside == 0)
            {
                currBird.transform.Translate(-Vector2.left * Time.deltaTime * 2);

                if (currBird.transform.position.x > thandler.LeftPlayer.transform.position.x && !eggspawned)
                {
                    curregg = Instantiate(Eggs);
                    curregg.transform.position = new Vector3(currBird.transform.position.x, currBird.transform.position.y, 0);
                    curregg.transform.Translate(Vector2.down * Time.deltaTime * 2);
                    eggspawned = true;
                    if (effectsenabled == 1)
                    {
                        curregg.GetComponent<AudioSource>().PlayOneShot(shootSoundbird, 0.8f);
                    }
                }

                if (currBird.transform.position.x > 10)
                {
                    outerAchievementsImage.gameObject.SetActive(false);
                    achievementImage.gameObject.SetActive(false);
                    achievementText.gameObject.SetActive(false);
                    Destroy(currBird);
                    birdtimespawner = Random.Range(totalwoodscut, totalwoodscut+100);
                }
            }
            else if (birdside == 1)
            {
                // Turned 180 degrees about y, so the same local move carries it left.
                currBird.transform.rotation = Quaternion.Euler(0, 180, 0);
                currBird.transform.Translate(-Vector2.left * Time.deltaTime * 2);

                if (currBird.transform.position.x < thandler.RightPlayer.transform.position.x && !eggspawned)
                {
                    curregg = Instantiate(Eggs);
                    curregg.transform.position = new Vector3(currBird.transform.position.x, currBird.transform.position.y, 0);
                    curregg.transform.Translate(Vector2.down * Time.deltaTime * 2);
                    eggspawned = true;
                    if (effectsenabled == 1)
                    {
                        curregg.GetComponent<AudioSource>().PlayOneShot(shootSoundbird, 0.8f);
                    }
                }

                if (currBird.transform.position.x < -10)
                {
                    outerAchievementsImage.gameObject.SetActive(false);
                    achievementImage.gameObject.SetActive(false);
                    achievementText.gameObject.SetActive(false);
                    Destroy(currBird);
                    birdtimespawner = Random.Range(totalwoodscut, totalwoodscut + 100);
                }
            }
        }
    }

    /// <summary>
    /// Drops the egg at 3 units per second. It is caught when it falls below the player's height
    /// plus 0.76 while the player is on the bird's side, and gives one gift with popup and sound:
    /// 200 coins, or one bubble, fire or freeze charge. An egg not caught is removed once below the
    /// left player's height.
    /// </summary>
    public void UpdateEggs()
    {
        if (curregg != null)
        {
            curregg.transform.Translate(Vector2.down * Time.deltaTime * 3);
            if (curregg.transform.position.y < thandler.LeftPlayer.transform.position.y + 0.76f && thandler.left && birdside == 0)
            {
                // Random.Range(0, 4) gives 0 to 3, so the four gifts are equally likely.
                int gift = Random.Range(0, 4);
                if (gift == 0)
                {
                    coinCounter += 200;
                    coinsText.text = coinCounter.ToString();
                    achievementText.text = "+200";
                    achievementImage.sprite = achievementCoins;
                    outerAchievementsImage.gameObject.SetActive(true);
                    achievementImage.gameObject.SetActive(true);
                    achievementText.gameObject.SetActive(true);
                    if (effectsenabled == 1)
                    {
                        outerAchievementsImage.gameObject.GetComponent<AudioSource>().PlayOneShot(achievementsound, 0.8f);
                    }
                }
                else if (gift == 1)
                {
                    ab1.AddAbilityLeft();
                    abilitiesUiText[0].text = "x" + ab1.getAbilityLeft();
                    if (ab1.getAbilityLeft() > 0)
                    {
                        abilityButtons[0].interactable = true;
                    }
                    achievementText.text = "+1";
                    achievementImage.sprite = achievementBubble;
                    outerAchievementsImage.gameObject.SetActive(true);
                    achievementImage.gameObject.SetActive(true);
                    achievementText.gameObject.SetActive(true);
                    if (effectsenabled == 1)
                    {
                        outerAchievementsImage.gameObject.GetComponent<AudioSource>().PlayOneShot(achievementsound, 0.8f);
                    }

                }
                else if (gift == 2)
                {
                    ab2.AddAbilityLeft();
                    abilitiesUiText[1].text = "x" + ab2.getAbilityLeft();
                    if (ab2.getAbilityLeft() > 0)
                    {
                        abilityButtons[1].interactable = true;
                    }
                    achievementText.text = "+1";
                    achievementImage.sprite = achievementFire;
                    outerAchievementsImage.gameObject.SetActive(true);
                    achievementImage.gameObject.SetActive(true);
                    achievementText.gameObject.SetActive(true);
                    if (effectsenabled == 1)
                    {
                        outerAchievementsImage.gameObject.GetComponent<AudioSource>().PlayOneShot(achievementsound, 0.8f);
                    }

                }
                else if (gift == 3)
                {
                    ab3.AddAbilityLeft();
                    abilitiesUiText[2].text = "x" + ab3.getAbilityLeft();
                    if (ab3.getAbilityLeft() > 0)
                    {
                        abilityButtons[2].interactable = true;
                    }
                    achievementText.text = "+1";
                    achievementImage.sprite = achievementIce;
                    outerAchievementsImage.gameObject.SetActive(true);
                    achievementImage.gameObject.SetActive(true);
                    achievementText.gameObject.SetActive(true);
                    if (effectsenabled == 1)
                    {
                        outerAchievementsImage.gameObject.GetComponent<AudioSource>().PlayOneShot(achievementsound, 0.8f);
                    }

                }
                Destroy(curregg);
            }
            else if (curregg.transform.position.y < thandler.RightPlayer.transform.position.y + 0.76f && thandler.right && birdside == 1)
            {
                int gift = Random.Range(0, 4);
                if (gift == 0)
                {
                    coinCounter += 200;
                    coinsText.text = coinCounter.ToString();
                    achievementText.text = "+200";
                    achievementImage.sprite = achievementCoins;
                    outerAchievementsImage.gameObject.SetActive(true);
                    achievementImage.gameObject.SetActive(true);
                    achievementText.gameObject.SetActive(true);
                    if (effectsenabled == 1)
                    {
                        outerAchievementsImage.gameObject.GetComponent<AudioSource>().PlayOneShot(achievementsound, 0.8f);
                    }
                }
                else if (gift == 1)
                {
                    ab1.AddAbilityLeft();
                    abilitiesUiText[0].text = "x" + ab1.getAbilityLeft();
                    if (ab1.getAbilityLeft() > 0)
                    {
                        abilityButtons[0].interactable = true;
                    }
                    achievementText.text = "+1";
                    achievementImage.sprite = achievementBubble;
                    outerAchievementsImage.gameObject.SetActive(true);
                    achievementImage.gameObject.SetActive(true);
                    achievementText.gameObject.SetActive(true);
                    if (effectsenabled == 1)
                    {
                        outerAchievementsImage.gameObject.GetComponent<AudioSource>().PlayOneShot(achievementsound, 0.8f);
                    }
                }
                else if (gift == 2)
                {
                    ab2.AddAbilityLeft();
                    abilitiesUiText[1].text = "x" + ab2.getAbilityLeft();
                    if (ab2.getAbilityLeft() > 0)
                    {
                        abilityButtons[1].interactable = true;
                    }
                    achievementText.text = "+1";
                    achievementImage.sprite = achievementFire;
                    outerAchievementsImage.gameObject.SetActive(true);
                    achievementImage.gameObject.SetActive(true);
                    achievementText.gameObject.SetActive(true);
                    if (effectsenabled == 1)
                    {
                        outerAchievementsImage.gameObject.GetComponent<AudioSource>().PlayOneShot(achievementsound, 0.8f);
                    }
                }
                else if (gift == 3)
                {
                    ab3.AddAbilityLeft();
                    abilitiesUiText[2].text = "x" + ab3.getAbilityLeft();
                    if (ab3.getAbilityLeft() > 0)
                    {
                        abilityButtons[2].interactable = true;
                    }
                    achievementText.text = "+1";
                    achievementImage.sprite = achievementIce;
                    outerAchievementsImage.gameObject.SetActive(true);
                    achievementImage.gameObject.SetActive(true);
                    achievementText.gameObject.SetActive(true);
                    if (effectsenabled == 1)
                    {
                        outerAchievementsImage.gameObject.GetComponent<AudioSource>().PlayOneShot(achievementsound, 0.8f);
                    }
                }
                Destroy(curregg);
          
            }

            else if (curregg.transform.position.y < thandler.LeftPlayer.transform.position.y)
            {
                Destroy(curregg);
            }
        }
    }

    /// <summary>
    /// Grants one fire charge with a 2 s popup (PopUpInfo 1) and unlocks the fire button.
    /// </summary>
    public void FireGift()
    {
        StartCoroutine("PopUpInfo", 1);
        ab2.AddAbilityLeft();
        abilitiesUiText[1].text = "x" + ab2.getAbilityLeft();
        if (ab2.getAbilityLeft() > 0)
        {
            abilityButtons[1].interactable = true;
        }
    }

    /// <summary>
    /// Same for the bubble, with popup 2.
    /// </summary>
    public void BubbleGift()
    {
        StartCoroutine("PopUpInfo", 2);
        ab1.AddAbilityLeft();
        abilitiesUiText[0].text = "x" + ab1.getAbilityLeft();
        if (ab1.getAbilityLeft() > 0)
        {
            abilityButtons[0].interactable = true;
        }
    }

    /// <summary>
    /// Same for freeze, with popup 3.
    /// </summary>
    public void IceGift()
    {
        StartCoroutine("PopUpInfo", 3);
        ab3.AddAbilityLeft();
        abilitiesUiText[2].text = "x" + ab3.getAbilityLeft();
        if (ab3.getAbilityLeft() > 0)
        {
            abilityButtons[2].interactable = true;
        }
    }

    /// <summary>
    /// Shows +1 with the sprite for 1 fire, 2 bubble or 3 freeze for 2 s; any other number keeps
    /// the current sprite.
    /// </summary>
    IEnumerator PopUpInfo(int num)
    {
        achievementText.text = "+1";
        if (num == 1)
        {
            achievementImage.sprite = achievementFire;
        }
        else if (num == 2)
        {
            achievementImage.sprite = achievementBubble;
        }
        else if (num == 3)
        {
            achievementImage.sprite = achievementIce;
        }

        outerAchievementsImage.gameObject.SetActive(true);
        achievementImage.gameObject.SetActive(true);
        achievementText.gameObject.SetActive(true);
        yield return new WaitForSeconds(2f);
        outerAchievementsImage.gameObject.SetActive(false);
        achievementImage.gameObject.SetActive(false);
        achievementText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Walks the archer in at 2 units per second until x passes -6.3 (or drops under 6.3 from the
    /// right), aims 3 s with the attack animation from 0.5 to 0.1 s left, shoots an arrow 1.5 units
    /// ahead, then turns and walks back; past x -12 or 12 it is destroyed and checkWaveStatus runs.
    /// From -14 the walk in takes about 3.85 s.
    /// </summary>
    public void UpdateArcher()
    {
        if (currArcher != null)
        {
            if (archerSide == 0)
            {
                if (!archerTurnBack)
                {
                    if (currArcher.transform.position.x > -6.3f)
                    {
                        if (!arrowspawned)
                        {
                            waitingTimeBefArrow -= Time.deltaTime;
                            archerAnim.SetBool("isMoving", false);
                            if (waitingTimeBefArrow <= 0.5f && waitingTimeBefArrow > 0.1f)
                            {
                                archerAnim.SetBool("isAtk", true);
                            }
                            if (waitingTimeBefArrow <= 0)
                            {
                                currArrow = Instantiate(Arrow);
                                currArrow.transform.position = new Vector3(currArcher.transform.position.x + 1.5f, currArcher.transform.position.y, 0);
                                arrowspawned = true;
                                archerAnim.SetBool("isAtk", false);
                                archerTurnBack = true;
                                // Turning 180 degrees about y makes the same local move carry it
                                // back left.
                                currArcher.transform.rotation = Quaternion.Euler(0, 180, 0);
                                currArcher.transform.Translate(-Vector2.left * Time.deltaTime * 2);
                                if (effectsenabled == 1)
                                {
                                    currArrow.GetComponent<AudioSource>().PlayOneShot(shootSoundarrow, 0.8f);
                                }
                            }
                        }
                    }
                    else
                    {
                        currArcher.transform.Translate(-Vector2.left * Time.deltaTime * 2);
                    }
                }
                else if (archerTurnBack)
                {
                    if (currArcher.transform.position.x < -12)
                    {
                        Destroy(currArcher);
                        isenemydead = true;
                        checkWaveStatus();
                    }
                    else
                    {
                        currArcher.transform.Translate(-Vector2.left * Time.deltaTime * 2);
                    }
                }
            }
            else if (archerSide == 1)
            {
                if (!archerTurnBack)
                {
                    // The right archer is held at 180 degrees so the local move goes left; after
                    // the shot, rotation 0 sends it back right.
                    currArcher.transform.rotation = Quaternion.Euler(0, 180, 0);
                    if (currArcher.transform.position.x < 6.3f)
                    {
                        if (!arrowspawned)
                        {
                            waitingTimeBefArrow -= Time.deltaTime;
                            archerAnim.SetBool("isMoving", false);
                            if (waitingTimeBefArrow <= 0.5f && waitingTimeBefArrow > 0.1f)
                            {
                                archerAnim.SetBool("isAtk", true);
                            }
                            if (waitingTimeBefArrow <= 0)
                            {
                                currArrow = Instantiate(Arrow);
                                currArrow.transform.position = new Vector3(currArcher.transform.position.x - 1.5f, currArcher.transform.position.y, 0);
                                arrowspawned = true;
                                archerAnim.SetBool("isAtk", false);
                                archerTurnBack = true;
                                currArcher.transform.rotation = Quaternion.Euler(0, 0, 0);

                                currArcher.transform.Translate(-Vector2.left * Time.deltaTime * 2);
                                if (effectsenabled == 1)
                                {
                                    currArrow.GetComponent<AudioSource>().PlayOneShot(shootSoundarrow, 0.8f);
                                }
                            }
                        }

                    }
                    else
                    {
                        currArcher.transform.Translate(-Vector2.left * Time.deltaTime * 2);
                    }
                }
                else if (archerTurnBack)
                {
                    if (currArcher.transform.position.x > 12)
                    {
                        Destroy(currArcher);
                        isenemydead = true;
                        checkWaveStatus();
                    }
                    else
                    {
                        currArcher.transform.Translate(-Vector2.left * Time.deltaTime * 2);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Flies the arrow at 6 units per second toward the player on the archer's side. Within 1.3
    /// units of that player's x, a player standing there loses. Otherwise the arrow takes a second
    /// step each frame, and once past the player's x it hits the column: one cut with shake and
    /// particle, then arrow and archer are destroyed and checkWaveStatus runs.
    /// </summary>
    public void UpdateArrow()
    {
        if (currArrow != null)
        {
            if (archerSide == 0)
            {
                currArrow.transform.Translate(-Vector2.left * Time.deltaTime * 6);
                if (currArrow.transform.position.x > thandler.LeftPlayer.transform.position.x - 1.3)
                {
                    if (thandler.left)
                    {
                        deathrecaptxt.text = "This arrow is deadly!";
                        GameOver();
                        Destroy(currArrow);
                        if (currArcher != null)
                        {
                            Destroy(currArcher);
                        }
                    }
                    else
                    {
                        currArrow.transform.Translate(-Vector2.left * Time.deltaTime * 6);
                        if (currArrow.transform.position.x > thandler.LeftPlayer.transform.position.x)
                        {
                            camShake.CamShakeLeftRight();
                            Handheld.Vibrate();
                            burntreebyenemiesparticle.Play();
                            UpdateCoins();
                            CutRoot();
                            Destroy(currArrow);
                            Destroy(currArcher);
                            isenemydead = true;
                            checkWaveStatus();
                        }
                    }
                }
            }
            else if (archerSide == 1)
            {
                // Rotated so the local move carries the arrow left.
                currArrow.transform.rotation = Quaternion.Euler(0, 180, 0);
                currArrow.transform.Translate(-Vector2.left * Time.deltaTime * 6);
                if (currArrow.transform.position.x < thandler.RightPlayer.transform.position.x + 1.3)
                {
                    if (thandler.right)
                    {
                        deathrecaptxt.text = "This arrow is deadly!";
                        GameOver();
                        Destroy(currArrow);
                        if (currArcher != null)
                        {
                            Destroy(currArcher);
                        }
                    }
                    else
                    {
                        currArrow.transform.Translate(-Vector2.left * Time.deltaTime * 6);
                        if (currArrow.transform.position.x < thandler.RightPlayer.transform.position.x)
                        {
                            camShake.CamShakeLeftRight();
                            Handheld.Vibrate();
                            burntreebyenemiesparticle.Play();
                            UpdateCoins();
                            CutRoot();
                            Destroy(currArrow);
                            Destroy(currArcher);
                            isenemydead = true;
                            checkWaveStatus();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Walks the wizard in until x passes -6.28 (or drops under 6.03 from the right), then after 2
    /// s, the last 0.5 with the attack animation, casts once: a sound and a meteor from the
    /// opposite edge at (12.38, 2.89) or (-12.38, 2.89). On the cast after a teleport it sets
    /// Teleporttime 2 and timesOfTeleport 2, letting UpdateFireBall remove it when that meteor
    /// resolves.
    /// </summary>
    public void UpdateWizard()
    {
        if (currWizard != null)
        {
            if (wizardSide == 0)
            {

                if (currWizard.transform.position.x > -6.28f)
                {
                    if (!poisonspawned)
                    {
                        waitingTimeBefPoison -= Time.deltaTime;
                        wizardAnim.SetBool("isMoving", false);
                        if (waitingTimeBefPoison <= 0.5f && waitingTimeBefPoison > 0)
                        {
                            wizardAnim.SetBool("isAtk", true);
                        }
                        if (waitingTimeBefPoison <= 0)
                        {
                            if (effectsenabled == 1)
                            {
                                currWizard.GetComponent<AudioSource>().PlayOneShot(shootSoundwizard, 0.8f);
                            }
                            poisonspawned = true;
                            if (timesOfTeleport == 1)
                            {
                                wizardAnim.SetInteger("Teleporttime", 2);
                                timesOfTeleport++;
                            }
                            wizardAnim.SetBool("isAtk", false);

                            meteor = Instantiate(fireball);
                            meteor.transform.position = new Vector3(12.38f, 2.89f, 0);
                            meteorAnim = meteor.GetComponent<Animator>();
                            meteorAnim.SetInteger("meteo", 4);
                        }
                    }
                }
                else
                {
                    currWizard.transform.Translate(-Vector2.left * Time.deltaTime * 2);
                }
            }
            else if (wizardSide == 1)
            {
                currWizard.transform.rotation = Quaternion.Euler(0, 180, 0);
                // A teleported wizard lands at the mirror of its x, so -6.25 becomes 6.25; that is
                // not under 6.03, so it walks left about 0.22 units before casting again.
                if (currWizard.transform.position.x < 6.03f)
                {
                    if (!poisonspawned)
                    {
                        waitingTimeBefPoison -= Time.deltaTime;
                        wizardAnim.SetBool("isMoving", false);
                        if (waitingTimeBefPoison <= 0.5f && waitingTimeBefPoison > 0)
                        {
                            wizardAnim.SetBool("isAtk", true);
                        }
                        if (waitingTimeBefPoison <= 0)
                        {
                            if (effectsenabled == 1)
                            {
                                currWizard.GetComponent<AudioSource>().PlayOneShot(shootSoundwizard, 0.8f);
                            }
                            poisonspawned = true;
                            if (timesOfTeleport == 1)
                            {
                                wizardAnim.SetInteger("Teleporttime", 2);
                                timesOfTeleport++;
                            }
                            wizardAnim.SetBool("isAtk", false);

                            meteor = Instantiate(fireball);
                            meteor.transform.position = new Vector3(-12.38f, 2.89f, 0);
                            meteorAnim = meteor.GetComponent<Animator>();
                            meteorAnim.SetInteger("meteo", 3);
                        }
                    }
                }
                else
                {
                    currWizard.transform.Translate(-Vector2.left * Time.deltaTime * 2);
                }
            }
        }
    }

    /// <summary>
    /// Counts the poison timer down, showing it as two-digit seconds. While it is not negative a
    /// player on the wizard's side loses; once below zero the timer text hides and the poison is
    /// removed.
    /// </summary>
    public void UpdatePoison()
    {
        if (currPoison != null)
        {
            poisontimer -= Time.deltaTime;
            poisonTimerTxt.text = poisontimer.ToString("00.00");
            if (poisontimer >= 0)
            {
                if (wizardSide == 0)
                {
                    if (thandler.left)
                    {
                        GameOver();
                        Destroy(currPoison);
                    }
                }
                else if (wizardSide == 1)
                {
                    if (thandler.right)
                    {
                        GameOver();
                        Destroy(currPoison);
                    }
                }
            }
            else
            {
                poisonTimerTxt.gameObject.SetActive(false);
                Destroy(currPoison);
            }
        }
    }

    /// <summary>
    /// Moves the meteor a fixed amount each frame, not scaled by time: diagonally 0.2 in x and y
    /// until it is at ground level (-3.5) or past x 5.1, then rolling 0.15 per frame with shake and
    /// vibration every frame. From (12.38, 2.89) it falls 32 frames to about (5.98, -3.51) before
    /// rolling.
    /// </summary>
    public void UpdateFireBall()
    {
        if (meteor != null)
        {
            if (wizardSide == 0)
            {
                if (meteor.transform.position.x > 5.1)
                {
                    if (meteor.transform.position.y > -3.5)
                    {
                        meteorAnim.SetInteger("meteo", 4);
                        meteor.transform.position = new Vector3(meteor.transform.position.x - 0.2f, meteor.transform.position.y - 0.2f, 0);
                    }
                    else
                    {
                        meteorAnim.SetInteger("meteo", 1);
                        camShake.CamShake();
                        Handheld.Vibrate();
                        meteor.transform.position = new Vector3(meteor.transform.position.x - 0.15f, meteor.transform.position.y, 0);
                    }
                }

                else
                {
                    meteorAnim.SetInteger("meteo", 1);
                    camShake.CamShake();
                    Handheld.Vibrate();
                    meteor.transform.position = new Vector3(meteor.transform.position.x - 0.15f, meteor.transform.position.y, 0);
                }

                // Resolution at RightPlayer's x. A player there with the bubble up is saved, the
                // bubble pops, and it counts as avoiding the wizard; without a bubble the run
                // ends. With the player on the other side the meteor hits the column for one cut.
                // Apart from the loss, the wizard then teleports after its first meteor or is
                // removed after its second.
                if (meteor.transform.position.x <= thandler.RightPlayer.transform.position.x)
                {
                    if (thandler.right)
                    {
                        if (ab1.getAbilityEnable())
                        {
                            if (effectsenabled == 1)
                            {
                                bubbledestructionparticle.GetComponent<AudioSource>().Play();
                            }
							bubbledestructionparticle.transform.position = currentBubble.transform.position;
                            bubbledestructionparticle.Play();
                            ab1.setAbilityDisable();
                            Destroy(currentBubble);
                            if (ab1.getAbilityLeft() > 0)
                            {
                                abilityButtons[0].interactable = true;
                                ab1.resetAbilityDuration(10);
                            }
                            // First meteor resolved: the wizard jumps to the mirrored x on the
                            // other side, with a fresh 2 s cast delay and poisonspawned cleared so
                            // it casts again.
                            if (timesOfTeleport == 0)
                            {
                                if (wizardSide == 0)
                                {
                                    currWizard.transform.position = new Vector3(-currWizard.transform.position.x, -3.82f, 0);
                                    waitingTimeBefPoison = 2f;
                                    poisonspawned = false;
                                    wizardAnim.SetInteger("Teleporttime", 1);
                                    timesOfTeleport++;
                                    wizardSide = 1;
                                }
                                else if (wizardSide == 1)
                                {
                                    currWizard.transform.position = new Vector3(-currWizard.transform.position.x, -3.82f, 0);
                                    waitingTimeBefPoison = 2f;
                                    poisonspawned = false;
                                    wizardAnim.SetInteger("Teleporttime", 1);
                                    timesOfTeleport++;
                                    wizardSide = 0;
                                }
                            }

                            // timesOfTeleport reaches 2 only in UpdateWizard's second cast, so a
                            // wizard is removed after two meteors.
                            if (timesOfTeleport == 2)
                            {
                                Destroy(currWizard);
                                isenemydead = true;
                                checkWaveStatus();
                            }
                            Destroy(meteor);
                            avoidWizard++;
                        }
                        else
                        {
                            // The meteor is snapped onto the player for the loss.
                            meteor.transform.position = new Vector3(thandler.RightPlayer.transform.position.x, thandler.RightPlayer.transform.position.y, 0);
                            camShake.CamShakeLeftRight();
                            Handheld.Vibrate();
                            deathrecaptxt.text = "This meteor is too powerful!";
                            GameOver();
                            Destroy(meteor);
                        }
                    }
                    else
                    {
                        camShake.CamShakeLeftRight();
                        Handheld.Vibrate();
                        if (effectsenabled == 1)
                        {
                            meteorexplosionparticle.gameObject.GetComponent<AudioSource>().Play();
                        }
                        meteorexplosionparticle.Play();
                        UpdateCoins();
                        CutRoot();
                        if (timesOfTeleport == 0)
                        {
                            if (wizardSide == 0)
                            {
                                currWizard.transform.position = new Vector3(-currWizard.transform.position.x, -3.82f, 0);
                                waitingTimeBefPoison = 2f;
                                poisonspawned = false;
                                wizardAnim.SetInteger("Teleporttime", 1);
                                timesOfTeleport++;
                                wizardSide = 1;
                            }
                            else if (wizardSide == 1)
                            {
                                currWizard.transform.position = new Vector3(-currWizard.transform.position.x, -3.82f, 0);
                                waitingTimeBefPoison = 2f;
                                poisonspawned = false;
                                wizardAnim.SetInteger("Teleporttime", 1);
                                timesOfTeleport++;
                                wizardSide = 0;
                            }
                        }

                        if (timesOfTeleport == 2)
                        {
                            Destroy(currWizard);
                            isenemydead = true;
                            checkWaveStatus();
                        }
                        Destroy(meteor);
                        avoidWizard++;
                    }
                }
            }
            else if (wizardSide == 1)
            {
                // Mirror for a wizard on the right: the meteor comes from the left edge and moves
                // toward +x.
                if (meteor.transform.position.x < 5.1)
                {
                    if (meteor.transform.position.y > -3.5)
                    {
                        meteorAnim.SetInteger("meteo", 3);
                        meteor.transform.position = new Vector3(meteor.transform.position.x + 0.2f, meteor.transform.position.y - 0.2f, 0);
                    }
                    else
                    {
                        camShake.CamShake();
                        Handheld.Vibrate();
                        meteorAnim.SetInteger("meteo", 1);
                        meteor.transform.position = new Vector3(meteor.transform.position.x + 0.15f, meteor.transform.position.y, 0);
                    }
                }
                else
                {
                    camShake.CamShake();
                    Handheld.Vibrate();
                    meteorAnim.SetInteger("meteo", 1);
                    meteor.transform.position = new Vector3(meteor.transform.position.x + 0.15f, meteor.transform.position.y, 0);
                }
                if (meteor.transform.position.x >= thandler.LeftPlayer.transform.position.x)
                {
                    if (thandler.left)
                    {
                        if (ab1.getAbilityEnable())
                        {
                            if (effectsenabled == 1)
                            {
                                bubbledestructionparticle.GetComponent<AudioSource>().Play();
                            }
							bubbledestructionparticle.transform.position = currentBubble.transform.position;
                            bubbledestructionparticle.Play();
                            ab1.setAbilityDisable();
                            Destroy(currentBubble);
                            if (ab1.getAbilityLeft() > 0)
                            {
                                abilityButtons[0].interactable = true;
                                ab1.resetAbilityDuration(10);
                            }
                            if (timesOfTeleport == 0)
                            {
                                if (wizardSide == 0)
                                {
                                    currWizard.transform.position = new Vector3(-currWizard.transform.position.x, -3.82f, 0);
                                    waitingTimeBefPoison = 2f;
                                    poisonspawned = false;
                                    wizardAnim.SetInteger("Teleporttime", 1);
                                    timesOfTeleport++;
                                    wizardSide = 1;
                                }
                                else if (wizardSide == 1)
                                {
                                    // Rotation is reset because UpdateWizard's right-side path
                                    // holds it at 180 and its left-side path never sets it.
                                    currWizard.transform.rotation = Quaternion.Euler(0, 0, 0);
                                    currWizard.transform.position = new Vector3(-currWizard.transform.position.x, -3.82f, 0);
                                    waitingTimeBefPoison = 2f;
                                    poisonspawned = false;
                                    wizardAnim.SetInteger("Teleporttime", 1);
                                    timesOfTeleport++;
                                    wizardSide = 0;
                                }
                            }

                            if (timesOfTeleport == 2)
                            {
                                Destroy(currWizard);
                                isenemydead = true;
                                checkWaveStatus();
                            }
                            Destroy(meteor);
                            avoidWizard++;
                        }
                        else
                        {
                            meteor.transform.position = new Vector3(thandler.LeftPlayer.transform.position.x, thandler.LeftPlayer.transform.position.y, 0);
                            camShake.CamShakeLeftRight();
                            Handheld.Vibrate();
                            deathrecaptxt.text = "This meteor is too powerful!";
                            GameOver();
                            Destroy(meteor);
                        }
                    }
                    else
                    {
                        if (effectsenabled == 1)
                        {
                            meteorexplosionparticle.gameObject.GetComponent<AudioSource>().Play();
                        }
                        meteorexplosionparticle.Play();
                        UpdateCoins();
                        CutRoot();
                        camShake.CamShakeLeftRight();
                        Handheld.Vibrate();
                        if (timesOfTeleport == 0)
                        {
                            if (wizardSide == 0)
                            {
                                currWizard.transform.position = new Vector3(-currWizard.transform.position.x, -3.82f, 0);
                                waitingTimeBefPoison = 2f;
                                poisonspawned = false;
                                wizardAnim.SetInteger("Teleporttime", 1);
                                timesOfTeleport++;
                                wizardSide = 1;
                            }
                            else if (wizardSide == 1)
                            {
                                currWizard.transform.rotation = Quaternion.Euler(0, 0, 0);
                                currWizard.transform.position = new Vector3(-currWizard.transform.position.x, -3.82f, 0);
                                waitingTimeBefPoison = 2f;
                                poisonspawned = false;
                                wizardAnim.SetInteger("Teleporttime", 1);
                                timesOfTeleport++;
                                wizardSide = 0;
                            }
                        }

                        if (timesOfTeleport == 2)
                        {
                            Destroy(currWizard);
                            isenemydead = true;
                            checkWaveStatus();
                        }
                        Destroy(meteor);
                        avoidWizard++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Moves the shot 6 units per second, turns the shooter back to rotation 0 after 0.1 s, and
    /// ends the shot on reaching an archer on its side (a kill worth 50 coins and a tombstone),
    /// reaching a wizard on its side, or passing x -10 or 10. Each ending disables the ability and
    /// returns its button with duration 1 if charges remain.
    /// </summary>
    public void UpdateDragonFire()
    {
        if (dragonFire != null)
        {
            timeBeforeResetPosition -= Time.deltaTime;
            if (dragonfireSpawnSide == 0)
            {

                if (currArcher != null)
                {
                    // The archer is not destroyed here; the tombstone landing in UpdateTombStone
                    // removes it and calls checkWaveStatus.
                    if (dragonFire.transform.position.x <= currArcher.transform.position.x && archerSide == 0)
                    {
                        if (thandler.left)
                        {
                            if (effectsenabled == 1)
                            {
                                coinsfromkillparticle.gameObject.GetComponent<AudioSource>().Play();
                            }
							coinsfromkillparticle.transform.position = new Vector3(thandler.LeftPlayer.transform.position.x, thandler.LeftPlayer.transform.position.y + 1, thandler.LeftPlayer.transform.position.z);
                            coinsfromkillparticle.Play();
                        }
                        else if (thandler.right)
                        {
                            if (effectsenabled == 1)
                            {
                                coinsfromkillparticle.gameObject.GetComponent<AudioSource>().Play();
                            }
							coinsfromkillparticle.transform.position = new Vector3(thandler.RightPlayer.transform.position.x, thandler.RightPlayer.transform.position.y + 1, thandler.RightPlayer.transform.position.z);
                            coinsfromkillparticle.Play();
                        }

                        coinCounter += 50;
                        coinsText.text = coinCounter.ToString();
                        tombstoneisdone = false;
                        tombStone = Instantiate(tombstonePrefab);
                        tombStone.transform.position = new Vector3(currArcher.transform.position.x, 7, 0);
                        tombStone.transform.Translate(Vector2.down * Time.deltaTime * 40);
                        destroyArrow++;
                        ab2.setAbilityDisable();
                        if (ab2.getAbilityLeft() > 0)
                        {
                            abilityButtons[1].interactable = true;
                            ab2.resetAbilityDuration(1);
                        }
                        // Destroy takes effect at the end of the frame, so the checks below still
                        // see this shot during the same frame.
                        thandler.LeftPlayer.transform.rotation = Quaternion.Euler(0, 0, 0);
                        Destroy(dragonFire);
                    }
                }

                // Fire that reaches a wizard on its side is used up without killing it.
                if (currWizard != null)
                {
                    if (dragonFire.transform.position.x <= currWizard.transform.position.x && wizardSide == 0)
                    {
                        ab2.setAbilityDisable();
                        if (ab2.getAbilityLeft() > 0)
                        {
                            abilityButtons[1].interactable = true;
                            ab2.resetAbilityDuration(1);
                        }
                        thandler.LeftPlayer.transform.rotation = Quaternion.Euler(0, 0, 0);
                        Destroy(dragonFire);
                    }
                }

                if (dragonFire.transform.position.x < -10f)
                {
                    ab2.setAbilityDisable();
                    if (ab2.getAbilityLeft() > 0)
                    {
                        abilityButtons[1].interactable = true;
                        ab2.resetAbilityDuration(1);
                    }
                    Destroy(dragonFire);
                }
                else
                {
                    // The local move heads left because startFireAbility turned left-side shots
                    // 180 degrees.
                    dragonFire.transform.Translate(-Vector2.left * Time.deltaTime * 6);
                    if (timeBeforeResetPosition <= 0f)
                    {
                        thandler.LeftPlayer.transform.rotation = Quaternion.Euler(0, 0, 0);
                    }
                }

            }
            else if (dragonfireSpawnSide == 1)
            {
                // Right-side shot, moving toward +x and discarded past 10.
                if (currArcher != null)
                {
                    if (dragonFire.transform.position.x >= currArcher.transform.position.x && archerSide == 1)
                    {
                        if (thandler.left)
                        {
                            if (effectsenabled == 1)
                            {
                                coinsfromkillparticle.gameObject.GetComponent<AudioSource>().Play();
                            }
							coinsfromkillparticle.transform.position = new Vector3(thandler.LeftPlayer.transform.position.x, thandler.LeftPlayer.transform.position.y + 1, thandler.LeftPlayer.transform.position.z);
                            coinsfromkillparticle.Play();
                        }
                        else if (thandler.right)
                        {
                            if (effectsenabled == 1)
                            {
                                coinsfromkillparticle.gameObject.GetComponent<AudioSource>().Play();
                            }
							coinsfromkillparticle.transform.position = new Vector3(thandler.RightPlayer.transform.position.x, thandler.RightPlayer.transform.position.y + 1, thandler.RightPlayer.transform.position.z);
                            coinsfromkillparticle.Play();
                        }

                        coinCounter += 50;
                        coinsText.text = coinCounter.ToString();
                        tombstoneisdone = false;
                        tombStone = Instantiate(tombstonePrefab);
                        tombStone.transform.position = new Vector3(currArcher.transform.position.x, 7, 0);
                        tombStone.transform.Translate(Vector2.down * Time.deltaTime * 40);
                        destroyArrow++;
                        ab2.setAbilityDisable();
                        if (ab2.getAbilityLeft() > 0)
                        {
                            abilityButtons[1].interactable = true;
                            ab2.resetAbilityDuration(1);
                        }
                        thandler.RightPlayer.transform.rotation = Quaternion.Euler(0, 0, 0);
                        Destroy(dragonFire);
                    }
                }

                if (currWizard != null)
                {
                    if (dragonFire.transform.position.x >= currWizard.transform.position.x && wizardSide == 1)
                    {
                        ab2.setAbilityDisable();
                        if (ab2.getAbilityLeft() > 0)
                        {
                            abilityButtons[1].interactable = true;
                            ab2.resetAbilityDuration(1);
                        }
                        thandler.RightPlayer.transform.rotation = Quaternion.Euler(0, 0, 0);
                        Destroy(dragonFire);
                    }
                }

                if (dragonFire.transform.position.x > 10f)
                {
                    ab2.setAbilityDisable();
                    if (ab2.getAbilityLeft() > 0)
                    {
                        abilityButtons[1].interactable = true;
                        ab2.resetAbilityDuration(1);
                    }
                    Destroy(dragonFire);
                }
                else
                {
                    dragonFire.transform.Translate(-Vector2.left * Time.deltaTime * 6);
                    if (timeBeforeResetPosition <= 0f)
                    {
                        thandler.RightPlayer.transform.rotation = Quaternion.Euler(0, 0, 0);
                    }
                }
            }

        }

    }

    /// <summary>
    /// Drops the tombstone at 40 units per second from y 7, about 0.27 s to the ground. On landing
    /// at y -3.7 it once plays the enemy's particle, removes a living orc or else a living archer,
    /// calls checkWaveStatus and adds sound, shake and vibration; it is destroyed 2 s later and the
    /// timer reset.
    /// </summary>
    public void UpdateTombStone()
    {
        if (tombStone != null)
        {
            if (tombStone.transform.position.y <= -3.7)
            {
                tombStone.transform.Translate(Vector2.down * Time.deltaTime * 0);
                if (!tombstoneisdone)
                {

                    // The orc is checked first, so with an orc and an archer both alive the orc is
                    // the one removed.
                    if (currOrk != null)
                    {
                        tombStone.transform.GetChild(0).GetComponent<ParticleSystem>().Play();
                        Destroy(currOrk);
                        isenemydead = true;
                        checkWaveStatus();
                    }
                    else if (currArcher != null)
                    {
                        tombStone.transform.GetChild(1).GetComponent<ParticleSystem>().Play();
                        Destroy(currArcher);
                        isenemydead = true;
                        checkWaveStatus();
                    }

                    if (effectsenabled == 1)
                    {
                        tombStone.GetComponent<AudioSource>().PlayOneShot(tombstonesound, 0.8f);
                    }
                    camShake.CamShake();
                    Handheld.Vibrate();
                    tombstoneisdone = true;
                    isenemydead = true;

                }
                if (tombstoneisdone)
                {
                    tombstonetimeBeforeDestroy -= Time.deltaTime;
                    if (tombstonetimeBeforeDestroy <= 0)
                    {
                        Destroy(tombStone);

                        tombstonetimeBeforeDestroy = 2f;
                    }
                }
            }
            else
            {
                tombStone.transform.Translate(Vector2.down * Time.deltaTime * 40);
            }

        }
    }

    /// <summary>
    /// Game-over drop for the achievement chest: falls at 40 units per second to y -3.5, opens once
    /// with shake, vibration, a reward object at the origin and an unlocked message on
    /// poisonTimerTxt, then after 2.5 s removes both and shows the game-over panel.
    /// </summary>
    public void UpdateAchievement()
    {
        if (achievementobj != null)
        {
            if (achievementobj.transform.position.y <= -3.5)
            {
                achievementobj.transform.Translate(Vector2.down * Time.deltaTime * 0);
                if (!achievementdone)
                {
                    achievementobj.GetComponent<eventsanim>().OpenChest();
                    camShake.CamShake();
                    Handheld.Vibrate();
                    achievementdone = true;

                    rewardobj = Instantiate(rewardpref);
                    rewardobj.transform.position = new Vector3(0, 0, 0);
                    rewardobj.GetComponentInChildren<ParticleSystem>().Play();
                    poisonTimerTxt.text = "Achivement Unlocked";
                    poisonTimerTxt.gameObject.SetActive(true);
                }
                if (achievementdone)
                {
                    achievementtimeBeforeDestroy -= Time.deltaTime;
                    if (achievementtimeBeforeDestroy <= 0)
                    {
                        Destroy(achievementobj);
                        Destroy(rewardobj);
                        achievementtimeBeforeDestroy = 2.5f;
                        poisonTimerTxt.gameObject.SetActive(false);
                        gameOverImage.gameObject.SetActive(true);
                    }
                }
            }
            else
            {
                achievementobj.transform.Translate(Vector2.down * Time.deltaTime * 40);
            }

        }
    }

    /// <summary>
    /// Performs one cut from any source: checks the branch on the player's side in the two bottom
    /// slots, shifts the column down one slot, replaces the top tile under the neighbour and
    /// variety rules, adds 5 to the score and spawns a coin when one is due.
    /// </summary>
    public void CutRoot()
    {
        // Wave and bird triggers in Update compare against this count after tap cuts. Enemies' cuts
        // come here too, so the bird's trigger, which can fall during a wave, is reached with <=.
        totalwoodscut++;
        // PlayerSide 1 loses to Tiles[1] and PlayerSide 2 to Tiles[2] in slot 0 or 1, tested
        // before the shift. The active bubble is moved onto the player first.
        if (thandler.PlayerSide == 1)
        {
            if (ab1.getAbilityEnable())
            {
                currentBubble.transform.position = new Vector3(thandler.LeftPlayer.transform.position.x, thandler.LeftPlayer.transform.position.y, 0);
            }
            if (Map[1].gameObject.tag.Equals(Tiles[1].gameObject.tag) || Map[0].gameObject.tag.Equals(Tiles[1].gameObject.tag))
            {
                deathrecaptxt.text = "Whatch out for the branches!";
                GameOver();
            }

        }
        else if (thandler.PlayerSide == 2)
        {
            if (ab1.getAbilityEnable())
            {
                currentBubble.transform.position = new Vector3(thandler.RightPlayer.transform.position.x, thandler.RightPlayer.transform.position.y, 0);
            }
            if (Map[1].gameObject.tag.Equals(Tiles[2].gameObject.tag) || Map[0].gameObject.tag.Equals(Tiles[2].gameObject.tag))
            {
                deathrecaptxt.text = "Whatch out the branches!";
                GameOver();
            }
        }

        // Swapping each neighbour pair, tiles and positions together, walks the old bottom tile up
        // to the top; every other tile drops one slot and takes that slot's y, so the tile at slot
        // 1, y -1, moves to -2.7.
        for (int i = 0; i < Map.Length - 1; i++)
        {
            Vector3 temppos = Map[i].transform.position;
            Map[i].transform.position = Map[i + 1].transform.position;
            Map[i + 1].transform.position = temppos;
            GameObject temp = Map[i];
            Map[i] = Map[i + 1];
            Map[i + 1] = temp;
        }
        // Counts down one per cut, whatever caused the cut.
        coinspawner--;
        int top = Map.Length - 1;
        abilitytime--;
        // doomed marks two equal tiles at slots 7 and 8, so a third of that kind is not placed.
        int doomed = 0;
        // Unity destroys objects at the end of the frame. Map[top] therefore still holds the old
        // bottom tile until it is overwritten below, so checkMapPattern leaves that slot out.
        Destroy(Map[top]);
        if (mustToAdd == -1)
        {
            if (Map[top - 1].gameObject.tag.Equals(Map[top - 2].gameObject.tag))
            {
                doomed = 1;
            }
            // This returns a tile kind missing from the three slots under the new tile, or -1 when
            // all three kinds appear. Forcing a missing kind keeps every kind showing up regularly.
            int choice = checkMapPattern(Map);
            // All kinds present: only the neighbour rule applies. After plain, any kind, or only a
            // branch when doomed; after a branch, plain or the same branch, or only plain when
            // doomed.
            if (choice == -1)
            {
                if (Map[top - 1].gameObject.tag.Equals(Tiles[0].gameObject.tag))
                {
                    if (doomed == 1)
                    {
                        Map[top] = Instantiate(Tiles[Random.Range(1, 3)]);
                    }
                    else
                    {
                        Map[top] = Instantiate(Tiles[Random.Range(0, 3)]);
                    }

                }
                else if (Map[top - 1].gameObject.tag.Equals(Tiles[1].gameObject.tag))
                {
                    if (doomed == 1)
                    {
                        Map[top] = Instantiate(Tiles[0]);
                    }
                    else
                    {
                        Map[top] = Instantiate(Tiles[Random.Range(0, 2)]);
                    }
                }
                else if (Map[top - 1].gameObject.tag.Equals(Tiles[2].gameObject.tag))
                {
                    if (doomed == 1)
                    {
                        Map[top] = Instantiate(Tiles[0]);
                    }
                    else
                    {
                        int num = Random.Range(0, 3);
                        while (num == 1)
                        {
                            num = Random.Range(0, 3);
                        }

                        Map[top] = Instantiate(Tiles[num]);
                    }

                }
            }
            else if (doomed == 1)
            {
                // Doomed with a kind missing: plain goes in directly, and a missing branch kind
                // goes in only above a plain tile, otherwise a plain tile goes in now with the
                // branch queued in mustToAdd. For slots 6 to 8 holding Tiles[0], Tiles[2],
                // Tiles[2], choice is 1, so plain comes now and Tiles[1] on the next cut.
                if (choice == 0)
                {
                    Map[top] = Instantiate(Tiles[0]);
                }
                else if (choice == 1)
                {
                    if (Map[top - 1].gameObject.tag.Equals(Tiles[0].gameObject.tag))
                    {
                        Map[top] = Instantiate(Tiles[choice]);
                    }
                    else if (!Map[top - 1].gameObject.tag.Equals(Tiles[0].gameObject.tag))
                    {
                        Map[top] = Instantiate(Tiles[0]);
                        mustToAdd = choice;
                    }
                }
                else if (choice == 2)
                {
                    if (Map[top - 1].gameObject.tag.Equals(Tiles[0].gameObject.tag))
                    {
                        Map[top] = Instantiate(Tiles[choice]);
                    }
                    else if (!Map[top - 1].gameObject.tag.Equals(Tiles[0].gameObject.tag))
                    {
                        Map[top] = Instantiate(Tiles[0]);
                        mustToAdd = choice;
                    }
                }
            }
            else if (choice == 0)
            {
                // Not doomed: the missing kind goes straight in, except a branch opposite to the
                // one in Map[8], which gets a plain tile first and is queued.
                Map[top] = Instantiate(Tiles[0]);
            }
            else if (choice == 1)
            {
                if (Map[top - 1].gameObject.tag.Equals(Tiles[2].gameObject.tag))
                {
                    Map[top] = Instantiate(Tiles[0]);
                    mustToAdd = choice;
                }
                else
                {
                    Map[top] = Instantiate(Tiles[choice]);
                }
            }
            else if (choice == 2)
            {
                if (Map[top - 1].gameObject.tag.Equals(Tiles[1].gameObject.tag))
                {
                    Map[top] = Instantiate(Tiles[0]);
                    mustToAdd = choice;
                }
                else
                {
                    Map[top] = Instantiate(Tiles[choice]);
                }
            }
        }
        else
        {
            // The queued kind always follows the plain tile placed on the previous cut, so the two
            // branch kinds still never touch.
            Map[top] = Instantiate(Tiles[mustToAdd]);
            mustToAdd = -1;
        }
        doomed = 0;
        // New top tile at slot 9's height, -2.7 + 15.3 = 12.6.
        Map[top].transform.position = new Vector3(0, -2.7f + (top * 1.7f), 0);
        // The score grows by 5 per cut from any source, enemy cuts included.
        counter += 5;
        counterText.text = counter.ToString();

        // The coin is placed after the tile, since CoinsSpawner reads the new top tile's tag.
        if (coinspawner == 0)
        {
            CoinsSpawner(top);
        }

    }

    /// <summary>
    /// Hides the pause panel and clears the pause flag before loading; the flag is static, so
    /// without this it would carry into the loaded scene.
    /// </summary>
    public void MainMenuLoad()
    {
        gamePausedImage.gameObject.SetActive(false);
        PauseResume.GameIsPaused = false;
        SceneManager.LoadScene("MainMenuScene");
    }

    /// <summary>
    /// Same as MainMenuLoad, reloading the game scene by name.
    /// </summary>
    public void RestartScene()
    {
        gamePausedImage.gameObject.SetActive(false);
        PauseResume.GameIsPaused = false;
        SceneManager.LoadScene("SampleScene");
    }

    /// <summary>
    /// Skipped entirely while freeze is active. Otherwise a tap speed of 0.6 or less heals 7 per
    /// frame, capped at 2000, and calls increaseTapSpeed; above 0.6 it drains 5 per frame, floored
    /// at 0. The bar shows hitpoint / 2000, and exactly 0 ends the run.
    /// </summary>
    public void UpdateHealthbar()
    {
        if (ab3.getAbilityEnable())
        {

        }
        else
        {
            if (thandler.getTapSpeed() <= 0.6f)
            {
                hitpoint += heal;
                if (hitpoint > maxhitpoint)
                {
                    hitpoint = maxhitpoint;
                }
                thandler.increaseTapSpeed();
            }
            else if (thandler.getTapSpeed() > 0.6f)
            {
                hitpoint -= damage;
                if (hitpoint < 0)
                {
                    hitpoint = 0;
                }
            }
            float calchealth = hitpoint / maxhitpoint;
            Healthbar.fillAmount = calchealth;


            // The clamp to 0 above makes this exact comparison reachable.
            if (calchealth == 0)
            {
                deathrecaptxt.text = "Whats out for your health bar! It runs out quickly!";
                GameOver();
            }
        }
    }

    /// <summary>
    /// The score and this run's kill counts are stored, and each is added to its lifetime total
    /// (less what an earlier game over of this run added), before CheckAchievementProgress is
    /// called.
    /// </summary>
    public void handleAchievementStatus()
    {
        SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getscroreName(), counter);
        SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getachorcin1Name(), killOrc);
        // Lifetime total plus the run's new kills. With a total of 10, a first game over with 3
        // kills writes 13; after a continue, a second game over with 5 kills writes 13 + 5 - 3 =
        // 15.
        SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getachorcName(), SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getachorcName()) + killOrc - savedKillOrc);
        SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getacharrowin1Name(), destroyArrow);
        SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getacharrowName(), SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getacharrowName()) + destroyArrow - savedDestroyArrow);
        SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getachwizardin1Name(), avoidWizard);
        SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getachwizardName(), SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getachwizardName()) + avoidWizard - savedAvoidWizard);
        savedKillOrc = killOrc;
        savedDestroyArrow = destroyArrow;
        savedAvoidWizard = avoidWizard;

        // The checker's result replaces the pending list, and HandleChests starts showing it.
        completedAchievements = ach.CheckAchievementProgress();

        HandleChests();
    }

    /// <summary>
    /// This shows the first pending achievement and removes it from the list. Reward sprite 0 adds
    /// coins and 1 adds gems, saved at once. Opening the chest calls ChestUnlocked, which after
    /// 3 s comes back here for the next one. An empty list hides the panel and shows the game-over panel.
    /// </summary>
    public void HandleChests()
    {
        if (completedAchievements.Count > 0)
        {
            // Fades the chest button in and unlocks it so a press can reach ChestUnlocked.
            StartCoroutine("Fade");
            achievementbtn.interactable = true;
            // Child 3 holds the reward display, hidden until the chest is opened; child 2's first
            // child shows the heading.
            AchievementPanel.transform.GetChild(3).gameObject.SetActive(false);
            AchievementPanel.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = "Achievement Unlocked!";
            achievetxt = completedAchievements[0].getTitle();
            AchievementPanel.transform.GetChild(3).GetChild(0).GetComponent<Image>().sprite = achivementImg[completedAchievements[0].getRewardSpriteIndex()];
            ach_icon_index = completedAchievements[0].getSpriteIndex();
            AchievementPanel.transform.GetChild(3).GetChild(1).GetComponent<Text>().text = completedAchievements[0].getReward().ToString();
            AchievementPanel.SetActive(true);

            // Rewards are saved when the chest is shown, before it is opened.
            if (completedAchievements[0].getRewardSpriteIndex() == 0)
            {
                SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getCoins(), SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getCoins()) + completedAchievements[0].getReward());
            }
            else if (completedAchievements[0].getRewardSpriteIndex() == 1)
            {
                achGems += completedAchievements[0].getReward();
                SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getGems(), SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getGems()) + completedAchievements[0].getReward());
                gameOverGems.text = achGems.ToString();
            }
            completedAchievements.RemoveAt(0);
            shaking = true;
            // Shakes the button about 1 s at full strength and 1 s fading.
            StartCoroutine(shakeGameObjectCOR(achievementbtn.gameObject, 2f, 1f, true));
        }
        else
        {
            AchievementPanel.SetActive(false);
            gameOverImage.gameObject.SetActive(true);
        }
        
        

    }

    /// <summary>
    /// Opens the shown chest: fireworks, sound, the stored title and icon, the reward display, and
    /// the button locked so it opens once. NextAchievemnt brings the next chest 3 s later.
    /// </summary>
    public void ChestUnlocked()
    {
        fireworksparticles.Play();
        if (effectsenabled == 1)
        {
            achievementbtn.GetComponent<AudioSource>().Play();
        }
        AchievementPanel.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = achievetxt;
        AchievementPanel.transform.GetChild(2).GetChild(3).GetComponent<Image>().sprite = ach_icons[ach_icon_index];
        achievementbtn.interactable = false;
        AchievementPanel.transform.GetChild(3).gameObject.SetActive(true);
        StartCoroutine(NextAchievemnt());
    }

    /// <summary>
    /// Raises the button image's alpha from 0 toward 1 in steps of 0.1 every 0.1 s, about one
    /// second.
    /// </summary>
    IEnumerator Fade()
    {
        for (float f = 0f; f <= 1; f += 0.1f)
        {

            Color c = achievementbtn.GetComponent<Image>().color;
            c.a = f;
            achievementbtn.GetComponent<Image>().color = c;

            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Jitters the object around its starting pose, up to 0.1 units and 4 degrees, until
    /// decreasePoint seconds pass, then for another decreasePoint seconds while both amounts ease
    /// to zero, then restores the pose. totalShakeDuration must exceed decreasePoint or nothing
    /// happens; called with 2 and 1 it runs about 2 s. In 2D mode z stays fixed and rotation is
    /// about the z axis only.
    /// </summary>
    IEnumerator shakeGameObjectCOR(GameObject objectToShake, float totalShakeDuration, float decreasePoint, bool objectIs2D = false)
    {
        if (decreasePoint >= totalShakeDuration)
        {
            yield break;
        }

        Transform objTransform = objectToShake.transform;
        Vector3 defaultPos = objTransform.position;
        Quaternion defaultRot = objTransform.rotation;
        // This local counter shadows the score field of the same name.
        float counter = 0;

        while (counter < totalShakeDuration)
        {
            counter += Time.deltaTime;
            float decreaseSpeed = 0.1f;
            float decreaseAngle = 4f;

            if (objectIs2D)
            {
                objTransform.position = defaultPos + (Vector3)(Random.insideUnitSphere * decreaseSpeed);
                objTransform.position = new Vector3(objTransform.position.x, objTransform.position.y, defaultPos.z);
                objTransform.rotation = defaultRot * Quaternion.AngleAxis(Random.Range(-decreaseAngle, decreaseAngle), new Vector3(0f, 0f, 1f));
            }
            else
            {
                objTransform.position = defaultPos + (Random.insideUnitSphere * decreaseSpeed);
                objTransform.rotation = defaultRot * Quaternion.AngleAxis(Random.Range(-decreaseAngle, decreaseAngle), new Vector3(1f, 1f, 1f));
            }

            yield return null;

            // Second phase: counter restarts, so the lerp fraction counter / decreasePoint runs
            // from 0 to 1.
            if (counter >= decreasePoint)
            {
                counter = 0;
                while (counter <= decreasePoint)
                {
                    counter += Time.deltaTime;
                    decreaseSpeed = Mathf.Lerp(0.1f, 0f, (counter / decreasePoint));
                    decreaseAngle = Mathf.Lerp(4f, 0f, (counter / decreasePoint));

                    if (objectIs2D)
                    {
                        objTransform.position = defaultPos + (Vector3)(Random.insideUnitSphere * decreaseSpeed);
                        objTransform.position = new Vector3(objTransform.position.x, objTransform.position.y, defaultPos.z);
                        objTransform.rotation = defaultRot * Quaternion.AngleAxis(Random.Range(-decreaseAngle, decreaseAngle), new Vector3(0f, 0f, 1f));
                    }
                    else
                    {
                        objTransform.position = defaultPos + (Random.insideUnitSphere * decreaseSpeed);
                        objTransform.rotation = defaultRot * Quaternion.AngleAxis(Random.Range(-decreaseAngle, decreaseAngle), new Vector3(1f, 1f, 1f));
                    }

                    yield return null;
                }
                break;
            }
        }
        objTransform.position = defaultPos; //ensuring that the object returns to default position in case of an abrupt stop
        objTransform.rotation = defaultRot;
        shaking = false;
    }

    /// <summary>
    /// Waits 3 s so the opened chest stays visible, then HandleChests shows the next chest or the
    /// game-over panel.
    /// </summary>
    IEnumerator NextAchievemnt()
    {
      yield return new WaitForSeconds(3f);
        HandleChests();
    }

    /// <summary>
    /// The run ends here. Ability buttons are locked and saved totals are updated: coins are the
    /// stored coins plus the run coins that no earlier game over of this run saved; achievement
    /// coins and gems are saved as each chest is shown. The best score is posted only when beaten.
    /// Ability charges are saved capped at their max prefs, so 7 bubbles against a max of 5
    /// saves 5.
    /// </summary>
    public void GameOver()
    {
        pausebtn.interactable = false;
        adsInfoText[0].text = "Watch \nan ad video\nto continue the\ngame";
        adsInfoText[1].text = "Watch \nan ad video\nto get x2\nyour coins";

        // A locked ad button gets the already-done text; ContinueGameAd and DoubleCoinsAd lock
        // them, and a failed ad unlocks them again.
        if (!adsButtons[1].interactable)
        {
            adsInfoText[1].text = "You have \nalready complete\n this task.";
        }

        if (!adsButtons[0].interactable)
        {
            adsInfoText[0].text = "You have \nalready complete\n this task.";
        }

        if (thandler.left)
        {
			playerdeadparticle.transform.position = thandler.LeftPlayer.transform.position;
            playerdeadparticle.Play();
        }
        else if (thandler.right)
        {
			playerdeadparticle.transform.position = thandler.RightPlayer.transform.position;
            playerdeadparticle.Play();
        }
        
        // Active ability objects are removed along with the player.
        if (currentBubble != null)
        {
            Destroy(currentBubble);
        }
        if (currentice != null)
        {
            Destroy(currentice);
        }
        if (currenticehealth != null)
        {
            Destroy(currenticehealth);
        }

        outerAchievementsImage.gameObject.SetActive(false);
        achievementText.gameObject.SetActive(false);
        animator.SetBool("touch", false);
        animator.SetBool("dead", true);
        animator.SetBool("isreset", false);
        animatorright.SetBool("touchright", false);
        animatorright.SetBool("deadright", true);
        animatorright.SetBool("isresetright", false);
        if (effectsenabled == 1)
        {
            thandler.RightPlayer.GetComponent<AudioSource>().PlayOneShot(shootSoundDragonDead, 0.8f);
        }
        // gameover is set before the saving below, so Update stops running the round from the next
        // frame.
        gameover = true;
        handleAchievementStatus();

        // Read after handleAchievementStatus because HandleChests may already have added a chest's
        // coins to the stored total; the run's unsaved coins go on top. With 300 stored, no chest
        // coins and 40 run coins on a first game over, 340 is saved.
        int storedcoins = SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getCoins()) + coinCounter - savedCoinCounter;
        savedCoinCounter = coinCounter;

        gameOverScore.text = counter.ToString();
        gameOverCoins.text = coinCounter.ToString();
        gameOverGems.text = achGems.ToString();
        abilityButtons[0].interactable = false;
        abilityButtons[1].interactable = false;
        abilityButtons[2].interactable = false;

        // The best score is saved and posted only when beaten.
        if (counter > SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getScore()))
        {
            SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getScore(), counter);
            MultiplayerController.Instance.PostScoreToLeaderBoard(counter);
        }
        SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getCoins(), storedcoins);

        if (ab1.getAbilityLeft() > SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getMaxBubble()))
        {
            SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getBubble(), SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getMaxBubble()));
        }

        else
        {
            SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getBubble(), ab1.getAbilityLeft());
        }

        if (ab2.getAbilityLeft() > SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getMaxFire()))
        {
            SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getFire(), SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getMaxFire()));
        }

        else
        {
            SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getFire(), ab2.getAbilityLeft());
        }

        if (ab3.getAbilityLeft() > SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getMaxIce()))
        {
            SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getIce(), SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getMaxIce()));
        }

        else
        {
            SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getIce(), ab3.getAbilityLeft());
        }
    }

    /// <summary>
    /// Counts coinCounter down to 0, one coin every 0.1 s, while the panel shows the stored total
    /// plus the coins counted so far. It writes no preference.
    /// </summary>
    IEnumerator AddCoins()
    {
        int totalcoins = SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getCoins());
        while (coinCounter > 0)
        {
            totalcoins++;
            coinCounter--;
            gameOverCoins.text = totalcoins.ToString();
            coinsText.text = coinCounter.ToString();
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Runs every frame while paused: shows the pause panel with the current score and coins, and
    /// locks the ability buttons.
    /// </summary>
    public void GamePaused()
    {
        gamePausedImage.gameObject.SetActive(true);
        gamePausedScore.text = counter.ToString();
        gamePausedCoins.text = coinCounter.ToString();
        abilityButtons[0].interactable = false;
        abilityButtons[1].interactable = false;
        abilityButtons[2].interactable = false;
    }

    /// <summary>
    /// Unlocks only abilities that have charges and are not already running, so an active bubble,
    /// fire or freeze cannot be started twice, then resumes through pauseResume.
    /// </summary>
    public void ResumeGame()
    {
        gamePausedImage.gameObject.SetActive(false);

        if (ab1.getAbilityLeft() > 0 && !ab1.getAbilityEnable())
        {
            abilityButtons[0].interactable = true;   
        }
        if (ab2.getAbilityLeft() > 0 && !ab2.getAbilityEnable())
        {
            abilityButtons[1].interactable = true;
        }
        if (ab3.getAbilityLeft() > 0 && !ab3.getAbilityEnable())
        {
            abilityButtons[2].interactable = true;
        }
        pauseResume.ResumeGame();
    }

    /// <summary>
    /// Marks the pending ad as a continue, shows a loading text, locks the button against repeat
    /// taps and requests a reward ad; GiveReward handles the result.
    /// </summary>
    public void ContinueGameAd()
    {
        adspurpose = 1;
        adsInfoText[0].text = "Ad is loading.\n Please wait...";
        adsButtons[0].interactable = false;
        AdManager.instance.ShowRewardAd();
    }

    /// <summary>
    /// Same for doubling the run's coins, with purpose 2.
    /// </summary>
    public void DoubleCoinsAd()
    {
        adspurpose = 2;
        adsInfoText[1].text = "Ad is loading.\n Please wait...";
        adsButtons[1].interactable = false;
        AdManager.instance.ShowRewardAd();
    }

    /// <summary>
    /// Receives the ad result through AdManager.rp: 1 grants the pending purpose, 0 shows a
    /// connection message and unlocks that ad's button for another try. adspurpose returns to 0 in
    /// each handled case.
    /// </summary>
    private void GiveReward(int result)
    {
        if (result == 1)
        {
            // Continue: abilities with charges are unlocked, the death animations are reversed,
            // the panel hides, the pause button returns and gameover is cleared so Update resumes.
            // The continue button stays locked, allowing one continue per run.
            if (adspurpose == 1)
            {
                adspurpose = 0;
                if (ab1.getAbilityLeft() > 0)
                {
                    abilityButtons[0].interactable = true;
                }
                if (ab2.getAbilityLeft() > 0)
                {
                    abilityButtons[1].interactable = true;
                }
                if (ab3.getAbilityLeft() > 0)
                {
                    abilityButtons[2].interactable = true;
                }

                animator.SetBool("isreset", true);
                animator.SetBool("dead", false);
                animator.ResetTrigger("attack");
                animatorright.ResetTrigger("attack");
                animatorright.SetBool("isresetright", true);
                animatorright.SetBool("deadright", false);
                // When the bottom tile holds the branch for the player's side, the player is shown
                // on the other side, PlayerSide is switched and health refilled.
                if (thandler.left)
                {
                    if (Map[0].gameObject.tag.Equals(Tiles[1].gameObject.tag))
                    {
                        thandler.LeftPlayer.GetComponent<Renderer>().enabled = false;
                        thandler.RightPlayer.GetComponent<Renderer>().enabled = true;
                        notswiftright = true;
                        thandler.PlayerSide = 2;
                        hitpoint = maxhitpoint;
                        Healthbar.fillAmount = 1;
                    }
                }
                else if (thandler.right)
                {
                    if (Map[0].gameObject.tag.Equals(Tiles[2].gameObject.tag))
                    {
                        thandler.LeftPlayer.GetComponent<Renderer>().enabled = true;
                        thandler.RightPlayer.GetComponent<Renderer>().enabled = false;
                        notswiftleft = true;
                        thandler.PlayerSide = 1;
                        hitpoint = maxhitpoint;
                        Healthbar.fillAmount = 1;
                    }
                }
                adsButtons[0].interactable = false;
                gameOverImage.gameObject.SetActive(false);
                pausebtn.interactable = true;
                gameover = false;
            }
            else if (adspurpose == 2)
            {
                // The run's coins, already saved once by GameOver, are added again, so the run
                // pays double. A saved total of 100 with 40 run coins becomes 140.
                int storedcoins = SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getCoins()) + coinCounter;
                // The panel shows twice coinCounter.
                gameOverCoins.text = (coinCounter*2).ToString();
                SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getCoins(), storedcoins);
                adspurpose = 0;
                adsButtons[1].interactable = false;
                adsInfoText[1].text = "Awesome!\nYour coins doubled.";
            }

        }
        else if (result == 0)
        {
            if (adspurpose == 1)
            {
                adsInfoText[0].text = "Ops...\nCheck \nyour connection\nplease.";
                adspurpose = 0;
                adsButtons[0].interactable = true;
            }
            else if (adspurpose == 2)
            {
                adsInfoText[1].text = "Ops...\nCheck \nyour connection\nplease.";
                adspurpose = 0;
                adsButtons[1].interactable = true;
            }

        }
    }

    /// <summary>
    /// This counts the tile kinds in slots 6 to 8 of the Map field, under the new top tile, and
    /// returns the first kind that is absent, testing 0, then 1, then 2. It returns -1 when all
    /// three appear. For example, tags Tiles[0], Tiles[1], Tiles[1] give 2.
    /// </summary>
    public int checkMapPattern(GameObject[] map)
    {
        int nexttile = -1;
        int countleft = 0;
        int countright = 0;
        int countplain = 0;
        for (int i = 6; i < Map.Length - 1; i++)
        {
            if (Map[i].gameObject.tag.Equals(Tiles[0].gameObject.tag))
            {
                countplain++;
            }
            else if (Map[i].gameObject.tag.Equals(Tiles[1].gameObject.tag))
            {
                countleft++;
            }
            else if (Map[i].gameObject.tag.Equals(Tiles[2].gameObject.tag))
            {
                countright++;
            }
        }

        // Checked in order, so with two kinds missing the lower index wins: three plain tiles give
        // 1.
        if (countplain == 0)
        {
            nexttile = 0;
        }
        else if (countleft == 0)
        {
            nexttile = 1;
        }
        else if (countright == 0)
        {
            nexttile = 2;
        }
        return nexttile;
    }

    /// <summary>
    /// Uses a bubble charge, locks its button and puts the bubble on the player. CutRoot keeps it
    /// there, and it ends after its tap cuts in Update or when it stops a meteor in UpdateFireBall.
    /// </summary>
    public void startBubbleAbility()
    {
        ab1.AbilityEnable();
        abilitiesUiText[0].text = "x" + ab1.getAbilityLeft().ToString();
        abilityButtons[0].interactable = false;
        if (thandler.left)
        {
            currentBubble = Instantiate(bubbleAbilityanim);
            currentBubble.transform.position = new Vector3(thandler.LeftPlayer.transform.position.x, thandler.LeftPlayer.transform.position.y, 0);
        }
        else if (thandler.right)
        {
            currentBubble = Instantiate(bubbleAbilityanim);
            currentBubble.transform.position = new Vector3(thandler.RightPlayer.transform.position.x, thandler.RightPlayer.transform.position.y, 0);
        }

        if (effectsenabled == 1)
        {
            currentBubble.GetComponent<AudioSource>().PlayOneShot(shootSoundbubble, 0.8f);
        }
    }

    /// <summary>
    /// Uses a fire charge and fires from the current player. A left shot and the left player are
    /// turned 180 degrees so the shot's local move heads left; a right shot keeps its rotation and
    /// heads right while the right player turns for 0.1 s. The shot takes its first step now, and
    /// UpdateDragonFire does the rest.
    /// </summary>
    public void startFireAbility()
    {

        ab2.AbilityEnable();
        abilitiesUiText[1].text = "x" + ab2.getAbilityLeft().ToString();
        abilityButtons[1].interactable = false;
        dragonFire = Instantiate(dragonFirePrefab);
        if (thandler.left)
        {
            dragonFire.transform.position = new Vector3(thandler.LeftPlayer.transform.position.x, thandler.LeftPlayer.transform.position.y, 0);
            dragonfireSpawnSide = 0;
            dragonFire.transform.rotation = Quaternion.Euler(0, 180, 0);
            thandler.LeftPlayer.transform.rotation = Quaternion.Euler(0, 180, 0);
        }
        else if (thandler.right)
        {
            dragonFire.transform.position = new Vector3(thandler.RightPlayer.transform.position.x, thandler.RightPlayer.transform.position.y, 0);
            dragonfireSpawnSide = 1;
            thandler.RightPlayer.transform.rotation = Quaternion.Euler(0, 180, 0);
        }
        dragonFire.transform.Translate(-Vector2.left * Time.deltaTime * 6);
        timeBeforeResetPosition = 0.1f;
    }

    /// <summary>
    /// Uses a freeze charge, starts the countdown from the ability's duration, and shows the ice
    /// effect at (1, 1) and an overlay 0.3 right of the health bar; Update removes them and ends
    /// the freeze.
    /// </summary>
    public void startIceAbility()
    {
        ab3.AbilityEnable();
        abilitiesUiText[2].text = "x" + ab3.getAbilityLeft().ToString();
        abilityButtons[2].interactable = false;
        iceabilitytimer = ab3.getAbilityDuration();
        iceabilitytimertxt.text = iceabilitytimer.ToString();
        iceabilitytimertxt.gameObject.SetActive(true);
        currentice = Instantiate(iceabilityanim);
        iceanim = currentice.GetComponent<Animator>();
        currentice.transform.position = new Vector3(1, 1, 0);
        currenticehealth = Instantiate(icehealth);
        icehealthanim = currenticehealth.GetComponent<Animator>();
        currenticehealth.transform.position = new Vector3(Healthbar.transform.position.x + 0.3f, Healthbar.transform.position.y, 0);
        iceanim.SetInteger("ice", 1);
        if (effectsenabled == 1)
        {
            currentice.GetComponent<AudioSource>().PlayOneShot(shootSoundice, 0.8f);
        }

    }

    /// <summary>
    /// Starts the asynchronous load of the scene at sceneIndex behind the loading screen.
    /// </summary>
    public void LoadLevel(int sceneIndex)
    {
        StartCoroutine(LoadAsychronously(sceneIndex));
    }

    IEnumerator LoadAsychronously(int sceneIndex)
    {
        AsyncOperation operation = SceneManager.LoadSceneAsync(sceneIndex);
        loadingScreen.SetActive(true);
        while (!operation.isDone)
        {
            // AsyncOperation.progress stops at 0.9 until the scene activates, so dividing by 0.9
            // spreads loading over the whole slider: 0.45 shows as 0.5.
            float progress = Mathf.Clamp01(operation.progress / 0.9f);
            slider.value = progress;
            yield return null;
        }
    }
}
