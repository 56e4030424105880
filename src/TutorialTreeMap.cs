/*
 * Runs a scripted tree-cutting tutorial. Twenty tile objects shift down one slot per cut, and
 * TutorialState picks the lesson that Update stages each frame. A lesson spawns its enemy and
 * grants one charge of the ability it teaches. For the ork, archer and wizard lessons, the enemy
 * is stepped only after the player uses that ability. Enemies hit the tree through UpdateCoins
 * then CutRoot, just as a player cut does, and kill the player through GameOver, which acts once.
 * A fire kill drops a tombstone whose landing removes the enemy and arms its second spawn, and
 * lessons report success by setting currTutorialDone.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


/// <summary>
/// The methods share one set of scene coordinates. Enemies spawn at x = -10 for side 0 or x = 10
/// for side 1, and they are removed past ±10 or ±12. Tiles sit 1.7 apart, starting from y = -2.7.
/// The positions of thandler.LeftPlayer and thandler.RightPlayer act as the reach lines for hits,
/// coin pickups and egg catches. Every enemy and effect reference is a single field, so only one
/// enemy of each kind is tracked at a time.
/// </summary>
public class TutorialTreeMap : MonoBehaviour
{

    private int Size = 20;

    /// <summary>
    /// Health for the freeze lesson. UpdateHealthbar subtracts damage (1) on every frame with a
    /// slow tap speed and adds heal (10) on a fast one. The result is clamped to 0..maxhitpoint,
    /// and the bar shows hitpoint / maxhitpoint.
    /// </summary>
    private float hitpoint = 2000f;
    private float maxhitpoint = 2000f;
    private float damage = 1f;
    private float heal = 10f;

    private GameObject[] fireAb = new GameObject[2];
    private Animator[] fireanim = new Animator[2];

    private float[] coinsposy = new float[10];
    private bool[] coinsexistance = new bool[10];
    private GameObject[] Map = new GameObject[20];

    public bool spawnsecondarcher;
    public bool spawnsecondork;

    /// <summary>
    /// Countdowns in seconds, each lowered by Time.deltaTime. A wizard stands 2 s before casting
    /// and an archer 2 s before shooting. Each spawner sets its value back to 2, and the wizard's
    /// is also reset on teleport.
    /// </summary>
    private float waitingTimeBefPoison = 2f;
    private float waitingTimeBefArrow = 2f;
    /// <summary>
    /// Length of an ork's attack window at the tree. Ork_Troll counts it down from 0.5 and restores
    /// it to 0.5 when the ork walks off the screen.
    /// </summary>
    private float waitingTimeBefork = 0.5f;
    private int bubbleremainingtiles = 5;
    /// <summary>
    /// How long the firing player stays turned after startFireAbility. UpdateDragonFire counts it
    /// down and rotates the player back at zero, and each new shot rearms it to 0.1.
    /// </summary>
    private float timeBeforeResetPosition = 0.1f;
    /// <summary>
    /// Counts down only after a tombstone has landed. UpdateTombStone destroys the tombstone once
    /// this reaches 1.8, which is 0.2 s after landing, and then puts it back to 2 for the next one.
    /// </summary>
    private float tombstonetimeBeforeDestroy = 2f;
    /// <summary>
    /// Delay inside an ork's attack window before the tree is hit. Both timers start together, so
    /// the cut lands about 0.25 s into the 0.5 s window. The value is restored to 0.25 after the
    /// cut.
    /// </summary>
    private float waitOrkBeforeAnimationtime = 0.25f;

    /// <summary>
    /// Current lesson, 0 to 8, read by Update every frame. Start sets it to 0, and incTutorialState
    /// replaces it. A value outside 0..8 runs no lesson branch, only the shared end, cut and freeze
    /// processing.
    /// </summary>
    public int TutorialState;

    /// <summary>
    /// Static, so one value is shared by every instance and survives SceneManager.LoadScene. In
    /// this class, GameOver sets it through setPlayerDead, and only setPlayerAlive clears it.
    /// </summary>
    [HideInInspector]
    public static bool PlayerDead = false;

    /// <summary>
    /// Set by the first Ork_Troll_Spawner call. Lesson 1's spawn block in Update repeats each frame
    /// until this is true.
    /// </summary>
    [HideInInspector]
    public bool orkSpawnDone;

    /// <summary>
    /// Set when Ork_Troll_Spawner runs while orkSpawnDone is already true. This ends lesson 2's
    /// spawn block after the second ork appears.
    /// </summary>
    [HideInInspector]
    public bool orkSpawnDoneforsecondtime;

    /// <summary>
    /// Set by the first ArcherSpawner call, which ends lesson 3's spawn block.
    /// </summary>
    [HideInInspector]
    public bool archerSpawnDone;

    /// <summary>
    /// Set when ArcherSpawner runs a second time, which ends lesson 4's spawn block.
    /// </summary>
    [HideInInspector]
    public bool archerSpawnDoneforsecondtime;

    /// <summary>
    /// Set by WizardSpawner. It keeps lesson 6's spawn and bubble grant to a single pass.
    /// </summary>
    [HideInInspector]
    public bool wizardSpawnDone;

    /// <summary>
    /// Set by BirdSpwner. Once it is true, lesson 8 stops spawning and moves the bird and its egg
    /// instead.
    /// </summary>
    [HideInInspector]
    public bool BirdSpawnDone;

    [HideInInspector]
    public bool HealthBarDone;

    /// <summary>
    /// Set by startFireAbility. Lessons 1 and 3 move their enemy and the fire only while it is
    /// true, so the enemy waits at its spawn point until the player fires. Lesson 3 clears it when
    /// its archer spawns, so the shot from lesson 1 does not count.
    /// </summary>
    [HideInInspector]
    public bool fireAbilityDone;

    [HideInInspector]
    public bool IceAbilityDone;

    /// <summary>
    /// Set by startBubbleAbility. Lesson 6 starts stepping the wizard and its meteor only after
    /// this.
    /// </summary>
    [HideInInspector]
    public bool BubbleAbilityDone;

    /// <summary>
    /// Goal flag for the running lesson. It is set when an ork or an archer leaves or dies, when
    /// the freeze timer runs out, when a bubble absorbs a meteor, when the wizard is removed after
    /// a tree hit, or when an egg reward is given. This class only ever sets it to true.
    /// </summary>
    public bool currTutorialDone;
    /// <summary>
    /// Makes the lesson 5 block, which places the pointer and grants one freeze charge, run a
    /// single time.
    /// </summary>
    public bool enableIceOnce;

    public bool meteorAvoided;

    public ParticleSystem burntreeparticle;
    public ParticleSystem burntreebyenemiesparticle;
    private ParticleSystem dragonFireEplosionparticle;
    public ParticleSystem bubbledestructionparticle;
    public ParticleSystem enemyspawnerparticle;
    public ParticleSystem playerdeadparticle;
    public ParticleSystem coinsfromkillparticle;
    public ParticleSystem dragonlevelupparticle;
    public ParticleSystem meteorexplosionparticle;

    public AudioSource sourcecoins;

    public AudioClip shootSoundcoins;
    public AudioClip tombstonesound;
    public AudioClip shootSoundork_troll;

    public Text achievementText;
    public Image achievementImage;

    public Image outerAchievementsImage;
    public Sprite achievementCoins;
    public Sprite achievementFire;
    public Sprite achievementIce;
    public Sprite achievementBubble;

    private int GameMode;

    /* ABILITIES AND MANAGING ABILITIES */
    private int totalwoodscut;
    /// <summary>
    /// 0 while the current ork attack has not yet hit the tree, and 1 afterward. Ork_Troll uses it
    /// to allow at most one cut per attack window, and resets it to 0 when the ork walks off.
    /// </summary>
    private int cutfromork;

    public GameObject[] abilities;
    public PlayerManager playermanager;
    /// <summary>
    /// Built in Start as a new dictionary filled from playermanager.getAbilities(). The tutorial's
    /// charge changes go through ab1, ab2 and ab3, not through this dictionary.
    /// </summary>
    private Dictionary<string, int> currentAbilities;

    /* Dragon Fire Ability */
    public GameObject dragonFirePrefab;
    /// <summary>
    /// The one fire projectile in flight. startFireAbility creates it, and it is destroyed when it
    /// reaches an enemy or passes x = ±10. Ork_Troll reads its position while ab2 is enabled.
    /// </summary>
    private GameObject dragonFire;
    /// <summary>
    /// 0 when fired from the left player and 1 from the right. It selects the direction tests and
    /// the enemy comparisons that UpdateDragonFire applies.
    /// </summary>
    private int dragonfireSpawnSide;

    /* Ice Ability */
    public GameObject icehealth;
    /// <summary>
    /// Overlay placed beside the health bar during freeze. Update destroys it when the freeze timer
    /// goes below zero.
    /// </summary>
    private GameObject currenticehealth;
    private Animator icehealthanim;

    // PAUSE/RESUME //
    public Image gamePausedImage;
    public Text gamePausedCoins;
    public Text gamePausedScore;
    public PauseResume pauseResume;


    public GameObject tombstonePrefab;
    /// <summary>
    /// The single falling tombstone. Placing a new one replaces this reference, and UpdateTombStone
    /// drives whichever one it points to.
    /// </summary>
    private GameObject tombStone;
    /// <summary>
    /// False from a tombstone's creation until its landing effects have run. This makes the enemy
    /// removal, sound and shake happen on one frame only.
    /// </summary>
    private bool tombstoneisdone;
    private int effectsenabled;

    public AudioSource bgmusictreemap;
    /// <summary>
    /// Reads the audio preferences. Music plays when the stored value is 1 or when no value is
    /// stored yet, so a missing key means music on. The effects flag likewise defaults to 1 when
    /// its key is absent.
    /// </summary>
    void Awake()
    {
        if ((SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getBgmusic()) == 1) || (!PlayerPrefs.HasKey(SaveLoadPrefManager.instance.getBgmusic()))) {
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
    /// <summary>
    /// Found by the ScreenShake tag in Start. Every shake call in the enemy methods needs that
    /// object to exist in the scene.
    /// </summary>
    private CameraShake camShake;

    // Use this for initialization
    void Start()
    {
        // Start resets the spawn and tap flags and reads the ability counts from playermanager
        // into both the button texts and the three AbilitiesManager instances. It then disables
        // all three buttons. The lesson branches in Update later enable one button at a time as
        // they grant charges.
        camShake = GameObject.FindGameObjectWithTag("ScreenShake").GetComponent<CameraShake>();
        // ENEMY SPAWNER //
        spawnsecondarcher = false;
        spawnsecondork = false;
        TutorialState = 0;
        EndTutorial = false;
        tapactiveleft = false;
        tapactiveright = true;
        coins = new List<GameObject>();
        coinCounter = 0;
        // Random.Range with int arguments excludes the upper bound. The countdown is therefore 2
        // to 9 cuts before CutRoot places the first coin.
        coinspawner = Random.Range(2, 10);

        // Index 0 is bubble, 1 is fire and 2 is freeze, in both abilitiesUiText and
        // abilityButtons. Every later text update and button toggle depends on that order.
        abilitiesUiText[0].text = "x" + playermanager.getSpecificAbility("BUBBLE").ToString();
        abilitiesUiText[1].text = "x" + playermanager.getSpecificAbility("FIRE").ToString();
        abilitiesUiText[2].text = "x" + playermanager.getSpecificAbility("FREEZE").ToString();
        coinsText.text = coinCounter.ToString();
        mustToAdd = -1;

        gameover = false;

        thandler.RightPlayer.GetComponent<Renderer>().enabled = false;

        // ab1, ab2 and ab3 track the bubble, fire and freeze abilities. All enable checks, charge
        // counts and durations in this class are read from these three.
        ab1 = new AbilitiesManager("BUBBLE", playermanager.getSpecificAbility("BUBBLE"), 9);
        ab2 = new AbilitiesManager("FIRE", playermanager.getSpecificAbility("FIRE"), 1);
        ab3 = new AbilitiesManager("FREEZE", playermanager.getSpecificAbility("FREEZE"), 5);

        // disable all abilities
        abilityButtons[0].interactable = false;
        abilityButtons[1].interactable = false;
        abilityButtons[2].interactable = false;

        currentAbilities = new Dictionary<string, int>(playermanager.getAbilities());

        abilitytime = 8;
        counter = 0;
        counterText.text = counter.ToString();

        // Builds the fixed tutorial column. Slot i sits at y = -2.7 + i * 1.7, so slot 0 is at
        // -2.7 and slot 19 at 29.6. Tiles[1] fills slots 1, 5, 8, 13 and 16, Tiles[2] fills slots
        // 10, 11 and 18, and Tiles[0] fills the rest. CutRoot treats Tiles[1] as fatal for
        // PlayerSide 1, so with that side even the first cut finds one at slot 1. For PlayerSide
        // 2, the first Tiles[2] starts at slot 10, so nine cuts pass and the tenth finds it at
        // slot 1.
        Map[0] = Instantiate(Tiles[0]);
        Map[0].transform.position = new Vector3(0f, -2.7f + (0 * 1.7f), 0f);
        Map[1] = Instantiate(Tiles[1]);
        Map[1].transform.position = new Vector3(0f, -2.7f + (1 * 1.7f), 0f);
        Map[2] = Instantiate(Tiles[0]);
        Map[2].transform.position = new Vector3(0f, -2.7f + (2 * 1.7f), 0f);

        Map[3] = Instantiate(Tiles[0]);
        Map[3].transform.position = new Vector3(0f, -2.7f + (3 * 1.7f), 0f);
        Map[4] = Instantiate(Tiles[0]);
        Map[4].transform.position = new Vector3(0f, -2.7f + (4 * 1.7f), 0f);
        Map[5] = Instantiate(Tiles[1]);
        Map[5].transform.position = new Vector3(0f, -2.7f + (5 * 1.7f), 0f);
        Map[6] = Instantiate(Tiles[0]);
        Map[6].transform.position = new Vector3(0f, -2.7f + (6 * 1.7f), 0f);

        Map[7] = Instantiate(Tiles[0]);
        Map[7].transform.position = new Vector3(0f, -2.7f + (7 * 1.7f), 0f);
        Map[8] = Instantiate(Tiles[1]);
        Map[8].transform.position = new Vector3(0f, -2.7f + (8 * 1.7f), 0f);
        Map[9] = Instantiate(Tiles[0]);
        Map[9].transform.position = new Vector3(0f, -2.7f + (9 * 1.7f), 0f);
        Map[10] = Instantiate(Tiles[2]);
        Map[10].transform.position = new Vector3(0f, -2.7f + (10 * 1.7f), 0f);
        Map[11] = Instantiate(Tiles[2]);
        Map[11].transform.position = new Vector3(0f, -2.7f + (11 * 1.7f), 0f);

        Map[12] = Instantiate(Tiles[0]);
        Map[12].transform.position = new Vector3(0f, -2.7f + (12 * 1.7f), 0f);
        Map[13] = Instantiate(Tiles[1]);
        Map[13].transform.position = new Vector3(0f, -2.7f + (13 * 1.7f), 0f);
        Map[14] = Instantiate(Tiles[0]);
        Map[14].transform.position = new Vector3(0f, -2.7f + (14 * 1.7f), 0f);
        Map[15] = Instantiate(Tiles[0]);
        Map[15].transform.position = new Vector3(0f, -2.7f + (15 * 1.7f), 0f);
        Map[16] = Instantiate(Tiles[1]);
        Map[16].transform.position = new Vector3(0f, -2.7f + (16 * 1.7f), 0f);
        Map[17] = Instantiate(Tiles[0]);
        Map[17].transform.position = new Vector3(0f, -2.7f + (17 * 1.7f), 0f);
        Map[18] = Instantiate(Tiles[2]);
        Map[18].transform.position = new Vector3(0f, -2.7f + (18 * 1.7f), 0f);
        Map[19] = Instantiate(Tiles[0]);
        Map[19].transform.position = new Vector3(0f, -2.7f + (19 * 1.7f), 0f);

        onetime = 0;
        // The pointer arrow is a Rigidbody2D driven only by its velocity. Each lesson destroys it
        // and creates a new one from point_arrows, then flips the velocity at two x limits so the
        // pointer bobs back and forth.
        current_pointing_arrow = Instantiate(point_arrows[2]);
        current_pointing_arrow.transform.position = new Vector3(4.38f, -1.92f, 0f);
        current_rgdbd_arrow = current_pointing_arrow.GetComponent<Rigidbody2D>();
        current_rgdbd_arrow.velocity = new Vector2(-1.5f, 1.5f);
    }


    /// <summary>
    /// A step marker with several uses. In lesson 0 it makes the pointer move to the left-button
    /// spot only once. In lessons 6 and 7, UpdateFireBall sets it to 1 after a meteor is resolved;
    /// that stops lesson 6 from stepping the wizard and lets lesson 7 tidy up, moving it from 1 to
    /// 2.
    /// </summary>
    private int onetime;
    public GameObject[] point_arrows;
    private GameObject current_pointing_arrow;
    private Rigidbody2D current_rgdbd_arrow;

    /// <summary>
    /// Set by UpdateEggs when the egg is caught or falls past the player. From then on, every
    /// Update shows EndTut, locks the buttons and writes 2 to the first-time preference.
    /// </summary>
    private bool EndTutorial = false;
    public GameObject EndTut;
    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.name == "MapObject")
        {
            x = 1;
        }
    }

    public AudioClip shootSoundplayer;
    public AudioClip shootSoundDragonDead;
    public AudioClip shootSoundbubble;
    public AudioSource source;
    public AudioClip shootSoundice;
    public AudioClip shootSoundwizard;
    public AudioClip shootSoundarrow;
    public AudioClip shootSoundbird, shootSoundmeteor;

    public AudioClip achievementsound;

    public bool tapactiveleft;
    public bool tapactiveright;

    /// <summary>
    /// Score shown in counterText. CutRoot adds 5 for every cut, including the cuts caused by
    /// arrows, orks and meteors.
    /// </summary>
    private int counter;
    public Text counterText;
    public GameObject[] Tiles;
    public Image Healthbar;
    private float[] choice;
    public GameObject[] TilesDogCat;

    // Update is called once per frame
    void Update()
    {

        //first tutorial
        if (TutorialState == 0)
        {
            // left side selected
            if (thandler.left)
            {
                // The pointer moves diagonally. Its velocity becomes (1, 1) once x is at or below
                // 3.64 and (-1, -1) once x is at or above 4.02; between those limits the last
                // velocity is kept, so it oscillates inside that band.
                if (current_pointing_arrow.transform.position.x <= 3.64f)
                {
                    current_rgdbd_arrow.velocity = new Vector2(1f, 1f);
                }
                if (current_pointing_arrow.transform.position.x >= 4.02f)
                {
                    current_rgdbd_arrow.velocity = new Vector2(-1f, -1f);

                }
            }
            // right side selected left btn clicked
            else if (thandler.right && thandler.secondright == 2)
            {
                // onetime limits this swap to a single frame. Without it, the pointer would be
                // destroyed and re-created every frame while secondright stays 2.
                if (onetime == 0)
                {
                    Destroy(current_pointing_arrow);
                    current_pointing_arrow = Instantiate(point_arrows[0]);
                    current_pointing_arrow.transform.position = new Vector3(-4.38f, -3.92f, 0f);
                    current_rgdbd_arrow = current_pointing_arrow.GetComponent<Rigidbody2D>();
                    current_rgdbd_arrow.velocity = new Vector2(-1.5f, 0f);
                    onetime = 1;
                }
                // The same bounce, but horizontal, between x = -4.02 and -3.64.
                if (current_pointing_arrow.transform.position.x >= -3.64f)
                {
                    current_rgdbd_arrow.velocity = new Vector2(-1f, 0f);
                }
                if (current_pointing_arrow.transform.position.x <= -4.02f)
                {
                    current_rgdbd_arrow.velocity = new Vector2(1f, 0f);
                }

            }
            // right side selected right btn clicked repeatedly
            else if (thandler.right && thandler.secondright == 1)
            {
                if (current_pointing_arrow.transform.position.x <= 3.64f)
                {
                    current_rgdbd_arrow.velocity = new Vector2(1f, 1f);
                }
                if (current_pointing_arrow.transform.position.x >= 4.02f)
                {
                    current_rgdbd_arrow.velocity = new Vector2(-1f, -1f);
                }

            }

            // The invitation flags follow secondright: a value of 1 invites the right tap and a
            // value of 2 the left.
            if (thandler.right && thandler.secondright == 1)
            {
                tapactiveleft = false;
                tapactiveright = true;
            }
            if (thandler.right && thandler.secondright == 2)
            {
                tapactiveleft = true;
                tapactiveright = false;
            }
        }
        // ork spawner
        else if (TutorialState == 1)
        {
            // Lesson 1 teaches fire against one ork. Only the fire button may be enabled, and the
            // ork stands at its spawn point until startFireAbility sets fireAbilityDone.
            abilityButtons[0].interactable = false;
            abilityButtons[2].interactable = false;
            tapactiveleft = false;
            tapactiveright = false;

            // Repeats each frame until Ork_Troll_Spawner sets orkSpawnDone, which happens only
            // when thandler.left or thandler.right is true. The ork spawns on the selected side,
            // so it walks toward the player. Every pass through this block grants one fire charge.
            if (!orkSpawnDone)
            {
                Destroy(current_pointing_arrow);
                current_pointing_arrow = Instantiate(point_arrows[1]);
                current_pointing_arrow.transform.position = new Vector3(-6f, -2.07f, 0f);
                current_rgdbd_arrow = current_pointing_arrow.GetComponent<Rigidbody2D>();
                current_rgdbd_arrow.velocity = new Vector2(-1.5f, 0f);
                // onetime returns to 0 here. Lesson 6 bounces its pointer and steps the wizard
                // only while it is 0.
                onetime = 0;

                if (thandler.left)
                {
                    Ork_Troll_Spawner(0);
                }
                else if (thandler.right)
                {
                    Ork_Troll_Spawner(1);
                }



                // added for tutorial
                ab2.AddAbilityLeft();
                abilitiesUiText[1].text = "x" + ab2.getAbilityLeft();
                if (ab2.getAbilityLeft() > 0) { abilityButtons[1].interactable = true; }

                // A single Ork_Troll call on the spawn frame. Further steps wait for
                // fireAbilityDone.
                Ork_Troll();
            }
            // Pointer bounce between x = -5.7 and -5.2, the same band lesson 3 uses.
            if (current_pointing_arrow.transform.position.x >= -5.2f)
            {
                current_rgdbd_arrow.velocity = new Vector2(-1f, 0f);
            }
            if (current_pointing_arrow.transform.position.x <= -5.7f)
            {
                current_rgdbd_arrow.velocity = new Vector2(1f, 0f);
            }



            // After the shot, the fire button is locked again, and the fire and the ork advance
            // together each frame. Ork_Troll compares the ork with the fire's position while ab2
            // stays enabled.
            if (fireAbilityDone)
            {
                abilityButtons[1].interactable = false;
                UpdateDragonFire();
                Ork_Troll();
            }
        }
        // Second Ork spawner
        else if (TutorialState == 2)
        {
            // Lesson 2 disables every button, so the player meets the second ork by choosing a
            // side alone.
            abilityButtons[0].interactable = false;
            abilityButtons[2].interactable = false;
            abilityButtons[1].interactable = false;

            // The second ork needs spawnsecondork, which UpdateTombStone sets after the first ork
            // dies. It spawns on the side opposite the player.
            if (!orkSpawnDoneforsecondtime && spawnsecondork)
            {
                // This is the second Ork_Troll_Spawner call, so it sets orkSpawnDoneforsecondtime
                // and the block stops after one frame with a side selected. tapactive flags are
                // cleared because no tap is being taught.
                Destroy(current_pointing_arrow);
                if (thandler.left)
                {
                    Ork_Troll_Spawner(1);
                }
                else if (thandler.right)
                {
                    Ork_Troll_Spawner(0);
                }
                tapactiveleft = false;
                tapactiveright = false;
                Ork_Troll();
            }


            // Once spawned, the ork advances only on frames with the left side selected. With the
            // right side selected, its walk and its timers hold still.
            if (thandler.left)
            {

                Ork_Troll();
            }

        }

        // Archer spawner
        else if (TutorialState == 3)
        {
            // Lesson 3 repeats lesson 1 with an archer. fireAbilityDone is cleared when the archer
            // spawns, so a fresh shot is needed. One fire charge is granted, and the archer, its
            // arrow and the fire move only after that shot.
            abilityButtons[0].interactable = false;
            abilityButtons[2].interactable = false;

            if (!archerSpawnDone)
            {
                fireAbilityDone = false;
                Destroy(current_pointing_arrow);
                current_pointing_arrow = Instantiate(point_arrows[1]);
                current_pointing_arrow.transform.position = new Vector3(-6f, -2.07f, 0f);
                current_rgdbd_arrow = current_pointing_arrow.GetComponent<Rigidbody2D>();
                current_rgdbd_arrow.velocity = new Vector2(-1.5f, 0f);
                onetime = 0;
                tapactiveleft = false;
                tapactiveright = false;
                if (thandler.left)
                {
                    ArcherSpawner(0);
                }
                else if (thandler.right)
                {
                    ArcherSpawner(1);
                }

                // added for tutorial
                ab2.AddAbilityLeft();
                abilitiesUiText[1].text = "x" + ab2.getAbilityLeft();
                if (ab2.getAbilityLeft() > 0) { abilityButtons[1].interactable = true; }

                UpdateArcher();
            }
            if (current_pointing_arrow.transform.position.x >= -5.2f)
            {
                current_rgdbd_arrow.velocity = new Vector2(-1f, 0f);
            }
            if (current_pointing_arrow.transform.position.x <= -5.7f)
            {
                current_rgdbd_arrow.velocity = new Vector2(1f, 0f);
            }

            // UpdateArrow is called here as well, so an arrow already released keeps flying while
            // the fire travels.
            if (fireAbilityDone)
            {
                abilityButtons[1].interactable = false;
                UpdateDragonFire();
                UpdateArcher();
                UpdateArrow();
            }
        }
        // second archer spawner
        else if (TutorialState == 4)
        {
            // Lesson 4 grants no ability. The second archer spawns on the selected side, and it
            // and its arrow advance only while the right side is selected. The pointer is placed
            // at the right-hand spot to show that move.
            abilityButtons[1].interactable = false;
            abilityButtons[2].interactable = false;
            abilityButtons[0].interactable = false;

            // spawnsecondarcher is set when the first archer dies, either by UpdateDragonFire for
            // a side 1 shot or by the tombstone landing in UpdateTombStone.
            if (!archerSpawnDoneforsecondtime && spawnsecondarcher)
            {
                Destroy(current_pointing_arrow);
                current_pointing_arrow = Instantiate(point_arrows[2]);
                current_pointing_arrow.transform.position = new Vector3(4.38f, -1.92f, 0f);
                current_rgdbd_arrow = current_pointing_arrow.GetComponent<Rigidbody2D>();
                current_rgdbd_arrow.velocity = new Vector2(-1.5f, 1.5f);

                tapactiveleft = false;
                tapactiveright = true;

                if (thandler.left)
                {
                    ArcherSpawner(0);
                }
                else if (thandler.right)
                {
                    ArcherSpawner(1);
                }

                UpdateArcher();
            }

            if (current_pointing_arrow.transform.position.x <= 3.64f)
            {
                current_rgdbd_arrow.velocity = new Vector2(1f, 1f);
            }
            if (current_pointing_arrow.transform.position.x >= 4.02f)
            {
                current_rgdbd_arrow.velocity = new Vector2(-1f, -1f);
            }

            if (thandler.right)
            {
                tapactiveleft = false;
                tapactiveright = false;
                UpdateArcher();
                UpdateArrow();
            }

        }
        // Freeze Spawn
        else if (TutorialState == 5)
        {
            // Lesson 5 teaches freeze against the draining health bar. One freeze charge is
            // granted once, and UpdateHealthbar runs on every frame of the lesson.
            abilityButtons[0].interactable = false;
            abilityButtons[1].interactable = false;

            if (!enableIceOnce)
            {
                Destroy(current_pointing_arrow);
                current_pointing_arrow = Instantiate(point_arrows[2]);
                current_pointing_arrow.transform.position = new Vector3(-8f, 1.3f, 0f);
                current_rgdbd_arrow = current_pointing_arrow.GetComponent<Rigidbody2D>();
                current_rgdbd_arrow.velocity = new Vector2(-1.5f, 1.5f);

                // added for tutorial
                ab3.AddAbilityLeft();
                abilitiesUiText[2].text = "x" + ab3.getAbilityLeft();
                if (ab3.getAbilityLeft() > 0) { abilityButtons[2].interactable = true; }

                enableIceOnce = true;
            }

            // This pointer bounces diagonally between x = -7.8 and -7.5.
            if (current_pointing_arrow.transform.position.x >= -7.5f)
            {
                current_rgdbd_arrow.velocity = new Vector2(-1f, -1f);
            }
            if (current_pointing_arrow.transform.position.x <= -7.8f)
            {
                current_rgdbd_arrow.velocity = new Vector2(1f, 1f);
            }

            UpdateHealthbar();

        }
        // wizard spawner
        else if (TutorialState == 6)
        {
            // Lesson 6 teaches the bubble against the wizard's meteor. The wizard appears on the
            // side opposite the selected one, and one bubble charge is granted with the spawn.
            abilityButtons[1].interactable = false;
            abilityButtons[2].interactable = false;
            

            if (!wizardSpawnDone)
            {
                Destroy(current_pointing_arrow);
                current_pointing_arrow = Instantiate(point_arrows[1]);
                current_pointing_arrow.transform.position = new Vector3(-5f, -1f, 0f);
                current_rgdbd_arrow = current_pointing_arrow.GetComponent<Rigidbody2D>();
                current_rgdbd_arrow.velocity = new Vector2(-1.5f, 0f);

                tapactiveleft = false;
                tapactiveright = false;

                if (thandler.left)
                {
                    WizardSpawner(1);
                }
                else if (thandler.right)
                {
                    WizardSpawner(0);
                }

                // added for tutorial
                ab1.AddAbilityLeft();
                abilitiesUiText[0].text = "x" + ab1.getAbilityLeft();
                if (ab1.getAbilityLeft() > 0) { abilityButtons[0].interactable = true; }
            }
            // Runs only while onetime is 0. Once UpdateFireBall resolves the first meteor it sets
            // onetime to 1, and this lesson stops stepping the wizard.
            if (onetime == 0)
            {

                if (current_pointing_arrow.transform.position.x >= -4.2f)
                {
                    current_rgdbd_arrow.velocity = new Vector2(-1f, 0f);
                }
                if (current_pointing_arrow.transform.position.x <= -4.7f)
                {
                    current_rgdbd_arrow.velocity = new Vector2(1f, 0f);
                }

                // The wizard walks and casts only after the bubble has been started, so the bubble
                // is already up when the meteor arrives.
                if (BubbleAbilityDone)
                {
                    tapactiveleft = false;
                    tapactiveright = false;
                    UpdateWizard();
                    UpdateFireBall();
                }
            }
        }
        else if (TutorialState == 7)
        {
            // Lesson 7 removes the pointer once, moving onetime from 1 to 2. It then keeps
            // stepping the teleported wizard and its second meteor, with every button locked.
            abilityButtons[0].interactable = false;
            abilityButtons[1].interactable = false;
            abilityButtons[2].interactable = false;
            if (onetime == 1)
            {
                Destroy(current_pointing_arrow);
                tapactiveleft = false;
                tapactiveright = false;
                onetime = 2;
            }
            if (onetime == 2)
            {
                UpdateWizard();
                UpdateFireBall();
            }
        }
        // egg spawner
        else if (TutorialState == 8)
        {
            // Lesson 8 spawns the bird once, then moves it and its egg every frame. No buttons or
            // tap hints are active.
            abilityButtons[0].interactable = false;
            abilityButtons[1].interactable = false;
            abilityButtons[2].interactable = false;
            
            tapactiveleft = false;
            tapactiveright = false;
            if (!BirdSpawnDone)
            {
                Destroy(current_pointing_arrow);
                BirdSpwner();
            }
            else
            {
                UpdateBird();
                UpdateEggs();
            }
        }

        // Runs on every frame after EndTutorial is set, so the preference write is repeated each
        // frame.
        if (EndTutorial == true)
        {
            abilityButtons[0].interactable = false;
            abilityButtons[1].interactable = false;
            abilityButtons[2].interactable = false;
            
            tapactiveleft = false;
            tapactiveright = false;
            EndTut.gameObject.SetActive(true);
            SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getFirsttime(),2);
        }

        // Shared per-frame work that is skipped entirely after GameOver: the tombstone fall, the
        // freeze timer and the handling of a player cut.
        if (!gameover)
        {
            UpdateTombStone();
            // While freeze is enabled, the timer counts down and is shown in the format 00.00, so
            // 3.456 shows as 03.46. The freeze effect object is removed once the timer drops below
            // 4.8. Below zero, the health-bar overlay is removed, ab3 is disabled, the timer text
            // is hidden and the lesson goal is met.
            if (ab3.getAbilityEnable())
            {
                iceabilitytimer -= Time.deltaTime;
                iceabilitytimertxt.text = iceabilitytimer.ToString("00.00");

                if (iceabilitytimer < 4.8f && currentice != null)
                {
                    Destroy(currentice);
                }
                if (iceabilitytimer < 0f)
                {
                    Destroy(currenticehealth);
                    ab3.setAbilityDisable();
                    iceabilitytimertxt.gameObject.SetActive(false);
                    currTutorialDone = true;
                }
            }

            // A player cut arrives as thandler.needcut == 1 and is cleared to 0 below, so each
            // signal is handled once. An active bubble loses one unit of duration per cut. When it
            // reaches 0, the bubble pops, and the button comes back with duration 10 if charges
            // remain.
            if (thandler.needcut == 1)
            {
                if (ab1.getAbilityEnable())
                {
                    ab1.reduceAbilityDuration();
                    if (ab1.getAbilityDuration() == 0)
                    {
                        bubbledestructionparticle.GetComponent<AudioSource>().Play();
                        bubbledestructionparticle.transform.position = currentBubble.transform.position;
                        bubbledestructionparticle.Play();
                        
                        ab1.setAbilityDisable();
                        Destroy(currentBubble);
                        if (ab1.getAbilityLeft() > 0) { abilityButtons[0].interactable = true; ab1.resetAbilityDuration(10); }
                    }
                }

                thandler.LeftPlayer.GetComponent<AudioSource>().PlayOneShot(shootSoundplayer, .2f);

                thandler.needcut = 0;
                burntreeparticle.Play();
                // UpdateCoins runs before CutRoot, so a coin that CutRoot places during this cut
                // is first moved by the next cut.
                UpdateCoins();
                CutRoot();
                // totalwoodscut counts only player cuts, because enemy hits call CutRoot directly.
                // At 50 and 200 cuts the player levels up: the animator colors and the sky sprite
                // change and a banner shows. Three cuts later, at 53 and 203, the banner is
                // hidden.
                totalwoodscut++;
                if (totalwoodscut == 53 || totalwoodscut == 203)
                {
                    outerAchievementsImage.gameObject.SetActive(false);
                    achievementText.gameObject.SetActive(false);
                }
                // The level-up particle goes to whichever player is selected. With neither side
                // flag set it is not played, but the animator, sky and banner changes still
                // happen.
                if (totalwoodscut == 50)
                {
                    if (thandler.left)
                    {
                        dragonlevelupparticle.gameObject.GetComponent<AudioSource>().Play();
                        dragonlevelupparticle.transform.position = thandler.LeftPlayer.transform.position;
                        dragonlevelupparticle.Play();
                    }
                    else if (thandler.right)
                    {
                        dragonlevelupparticle.gameObject.GetComponent<AudioSource>().Play();
                        dragonlevelupparticle.transform.position = thandler.RightPlayer.transform.position;
                        dragonlevelupparticle.Play();
                    }

                    animator.SetBool("orange", true);
                    animatorright.SetBool("orangeright", true);

                    //afrenoon sky
                    spriteRenderer = sky.GetComponent<SpriteRenderer>();
                    spriteRenderer.sprite = afternoon;

                    outerAchievementsImage.gameObject.SetActive(true);
                    achievementImage.gameObject.SetActive(false);
                    achievementText.text = "Level Up";
                    achievementText.gameObject.SetActive(true);
                    outerAchievementsImage.gameObject.GetComponent<AudioSource>().PlayOneShot(achievementsound, 0.8f);
                }
                if (totalwoodscut == 200)
                { 
                    if (thandler.left)
                    {
                        dragonlevelupparticle.gameObject.GetComponent<AudioSource>().Play();

                        dragonlevelupparticle.transform.position = thandler.LeftPlayer.transform.position;
                        dragonlevelupparticle.Play();
                    }
                    else if (thandler.right)
                    {
                        dragonlevelupparticle.gameObject.GetComponent<AudioSource>().Play();

                        dragonlevelupparticle.transform.position = thandler.RightPlayer.transform.position;
                        dragonlevelupparticle.Play();
                    }
                    animator.SetBool("purple", true);
                    animatorright.SetBool("purpleright", true);

                    //Night sky
                    spriteRenderer = sky.GetComponent<SpriteRenderer>();
                    spriteRenderer.sprite = night;

                    outerAchievementsImage.gameObject.SetActive(true);
                    achievementImage.gameObject.SetActive(false);
                    achievementText.text = "Level Up";
                    achievementText.gameObject.SetActive(true);
                    outerAchievementsImage.gameObject.GetComponent<AudioSource>().PlayOneShot(achievementsound, 0.8f);
                }
            }
        }
    }

    /// <summary>
    /// Sets the lesson directly to state rather than adding to it, and Update runs the new branch
    /// on its next frame. The per-lesson flags are left as they are.
    /// </summary>
    public void incTutorialState(int state)
    {

        TutorialState = state;
    }

    /// <summary>
    /// Creates an ork or troll at x = -10 for side 0 or x = 10 for side 1. It resets the state
    /// Ork_Troll reads: enemyobject on, stopmove off, countfire and orkTurned at 0. Random.Range(0,
    /// 2) picks TilesDogCat[0] or [1]. The instance's tag decides whether its animator is stored in
    /// ork or troll, and Ork_Troll repeats the same tag test. A side 1 ork has its x scale negated.
    /// The first call sets orkSpawnDone, and any later call sets orkSpawnDoneforsecondtime.
    /// </summary>
    public void Ork_Troll_Spawner(int side)
    {
        if (orkSpawnDone)
        {
            orkSpawnDoneforsecondtime = true;
        }

        orkSpawnDone = true;

        enemyobject = true;
        stopmove = false;
        currOrk = Instantiate(TilesDogCat[Random.Range(0, 2)]);
        if (side == 1)
        {
            Vector3 theScale = currOrk.transform.localScale;
            theScale.x *= -1;
            currOrk.transform.localScale = theScale;
        }
        countfire = 0;
        orkTurned = 0;
        if (currOrk.gameObject.tag.Equals(TilesDogCat[0].gameObject.tag))
        {
            ork = currOrk.GetComponent<Animator>();
        }
        else
        {
            troll = currOrk.GetComponent<Animator>();
        }
        float[] spawnX = new float[2] { -10.0f, 10.0f };
        objectchoice = side;
        currOrk.transform.position = new Vector3(spawnX[objectchoice], -3.92f, 0f);
    }


    /// <summary>
    /// Places a coin 0.69 below slot index, at y = -2.7 + index * 1.7 - 0.69. Its x is a player
    /// column chosen by the tile's tag: LeftPlayer for Tiles[0] and Tiles[2], RightPlayer for
    /// Tiles[1]. A tag matching none of the three leaves the coin where Instantiate put it. The
    /// coin is added to coins, which UpdateCoins moves on each cut.
    /// </summary>
    public void CoinsSpawner(int index)
    {

        tempcoin = Instantiate(coin);


        if (Map[index].gameObject.tag.Equals(Tiles[0].gameObject.tag))
        {
            tempcoin.transform.position = new Vector3(thandler.LeftPlayer.transform.position.x, -2.7f + (index * 1.7f - 0.69f), 0f);
        }
        if (Map[index].gameObject.tag.Equals(Tiles[1].gameObject.tag))
        {
            tempcoin.transform.position = new Vector3(thandler.RightPlayer.transform.position.x, -2.7f + (index * 1.7f - 0.69f), 0f);
        }
        if (Map[index].gameObject.tag.Equals(Tiles[2].gameObject.tag))
        {
            tempcoin.transform.position = new Vector3(thandler.LeftPlayer.transform.position.x, -2.7f + (index * 1.7f - 0.69f), 0f);
        }
        coins.Add(tempcoin);
    }

    

    /// <summary>
    /// The single live ork or troll. Ork_Troll moves it and destroys it when it walks off, and
    /// UpdateTombStone destroys it after a fire kill.
    /// </summary>
    private GameObject currOrk;

    public Animator animator;
    public Animator animatorright;
    public GameObject sky;
    SpriteRenderer spriteRenderer;
    public Sprite afternoon;
    public Sprite night;

    public bool gameover = false;
    int objectchoice;
    int x;
    GameObject currAbility;
    AbilitiesManager ab1, ab2, ab3;

    public Button[] abilityButtons;

    public Text iceabilitytimertxt;

    private float iceabilitytimer;

    public GameObject bubbleAbilityanim;
    private GameObject currentBubble;
    public Animator bubbleanim;
    public GameObject iceabilityanim;
    private GameObject currentice;
    private Animator iceanim;

    public Text[] abilitiesUiText;
     
    public Text coinsText;

    public ScrollingHandler bg;
    public TutorialTouchHandler thandler;
    int abilitytime;
    private List<GameObject> coins;
    public GameObject coin;

    GameObject tempcoin;

    int coinCounter;
    /// <summary>
    /// Cuts remaining before CutRoot places a coin. It keeps decreasing past zero, so only the cut
    /// that brings it exactly to 0 spawns a coin.
    /// </summary>
    int coinspawner;
    int mustToAdd;

    /* GAME OVER*/
    public Image gameOverImage;
    public Text gameOverScore;

    /* WIZARD */
    public GameObject Wizard;

    GameObject currWizard;

    private int wizardSide;
    private int wizardtimesspawner;
    public Animator wizardAnim;
    /// <summary>
    /// 0 before the first meteor is resolved, 1 after the wizard has teleported once, and 2 once it
    /// has cast from its second side. UpdateFireBall removes the wizard when it sees 2.
    /// </summary>
    private int timesOfTeleport;
    private int wizardspawnertime;

    // POISON INIT
    public GameObject Poison;

    GameObject currPoison;
    /// <summary>
    /// In the wizard code, this marks that the current cast has released its meteor. It goes back
    /// to false on spawn and on teleport, so the wizard casts again.
    /// </summary>
    private bool poisonspawned;
    private float poisontimer;
    public Text poisonTimerTxt;

    // ARCHER INIT
    public GameObject Archer;

    GameObject currArcher;

    /// <summary>
    /// True once the current archer has shot. It stops the countdown so each archer shoots only
    /// once.
    /// </summary>
    private bool arrowspawned;
    private int archerSide;
    private int archertimesspawner;
    public Animator archerAnim;
    private int archerspawnertimes;
    /// <summary>
    /// False while the archer walks in and aims, and true after the shot while it walks back off
    /// the screen.
    /// </summary>
    private bool archerTurnBack;

    // ARROW INIT
    public GameObject Arrow;

    GameObject currArrow;

    /* BIRD INIT */
    public GameObject Birds;

    GameObject currBird;

    /// <summary>
    /// Limits the bird to one egg per pass. BirdSpwner clears it.
    /// </summary>
    private bool eggspawned;
    /// <summary>
    /// BirdSpwner sets this to 1, so the bird enters at x = 10. UpdateBird and UpdateEggs also hold
    /// branches for 0.
    /// </summary>
    private int birdside;
    private int birdtimespawner;
    public GameObject Eggs;

    GameObject curregg;

    /// <summary>
    /// While true, Ork_Troll steps the current ork. It becomes false when the fire kills the ork or
    /// when the ork walks off the screen.
    /// </summary>
    private bool enemyobject;
    /// <summary>
    /// Set once the ork begins an attack, which halts its approach walk.
    /// </summary>
    private bool stopmove;
    /// <summary>
    /// 0 while the ork approaches and 1 after its attack ends and it turns away. Ork_Troll keeps
    /// the ork in the retreat branch while this is 1, even after it is back outside the 0.7 line,
    /// and the value also stops the scale from flipping a second time.
    /// </summary>
    private int countfire;
    Animator ork, troll;
    private int orkspawnertimes;
    private int orkTurned;
    private int countattack;


    // METEOR
    public GameObject fireball;

    /// <summary>
    /// At most one meteor exists at a time. UpdateWizard creates it off screen on the side opposite
    /// the wizard, and UpdateFireBall moves and resolves it.
    /// </summary>
    GameObject meteor;

    public Animator meteorAnim;

    // Called In TO REMOVE FALLING TILE
    public void CutRoot()
    {
        // The death check runs before the shift, on the two lowest slots as they are now.
        // PlayerSide 1 dies on Tiles[1] and PlayerSide 2 on Tiles[2]. Before the check, an active
        // bubble is moved onto that side's player. A PlayerSide other than 1 or 2 skips both.
        // GameOver does not stop the rest: the column still shifts and the score still rises.
        if (thandler.PlayerSide == 1)
        {
            if (ab1.getAbilityEnable())
            {
                currentBubble.transform.position = new Vector3(thandler.LeftPlayer.transform.position.x, thandler.LeftPlayer.transform.position.y, 0f);
            }

            if (Map[1].gameObject.tag.Equals(Tiles[1].gameObject.tag) || Map[0].gameObject.tag.Equals(Tiles[1].gameObject.tag))
            {
                GameOver();
            }
        }
        else if (thandler.PlayerSide == 2)
        {
            if (ab1.getAbilityEnable())
            {
                currentBubble.transform.position = new Vector3(thandler.RightPlayer.transform.position.x, thandler.RightPlayer.transform.position.y, 0f);
            }
            if (Map[1].gameObject.tag.Equals(Tiles[2].gameObject.tag) || Map[0].gameObject.tag.Equals(Tiles[2].gameObject.tag))
            {
                GameOver();
            }
        }

        // Carries the old bottom tile up the array by swapping each neighbor pair, objects and
        // positions together. Afterward every other tile sits one slot and 1.7 lower, and the old
        // slot 0 tile is slot 19 at y = 29.6. The column is recycled without creating tiles. For
        // example, the tile at slot 10 (y = 14.3) becomes slot 9 (y = 12.6).
        for (int i = 0; i < Map.Length - 1; ++i)
        {
            Vector3 temppos = Map[i].transform.position;
            Map[i].transform.position = Map[i + 1].transform.position;
            Map[i + 1].transform.position = temppos;
            GameObject temp = Map[i];
            Map[i] = Map[i + 1];
            Map[i + 1] = temp;
        }
        coinspawner--;
        int index = Map.Length - 1;
        
        abilitytime--;


        counter += 5;
        counterText.text = counter.ToString();

        if (coinspawner == 0)
        {
            // The new coin goes on the tile that just wrapped to the top slot. Its y is -2.7 +
            // 19*1.7 - 0.69 = 28.91.
            CoinsSpawner(index);
        }

    }

    /// <summary>
    /// Scenes are loaded by name, so these strings must match the scene names in the build
    /// settings.
    /// </summary>
    public void MainMenuLoad()
    {
        SceneManager.LoadScene("MainMenuScene");
    }

    /// <summary>
    /// Reloading creates a new instance whose Start rebuilds the column and flags. The static
    /// PlayerDead keeps its value across the load.
    /// </summary>
    public void RestartScene()
    {
        SceneManager.LoadScene("TutorialScene");
    }

    public void ExitBtn()
    {
        SceneManager.LoadScene("MainMenuScene");
    }

    /// <summary>
    /// Update calls this each frame of lesson 5. With freeze enabled, hitpoint does not change.
    /// Otherwise, a tap speed of at most 0.4 heals 10 and calls thandler.increaseTapSpeed, and
    /// anything higher costs 1, clamped to 0..2000. For example, at 1500 the fill is 1500 / 2000 =
    /// 0.75. Draining from full at 1 per frame reaches 0 after 2000 slow frames, and a fill of
    /// exactly 0 calls GameOver.
    /// </summary>
    public void UpdateHealthbar()
    {
        if (ab3.getAbilityEnable())
        {
        }
        else
        {
            if (thandler.getTapSpeed() <= 0.4f)
            {
                hitpoint += heal;
                if (hitpoint > maxhitpoint)
                {
                    hitpoint = maxhitpoint;
                }
                thandler.increaseTapSpeed();
            }
            else if (thandler.getTapSpeed() > 0.4f)
            {
                hitpoint -= damage;
                if (hitpoint < 0f)
                {
                    hitpoint = 0f;
                }
            }
            float amountprecentage = hitpoint / maxhitpoint;
            Healthbar.fillAmount = amountprecentage;
            if (amountprecentage == 0f)
            {
                GameOver();
            }
        }
    }

    //Sets the player dead
    public static void setPlayerDead()
    {
        PlayerDead = true;
    }

    //Sets the player alive
    public static void setPlayerAlive()
    {
        PlayerDead = false;
    }

    /// <summary>
    /// Marks the static PlayerDead flag, plays both death animations and sets gameover, which stops
    /// the cut, bubble and ice processing in Update. The state branches still run. finalCoinsScore
    /// is computed but not shown. Only the first call acts: callers that run every frame keep
    /// calling it after the death.
    /// </summary>
    public void GameOver()
    {
        if (gameover)
        {
            return;
        }

        setPlayerDead();

        // The death particle goes to the selected player. With neither side flag set it is not
        // played, but the rest of GameOver still runs.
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

        if(currentBubble != null)
        {
            Destroy(currentBubble);
        }
        outerAchievementsImage.gameObject.SetActive(false);
        achievementText.gameObject.SetActive(false);
        animator.SetBool("touch", false);
        animator.SetBool("dead", true);
        animatorright.SetBool("touchright", false);
        animatorright.SetBool("deadright", true);
        thandler.RightPlayer.GetComponent<AudioSource>().PlayOneShot(shootSoundDragonDead, 0.8f);
        int finalCoinsScore = playermanager.getCoins()+ coinCounter;
        gameOverImage.gameObject.SetActive(true);


        abilityButtons[0].interactable = false;
        abilityButtons[1].interactable = false;
        abilityButtons[2].interactable = false;

        gameover = true;
    }

    /// <summary>
    /// Only locks the buttons. Update keeps running, and the lesson branches keep writing the
    /// button states every frame.
    /// </summary>
    public void GamePaused()
    {
        abilityButtons[0].interactable = false;
        abilityButtons[1].interactable = false;
        abilityButtons[2].interactable = false;
    }

    /// <summary>
    /// Re-enables each button that still has charges, whatever the lesson. A lesson branch that
    /// disables that button locks it again on its next frame.
    /// </summary>
    public void ResumeGame()
    {
        if (ab1.getAbilityLeft() > 0) { abilityButtons[0].interactable = true; }
        if (ab2.getAbilityLeft() > 0) { abilityButtons[1].interactable = true; }
        if (ab3.getAbilityLeft() > 0) { abilityButtons[2].interactable = true; }
    }

    // Checks if map has variation
    public int checkMapPattern(GameObject[] map)
    {
        // Counts tags over slots 6 to 19 of Map (14 tiles) and returns the first tile kind that is
        // absent: 0 with no Tiles[0], else 1 with no Tiles[1], else 2 with no Tiles[2], else -1.
        // The layout built in Start has all three kinds in that range, so it gives -1.
        int index = -1;
        int countLeft = 0;
        int countRight = 0;
        int countPlain = 0;
        for (int i = 6; i < Map.Length; ++i)
        {
            if (Map[i].gameObject.tag.Equals(Tiles[0].gameObject.tag))
            {
                countPlain++;
            }
            else if (Map[i].gameObject.tag.Equals(Tiles[1].gameObject.tag))
            {
                countLeft++;
            }
            else if (Map[i].gameObject.tag.Equals(Tiles[2].gameObject.tag))
            {
                countRight++;
            }
        }
        if (countPlain == 0)
        {
            index = 0;
        }
        else if (countLeft == 0)
        {
            index = 1;
        }
        else if (countRight == 0)
        {
            index = 2;
        }
        return index;
    }

    /// <summary>
    /// Enables ab1, shows the remaining count, locks the bubble button and creates the bubble on
    /// the selected player. CutRoot keeps the bubble on that player, each player cut shortens it,
    /// and UpdateFireBall pops it when it absorbs a meteor. BubbleAbilityDone then releases lesson
    /// 6's wizard.
    /// </summary>
    public void startBubbleAbility()
    {
        ab1.AbilityEnable();
        abilitiesUiText[0].text = "x" + ab1.getAbilityLeft().ToString();
        abilityButtons[0].interactable = false;
        if (thandler.left)
        {
            
            currentBubble = Instantiate(bubbleAbilityanim);
            currentBubble.transform.position = new Vector3(thandler.LeftPlayer.transform.position.x, thandler.LeftPlayer.transform.position.y, 0f);
        }
        else if (thandler.right)
        {
           
            
            currentBubble = Instantiate(bubbleAbilityanim);
            currentBubble.transform.position = new Vector3(thandler.RightPlayer.transform.position.x, thandler.RightPlayer.transform.position.y, 0f);
        }

        currentBubble.GetComponent<AudioSource>().PlayOneShot(shootSoundbubble, 0.8f);
        BubbleAbilityDone = true;
    }

    /* FIRE ABILITY */
    public void startFireAbility()
    {
        // Enables ab2, creates the fire on the selected player and turns that player 180° about y.
        // dragonfireSpawnSide records the side for UpdateDragonFire. One frame's step at 6 units
        // per second is taken here, and the turn timer is rearmed so the player faces back 0.1 s
        // later.
        ab2.AbilityEnable();
        abilitiesUiText[1].text = "x" + ab2.getAbilityLeft().ToString();
        abilityButtons[1].interactable = false;
        dragonFire = Instantiate(dragonFirePrefab);

        if (thandler.left)
        {
            dragonFire.transform.position = new Vector3(thandler.LeftPlayer.transform.position.x, thandler.LeftPlayer.transform.position.y, 0f);
            dragonfireSpawnSide = 0;
            // On the left, both the fire and the player are turned 180° about y, so the fire's
            // Translate(-left) moves toward -x. On the right, only the player turns, so the fire
            // moves toward +x.
            dragonFire.transform.rotation = Quaternion.Euler(0, 180, 0);

            thandler.LeftPlayer.transform.rotation = Quaternion.Euler(0, 180, 0);
        }
        else if (thandler.right)
        {
            dragonFire.transform.position = new Vector3(thandler.RightPlayer.transform.position.x, thandler.RightPlayer.transform.position.y, 0f);
            dragonfireSpawnSide = 1;
            thandler.RightPlayer.transform.rotation = Quaternion.Euler(0, 180, 0);
        }
        dragonFire.transform.Translate(-Vector2.left * Time.deltaTime * 6f);
        timeBeforeResetPosition = 0.1f;
        fireAbilityDone = true;
    }

    /// <summary>
    /// Spawns one bird at (10, 1.43) with birdside 1 and clears eggspawned so it can drop a new
    /// egg. At 2 units per second, it needs about 10 s to cross to x = -10.
    /// </summary>
    public void BirdSpwner()
    {
        
            eggspawned = false;
            currBird = Instantiate(Birds);
            float[] spawnX = new float[2] { -10.0f, 10.0f };
            birdside = 1;
            currBird.transform.position = new Vector3(spawnX[birdside], 1.43f, 0f);
            BirdSpawnDone = true;
        
    }

    /// <summary>
    /// Creates the archer at x = -10 for side 0 or x = 10 for side 1, at y = -3.82, walking, and
    /// rearms its 2 s shot countdown. A side 1 archer gets a negated x scale. The first call sets
    /// archerSpawnDone, and any later call also sets archerSpawnDoneforsecondtime. archerAnim is
    /// replaced, so UpdateArcher animates only the newest archer.
    /// </summary>
    public void ArcherSpawner(int side)
    {
        if (archerSpawnDone)
        {
            archerSpawnDoneforsecondtime = true;
        }

        archerSpawnDone = true;
        archerTurnBack = false;
        waitingTimeBefArrow = 2f;
        arrowspawned = false;
        currArcher = Instantiate(Archer);
        if (side == 1)
        {
            Vector3 archerScale = currArcher.transform.localScale;
            archerScale.x *= -1;
            currArcher.transform.localScale = archerScale;
        }
        archerAnim = currArcher.GetComponent<Animator>();
        archerAnim.SetBool("isMoving", true);
        float[] spawnX = new float[2] { -10.0f, 10.0f };
        archerSide = side;
        currArcher.transform.position = new Vector3(spawnX[archerSide], -3.82f, 0f);
    }

    public void ArrowSpawner()
    {
    }

    /* ICE ABILITIES */
    // Called in to start freeze ability
    public void startIceAbility()
    {
        // Enables ab3, copies its duration into iceabilitytimer for Update to count down, and
        // shows the timer text. It creates two objects. The freeze animation at (1, 1) is removed
        // when the timer falls below 4.8. The overlay 0.3 to the right of the health bar is
        // removed when the timer falls below zero.
        ab3.AbilityEnable();
        abilitiesUiText[2].text = "x" + ab3.getAbilityLeft().ToString();
        abilityButtons[2].interactable = false;
        iceabilitytimer = ab3.getAbilityDuration();

        iceabilitytimertxt.text = iceabilitytimer.ToString();
        iceabilitytimertxt.gameObject.SetActive(true);

        currentice = Instantiate(iceabilityanim);
        iceanim = currentice.GetComponent<Animator>();
        currentice.transform.position = new Vector3(1f, 1f, 0f);

        currenticehealth = Instantiate(icehealth);
        icehealthanim = currenticehealth.GetComponent<Animator>();
        currenticehealth.transform.position = new Vector3(Healthbar.transform.position.x + 0.3f, Healthbar.transform.position.y, 0f);
        iceanim.SetInteger("ice", 1);
        currentice.GetComponent<AudioSource>().PlayOneShot(shootSoundice, 0.8f);
        IceAbilityDone = true;
    }

    /// <summary>
    /// Moves the bird at 2 units per second toward the far edge. It drops its single egg on the
    /// first frame it passes the player column it flies toward: LeftPlayer for side 0, RightPlayer
    /// for side 1. Past x = ±10, the bird and the achievement banner are removed.
    /// </summary>
    public void UpdateBird()
    {
        if (currBird != null)
        {
            if (birdside == 0)
            {

                currBird.transform.Translate(-Vector2.left * Time.deltaTime * 2f);

                if (currBird.transform.position.x > thandler.LeftPlayer.transform.position.x && (!eggspawned))
                {
                    
                    curregg = Instantiate(Eggs);
                    curregg.transform.position = new Vector3(currBird.transform.position.x, currBird.transform.position.y, 0f);
                    curregg.transform.Translate(Vector2.down * Time.deltaTime * 2f);
                    eggspawned = true;
                    curregg.GetComponent<AudioSource>().PlayOneShot(shootSoundbird, 0.8f);
                }
                if (currBird.transform.position.x > 10f)
                {
                    outerAchievementsImage.gameObject.SetActive(false);
                    achievementImage.gameObject.SetActive(false);
                    achievementText.gameObject.SetActive(false);
                    Destroy(currBird);
                }
            }
            else if (birdside == 1)
            {
                // Turned 180° about y every frame, so Translate's local +x step carries the bird
                // toward -x.
                currBird.transform.rotation = Quaternion.Euler(0, 180, 0);
                currBird.transform.Translate(-Vector2.left * Time.deltaTime * 2f);

                if (currBird.transform.position.x < thandler.RightPlayer.transform.position.x && (!eggspawned))
                {
                    curregg = Instantiate(Eggs);
                    curregg.transform.position = new Vector3(currBird.transform.position.x, currBird.transform.position.y, 0f);
                    curregg.transform.Translate(Vector2.down * Time.deltaTime * 2f);
                    eggspawned = true;
                    curregg.GetComponent<AudioSource>().PlayOneShot(shootSoundbird, 0.8f);
                }
                if (currBird.transform.position.x < -10f)
                {
                    outerAchievementsImage.gameObject.SetActive(false);
                    achievementImage.gameObject.SetActive(false);
                    achievementText.gameObject.SetActive(false);
                    Destroy(currBird);
                }
            }
        }
        

    }

    /// <summary>
    /// Drops the egg at 3 units per second. A catch needs the egg below that player's y + 0.76,
    /// with that side selected and the bird on the matching side. Random.Range(0, 4) then gives 0
    /// for +200 coins, 1 for a bubble, 2 for a fire and 3 for a freeze charge, each announced in
    /// the banner. An uncaught egg is destroyed below LeftPlayer's y. Either outcome sets
    /// EndTutorial.
    /// </summary>
    public void UpdateEggs()
    {
        if (curregg != null)
        {
            curregg.transform.Translate(-Vector2.up * Time.deltaTime * 3f);

            if (curregg.transform.position.y < thandler.LeftPlayer.transform.position.y + 0.76f && thandler.left && birdside == 0)
            {
                int egg = Random.Range(0, 4);
                if (egg == 0)
                {

                    coinCounter = coinCounter + 200;
                    coinsText.text = coinCounter.ToString();
                    achievementText.text = "+200";
                    achievementImage.sprite = achievementCoins;
                    outerAchievementsImage.gameObject.SetActive(true);
                    achievementImage.gameObject.SetActive(true);
                    achievementText.gameObject.SetActive(true);
                    outerAchievementsImage.gameObject.GetComponent<AudioSource>().PlayOneShot(achievementsound, 0.8f);
                    currTutorialDone = true;
                }
                else if (egg == 1)
                {
                    ab1.AddAbilityLeft();
                    abilitiesUiText[0].text = "x" + ab1.getAbilityLeft();
                    if (ab1.getAbilityLeft() > 0) { abilityButtons[0].interactable = true; }
                    achievementText.text = "+1";
                    achievementImage.sprite = achievementBubble;
                    outerAchievementsImage.gameObject.SetActive(true);
                    achievementImage.gameObject.SetActive(true);
                    achievementText.gameObject.SetActive(true);
                    outerAchievementsImage.gameObject.GetComponent<AudioSource>().PlayOneShot(achievementsound, 0.8f);
                    currTutorialDone = true;
                }
                else if (egg == 2)
                {
                    ab2.AddAbilityLeft();
                    abilitiesUiText[1].text = "x" + ab2.getAbilityLeft();
                    if (ab2.getAbilityLeft() > 0) { abilityButtons[1].interactable = true; }
                    achievementText.text = "+1";
                    achievementImage.sprite = achievementFire;
                    outerAchievementsImage.gameObject.SetActive(true);
                    achievementImage.gameObject.SetActive(true);
                    achievementText.gameObject.SetActive(true);
                    outerAchievementsImage.gameObject.GetComponent<AudioSource>().PlayOneShot(achievementsound, 0.8f);
                    currTutorialDone = true;
                }
                else if (egg == 3)
                {
                    ab3.AddAbilityLeft();
                    abilitiesUiText[2].text = "x" + ab3.getAbilityLeft();
                    if (ab3.getAbilityLeft() > 0) { abilityButtons[2].interactable = true; }
                    achievementText.text = "+1";
                    achievementImage.sprite = achievementIce;
                    outerAchievementsImage.gameObject.SetActive(true);
                    achievementImage.gameObject.SetActive(true);
                    achievementText.gameObject.SetActive(true);
                    outerAchievementsImage.gameObject.GetComponent<AudioSource>().PlayOneShot(achievementsound, 0.8f);
                    currTutorialDone = true;
                }
                Destroy(curregg);
                EndTutorial = true;
            }
            else if (curregg.transform.position.y < thandler.RightPlayer.transform.position.y + 0.76f && thandler.right && birdside == 1)
            {
                int egg = Random.Range(0, 4);
                if (egg == 0)
                {
                    coinCounter = coinCounter + 200;
                    coinsText.text = coinCounter.ToString();
                    achievementText.text = "+200";
                    achievementImage.sprite = achievementCoins;
                    outerAchievementsImage.gameObject.SetActive(true);
                    achievementImage.gameObject.SetActive(true);
                    achievementText.gameObject.SetActive(true);
                    outerAchievementsImage.gameObject.GetComponent<AudioSource>().PlayOneShot(achievementsound, 0.8f);
                    currTutorialDone = true;
                }
                else if (egg == 1)
                {
                    ab1.AddAbilityLeft();
                    abilitiesUiText[0].text = "x" + ab1.getAbilityLeft();
                    if (ab1.getAbilityLeft() > 0) { abilityButtons[0].interactable = true; }
                    achievementText.text = "+1";
                    achievementImage.sprite = achievementBubble;
                    outerAchievementsImage.gameObject.SetActive(true);
                    achievementImage.gameObject.SetActive(true);
                    achievementText.gameObject.SetActive(true);
                    outerAchievementsImage.gameObject.GetComponent<AudioSource>().PlayOneShot(achievementsound, 0.8f);
                    currTutorialDone = true;
                }
                else if (egg == 2)
                {
                    ab2.AddAbilityLeft();
                    abilitiesUiText[1].text = "x" + ab2.getAbilityLeft();
                    if (ab2.getAbilityLeft() > 0) { abilityButtons[1].interactable = true; }
                    achievementText.text = "+1";
                    achievementImage.sprite = achievementFire;
                    outerAchievementsImage.gameObject.SetActive(true);
                    achievementImage.gameObject.SetActive(true);
                    achievementText.gameObject.SetActive(true);
                    outerAchievementsImage.gameObject.GetComponent<AudioSource>().PlayOneShot(achievementsound, 0.8f);
                    currTutorialDone = true;
                }
                else if (egg == 3)
                {
                    ab3.AddAbilityLeft();
                    abilitiesUiText[2].text = "x" + ab3.getAbilityLeft();
                    if (ab3.getAbilityLeft() > 0) { abilityButtons[2].interactable = true; }
                    achievementText.text = "+1";
                    achievementImage.sprite = achievementIce;
                    outerAchievementsImage.gameObject.SetActive(true);
                    achievementImage.gameObject.SetActive(true);
                    achievementText.gameObject.SetActive(true);
                    outerAchievementsImage.gameObject.GetComponent<AudioSource>().PlayOneShot(achievementsound, 0.8f);
                    currTutorialDone = true;
                }
                Destroy(curregg);
                EndTutorial = true;
            }
            else if (curregg.transform.position.y < thandler.LeftPlayer.transform.position.y)
            {
                Destroy(curregg);
                EndTutorial = true;
            }
        }
    }

    /// <summary>
    /// A side 0 archer walks right from -10 at 2 units per second until x passes -5.93, about 2 s.
    /// It then counts waitingTimeBefArrow down from 2 and shows the attack pose while 0.1 &lt; time
    /// ≤ 0.5. At 0 it releases one arrow 1.5 ahead, turns and walks back until it is removed past x
    /// = -12. Side 1 mirrors this with 5.93 and 12.
    /// </summary>
    public void UpdateArcher()
    {
        if (currArcher != null)
        {
            if (archerSide == 0)
            {
                if (!archerTurnBack)
                {
                    if (currArcher.transform.position.x > -5.93f)
                    {
                        if (!arrowspawned)
                        {
                            waitingTimeBefArrow -= Time.deltaTime;
                            archerAnim.SetBool("isMoving", false);
                            if (waitingTimeBefArrow <= 0.5f && waitingTimeBefArrow > 0.1f)
                            {
                                archerAnim.SetBool("isAtk", true);
                            }
                            if (waitingTimeBefArrow <= 0f)
                            {
                                currArrow = Instantiate(Arrow);
                                currArrow.transform.position = new Vector3(currArcher.transform.position.x + 1.5f, currArcher.transform.position.y, 0f);
                                arrowspawned = true;
                                archerAnim.SetBool("isAtk", false);
                                archerTurnBack = true;
                                currArcher.transform.rotation = Quaternion.Euler(0, 180, 0);
                                currArcher.transform.Translate(-Vector2.left * Time.deltaTime * 2f);
                                currArrow.GetComponent<AudioSource>().PlayOneShot(shootSoundarrow, 0.8f);
                            }
                        }
                    }
                    else
                    {
                        currArcher.transform.Translate(-Vector2.left * Time.deltaTime * 2f);
                    }
                }
                else if (archerTurnBack)
                {
                    // Leaving off the left edge counts as the lesson goal.
                    if (currArcher.transform.position.x < -12f)
                    {
                        Destroy(currArcher);
                        Debug.Log("archer enemy dead");
                        currTutorialDone = true;
                    }
                    else
                    {
                        currArcher.transform.Translate(-Vector2.left * Time.deltaTime * 2f);
                    }
                }
            }
            else if (archerSide == 1)
            {
                if (!archerTurnBack)
                {
                    currArcher.transform.rotation = Quaternion.Euler(0, 180, 0);
                    if (currArcher.transform.position.x < 5.93f)
                    {
                        if (!arrowspawned)
                        {
                            waitingTimeBefArrow -= Time.deltaTime;
                            archerAnim.SetBool("isMoving", false);
                            if (waitingTimeBefArrow <= 0.5f && waitingTimeBefArrow > 0.1f)
                            {
                                archerAnim.SetBool("isAtk", true);
                            }
                            if (waitingTimeBefArrow <= 0f)
                            {
                                currArrow = Instantiate(Arrow);
                                currArrow.transform.position = new Vector3(currArcher.transform.position.x - 1.5f, currArcher.transform.position.y, 0f);
                                arrowspawned = true;
                                archerAnim.SetBool("isAtk", false);
                                archerTurnBack = true;
                                currArcher.transform.rotation = Quaternion.Euler(0, 0, 0);
                                currArcher.transform.Translate(-Vector2.left * Time.deltaTime * 2f);
                                currArrow.GetComponent<AudioSource>().PlayOneShot(shootSoundarrow, 0.8f);
                            }
                        }
                    }
                    else
                    {
                        currArcher.transform.Translate(-Vector2.left * Time.deltaTime * 2f);
                    }
                }
                else if (archerTurnBack)
                {
                    if (currArcher.transform.position.x > 12f)
                    {
                        Destroy(currArcher);
                        Debug.Log("archer enemy dead");
                    }
                    else
                    {
                        currArcher.transform.Translate(-Vector2.left * Time.deltaTime * 2f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// The arrow flies at 6 units per second toward its side's player column. Within 1.3 of that
    /// column, a player standing there dies and the arrow and archer are removed. Otherwise the
    /// arrow steps twice per frame, and on passing the column it hits the tree with shake,
    /// vibration, UpdateCoins and CutRoot. For example, released near -4.43 with LeftPlayer at
    /// -1.27, it reaches the -2.57 line in about 0.31 s.
    /// </summary>
    public void UpdateArrow()
    {
        if (currArrow != null)
        {
            if (archerSide == 0)
            {
                currArrow.transform.Translate(-Vector2.left * Time.deltaTime * 6f);

                if (currArrow.transform.position.x > thandler.LeftPlayer.transform.position.x - 1.3f)
                {
                    if (thandler.left)
                    {
                        GameOver();
                        Destroy(currArrow);

                        if (currArcher != null)
                        {
                            Destroy(currArcher);
                        }
                    }

                    else
                    {
                        currArrow.transform.Translate(-Vector2.left * Time.deltaTime * 6f);
                        if (currArrow.transform.position.x > thandler.LeftPlayer.transform.position.x)
                        {
                            camShake.CamShakeLeftRight();
                            Handheld.Vibrate();
                            burntreebyenemiesparticle.Play();

                            UpdateCoins();
                            CutRoot();
                            Destroy(currArrow);
                            Debug.Log("archer enemy dead");
                        }
                    }

                }

            }
            else if (archerSide == 1)
            {
                currArrow.transform.rotation = Quaternion.Euler(0, 180, 0);
                currArrow.transform.Translate(-Vector2.left * Time.deltaTime * 6f);

                if (currArrow.transform.position.x < thandler.RightPlayer.transform.position.x + 1.3f)
                {
                    if (thandler.right)
                    {
                        GameOver();
                        Destroy(currArrow);

                        if (currArcher != null)
                        {
                            Destroy(currArcher);
                        }
                    }

                    else
                    {
                        currArrow.transform.Translate(-Vector2.left * Time.deltaTime * 6f);
                        if (currArrow.transform.position.x < thandler.RightPlayer.transform.position.x)
                        {
                            camShake.CamShakeLeftRight();
                            Handheld.Vibrate();
                            burntreebyenemiesparticle.Play();
                            UpdateCoins();
                            CutRoot();
                            Destroy(currArrow);
                            Destroy(currArcher);
                            Debug.Log("archer enemy dead");
                        }
                    }

                }

            }
        }


    }

    /// <summary>
    /// Each call lowers every coin by one slot (1.7). A coin already at or below -1.19 before the
    /// move is collected, adding 10 only if its x is exactly -1.27 with the left side selected or
    /// 1.27 with the right. Only the last coin found this way is removed and destroyed. For
    /// example, a coin placed at 28.91 sits at -1.69 after 18 moves and is collected on the 19th
    /// call.
    /// </summary>
    public void UpdateCoins()
    {
        GameObject coinRemoved = null;
        for (int i = 0; i < coins.Count; ++i)
        {
            if (coins[i].transform.position.y <= -1.19f)
            {
                coinRemoved = coins[i];
                if (thandler.left && coins[i].transform.position.x == -1.27f)
                {
                    coinCounter = coinCounter + 10;
                }
                else if (thandler.right && coins[i].transform.position.x == 1.27f)
                {
                    coinCounter = coinCounter + 10;
                }
            }
            Vector3 position = new Vector3(coins[i].transform.position.x, coins[i].transform.position.y - 1.7f, 0f);
            coins[i].transform.position = position;
        }
        coinsText.text = coinCounter.ToString();
        coins.Remove(coinRemoved);
        Destroy(coinRemoved);
    }

    /* WIZARD UPDATION */
    public void WizardSpawner(int side)
    {
        // Creates the wizard at x = -10 for side 0 or x = 10 for side 1, at y = -3.82, walking. It
        // rearms the cast with a 2 s countdown, no meteor released yet and no teleports.
        waitingTimeBefPoison = 2f;

        poisonspawned = false;
        timesOfTeleport = 0;
        currWizard = Instantiate(Wizard);
        wizardAnim = currWizard.GetComponent<Animator>();
        wizardAnim.SetBool("isMoving", true);
        float[] spawnX = new float[2] { -10.0f, 10.0f };
        wizardSide = side;
        currWizard.transform.position = new Vector3(spawnX[wizardSide], -3.82f, 0f);
        wizardSpawnDone = true;
    }

    /// <summary>
    /// A side 0 wizard walks right until x passes -6.28. A side 1 wizard, turned 180° each frame,
    /// walks left until x is under 6.03. Once standing, it counts down from 2 s, shows the attack
    /// pose in the last 0.5 s, and at 0 casts once. The meteor comes from the opposite edge:
    /// (12.38, 2.89) with meteo 4 for side 0, or (-12.38, 2.89) with meteo 3 for side 1. A cast
    /// after the first teleport moves timesOfTeleport from 1 to 2.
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
                        if (waitingTimeBefPoison <= 0.5f && waitingTimeBefPoison > 0f)
                        {
                            wizardAnim.SetBool("isAtk", true);
                        }
                        if (waitingTimeBefPoison <= 0f)
                        {
                            currWizard.GetComponent<AudioSource>().PlayOneShot(shootSoundwizard, 0.8f);
                            poisonspawned = true;
                            if (timesOfTeleport == 1)
                            {
                                wizardAnim.SetInteger("Teleporttime", 2);
                                timesOfTeleport++;
                            }
                            wizardAnim.SetBool("isAtk", false);
                            meteor = Instantiate(fireball);
                            meteor.transform.position = new Vector3(12.38f, 2.89f, 0f);
                            meteorAnim = meteor.GetComponent<Animator>();
                            meteorAnim.SetInteger("meteo", 4);

                        }
                    }
                }
                else
                {
                    currWizard.transform.Translate(-Vector2.left * Time.deltaTime * 2f);
                }


            }
            else if (wizardSide == 1)
            {
                currWizard.transform.rotation = Quaternion.Euler(0, 180, 0);
                if (currWizard.transform.position.x < 6.03f)
                {

                    if (!poisonspawned)
                    {
                        waitingTimeBefPoison -= Time.deltaTime;
                        wizardAnim.SetBool("isMoving", false);
                        if (waitingTimeBefPoison <= 0.5f && waitingTimeBefPoison > 0f)
                        {
                            wizardAnim.SetBool("isAtk", true);
                        }
                        if (waitingTimeBefPoison <= 0f)
                        {
                            currWizard.GetComponent<AudioSource>().PlayOneShot(shootSoundwizard, 0.8f);
                            poisonspawned = true;
                            if (timesOfTeleport == 1)
                            {
                                wizardAnim.SetInteger("Teleporttime", 2);
                                timesOfTeleport++;
                            }
                            wizardAnim.SetBool("isAtk", false);
                            meteor = Instantiate(fireball);
                            meteor.transform.position = new Vector3(-12.38f, 2.89f, 0f);
                            meteorAnim = meteor.GetComponent<Animator>();
                            meteorAnim.SetInteger("meteo", 3);

                        }
                    }
                }
                else
                {
                    currWizard.transform.Translate(-Vector2.left * Time.deltaTime * 2f);
                }
            }
        }
    }

    public void UpdatePoison()
    {
        if (currPoison != null)
        {
            poisontimer -= Time.deltaTime;

            poisonTimerTxt.text = poisontimer.ToString("00.00");
            if (poisontimer >= 0f)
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
    /// Moves the meteor by fixed steps each frame, not scaled by Time.deltaTime. It goes 0.2 across
    /// and 0.2 down while high, then rolls 0.15 across per frame with shake and vibration every
    /// frame. For side 0 from (12.38, 2.89), after 32 steps y = -3.51 fails the y &gt; -3.5 test
    /// while x = 5.98 is still above 5.1, so the roll starts there.
    /// </summary>
    public void UpdateFireBall()
    {
        if (meteor != null)
        {
            if (wizardSide == 0)
            {

                if (meteor.transform.position.x > 5.1f && meteor.transform.position.y > -3.5f)
                {
                    meteorAnim.SetInteger("meteo", 4);
                    meteor.transform.position = new Vector3(meteor.transform.position.x - 0.2f, meteor.transform.position.y - 0.2f, 0f);
                }
                else
                {
                    meteorAnim.SetInteger("meteo", 1);
                    camShake.CamShake();
                    Handheld.Vibrate();

                    meteor.transform.position = new Vector3(meteor.transform.position.x - 0.15f, meteor.transform.position.y, 0f);
                }

                // Resolves the meteor once it reaches the right player column. With the right side
                // selected, an active bubble absorbs it and meets the goal; without a bubble the
                // player dies. With the left side selected, the meteor hits the tree and cuts a
                // root instead.
                if (meteor.transform.position.x <= thandler.RightPlayer.transform.position.x)
                {
                    if (thandler.right)
                    {
                        if (ab1.getAbilityEnable())
                        {
                            bubbledestructionparticle.GetComponent<AudioSource>().Play();
                            bubbledestructionparticle.transform.position = currentBubble.transform.position;
                            bubbledestructionparticle.Play();
                            
                            ab1.setAbilityDisable();
                            Destroy(currentBubble);
                            currTutorialDone = true;
                            if (ab1.getAbilityLeft() > 0) { abilityButtons[0].interactable = true; ab1.resetAbilityDuration(10); }

                            // After the first meteor the wizard teleports. Its x is mirrored, so
                            // -6.27 becomes 6.27, the cast countdown is rearmed, and it switches
                            // side so its next meteor targets the other column. When
                            // timesOfTeleport is already 2, the wizard is removed instead.
                            if (timesOfTeleport == 0)
                            {
                                if (wizardSide == 0)
                                {
                                    currWizard.transform.position = new Vector3(-currWizard.transform.position.x, -3.82f, 0f);
                                    waitingTimeBefPoison = 2f;
                                    poisonspawned = false;
                                    wizardAnim.SetInteger("Teleporttime", 1);
                                    timesOfTeleport++;
                                    wizardSide = 1;
                                }
                                else if (wizardSide == 1)
                                {
                                    currWizard.transform.position = new Vector3(-currWizard.transform.position.x, -3.82f, 0f);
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
                            }

                            Destroy(meteor);
                            // Setting onetime to 1 stops lesson 6 from stepping the wizard. Lesson
                            // 7 continues from this point.
                            onetime = 1;
                        }
                        else
                        {
                            // Without a bubble, the meteor is snapped onto the player before
                            // GameOver, so it shows at the point of impact.
                            meteor.transform.position = new Vector3(thandler.RightPlayer.transform.position.x, thandler.RightPlayer.transform.position.y, 0f);
                            camShake.CamShakeLeftRight();
                            Handheld.Vibrate();

                            GameOver();
                            Destroy(meteor);
                        }
                    }
                    else
                    {
                        camShake.CamShakeLeftRight();
                        Handheld.Vibrate();
                        meteorexplosionparticle.gameObject.GetComponent<AudioSource>().Play();
                        meteorexplosionparticle.Play();
                        CutRoot();

                        if (timesOfTeleport == 0)
                        {
                            if (wizardSide == 0)
                            {
                                currWizard.transform.position = new Vector3(-currWizard.transform.position.x, -3.82f, 0f);
                                waitingTimeBefPoison = 2f;
                                poisonspawned = false;
                                wizardAnim.SetInteger("Teleporttime", 1);
                                timesOfTeleport++;
                                wizardSide = 1;
                            }
                            else if (wizardSide == 1)
                            {
                                currWizard.transform.position = new Vector3(-currWizard.transform.position.x, -3.82f, 0f);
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
                            currTutorialDone = true;
                        }

                        Destroy(meteor);
                        onetime = 1;
                    }
                }

            }
            else if (wizardSide == 1)
            {
                // Side 1 mirror: the meteor starts at -12.38 and rolls toward the left player
                // column. Its x < 5.1 test holds for the whole descent, so only the y limit ends
                // the drop, again after 32 steps at x = -5.98.
                if (meteor.transform.position.x < 5.1f && meteor.transform.position.y > -3.5f)
                {
                    meteorAnim.SetInteger("meteo", 3);
                    meteor.transform.position = new Vector3(meteor.transform.position.x + 0.2f, meteor.transform.position.y - 0.2f, 0f);
                }
                else
                {
                    camShake.CamShake();
                    Handheld.Vibrate();
                    meteorAnim.SetInteger("meteo", 1);
                    meteor.transform.position = new Vector3(meteor.transform.position.x + 0.15f, meteor.transform.position.y, 0f);
                }

                if (meteor.transform.position.x >= thandler.LeftPlayer.transform.position.x)
                {
                    if (thandler.left)
                    {
                        if (ab1.getAbilityEnable())
                        {
                            bubbledestructionparticle.GetComponent<AudioSource>().Play();
                            bubbledestructionparticle.transform.position = currentBubble.transform.position;
                            bubbledestructionparticle.Play();
                            
                            ab1.setAbilityDisable();
                            Destroy(currentBubble);
                            currTutorialDone = true;
                            if (ab1.getAbilityLeft() > 0) { abilityButtons[0].interactable = true; ab1.resetAbilityDuration(10); }

                            if (timesOfTeleport == 0)
                            {
                                if (wizardSide == 0)
                                {
                                    currWizard.transform.position = new Vector3(-currWizard.transform.position.x, -3.82f, 0f);
                                    waitingTimeBefPoison = 2f;
                                    poisonspawned = false;
                                    wizardAnim.SetInteger("Teleporttime", 1);
                                    timesOfTeleport++;
                                    wizardSide = 1;
                                }
                                else if (wizardSide == 1)
                                {
                                    // Teleporting from side 1 resets the rotation, so side 0's
                                    // walk steps toward +x again.
                                    currWizard.transform.rotation = Quaternion.Euler(0, 0, 0);
                                    currWizard.transform.position = new Vector3(-currWizard.transform.position.x, -3.82f, 0f);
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
                            }

                            Destroy(meteor);
                            onetime = 1;
                        }
                        else
                        {
                            meteor.transform.position = new Vector3(thandler.LeftPlayer.transform.position.x, thandler.LeftPlayer.transform.position.y, 0f);
                            camShake.CamShakeLeftRight();
                            Handheld.Vibrate();
                            GameOver();
                            Destroy(meteor);
                        }
                    }
                    else
                    {
                        meteorexplosionparticle.gameObject.GetComponent<AudioSource>().Play();
                        meteorexplosionparticle.Play();
                        CutRoot();
                        camShake.CamShakeLeftRight();
                        Handheld.Vibrate();
                        if (timesOfTeleport == 0)
                        {
                            if (wizardSide == 0)
                            {
                                currWizard.transform.position = new Vector3(-currWizard.transform.position.x, -3.82f, 0f);
                                waitingTimeBefPoison = 2f;
                                poisonspawned = false;
                                wizardAnim.SetInteger("Teleporttime", 1);
                                timesOfTeleport++;
                                wizardSide = 1;
                            }
                            else if (wizardSide == 1)
                            {
                                currWizard.transform.rotation = Quaternion.Euler(0, 0, 0);
                                currWizard.transform.position = new Vector3(-currWizard.transform.position.x, -3.82f, 0f);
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
                            currTutorialDone = true;
                        }
                        Destroy(meteor);
                        onetime = 1;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each frame lowers the player's turn timer and tests the fire against the archer and the
    /// wizard on its side. Reaching the archer pays 50 coins, plays the kill particle over the
    /// selected player, drops a tombstone from y = 7 above the archer, and disables ab2. Reaching
    /// the wizard, or passing x = ±10, just ends the shot. If charges remain, the fire button
    /// returns with duration 1.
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
                    if (dragonFire.transform.position.x <= currArcher.transform.position.x)
                    {
                        if (thandler.left)
                        {
                            
                            coinsfromkillparticle.gameObject.GetComponent<AudioSource>().Play();
                            coinsfromkillparticle.transform.position = new Vector3(thandler.LeftPlayer.transform.position.x, thandler.LeftPlayer.transform.position.y + 1f, thandler.LeftPlayer.transform.position.z);
                            coinsfromkillparticle.Play();
                        }
                        else if (thandler.right)
                        {
                            
                            coinsfromkillparticle.gameObject.GetComponent<AudioSource>().Play();
                            coinsfromkillparticle.transform.position = new Vector3(thandler.RightPlayer.transform.position.x, thandler.RightPlayer.transform.position.y + 1f, thandler.RightPlayer.transform.position.z);
                            coinsfromkillparticle.Play();
                        }
                        coinCounter = coinCounter + 50;
                        coinsText.text = coinCounter.ToString();

                        tombstoneisdone = false;
                        tombStone = Instantiate(tombstonePrefab);
                        tombStone.transform.position = new Vector3(currArcher.transform.position.x, 7f, 0f);
                        tombStone.transform.Translate(-Vector2.up * Time.deltaTime * 40f);

                        ab2.setAbilityDisable();
                        if (ab2.getAbilityLeft() > 0) { abilityButtons[1].interactable = true; ab2.resetAbilityDuration(1); }
                        thandler.LeftPlayer.transform.rotation = Quaternion.Euler(0, 0, 0);
                        Destroy(dragonFire);


                    }
                }
                if (currWizard != null)
                {
                    if (dragonFire.transform.position.x <= currWizard.transform.position.x)
                    {
                        ab2.setAbilityDisable();
                        if (ab2.getAbilityLeft() > 0) { abilityButtons[1].interactable = true; ab2.resetAbilityDuration(1); }
                        thandler.LeftPlayer.transform.rotation = Quaternion.Euler(0, 0, 0);
                        Destroy(dragonFire);
                    }
                }

                if (dragonFire.transform.position.x < -10f)
                {
                    ab2.setAbilityDisable();
                    if (ab2.getAbilityLeft() > 0) { abilityButtons[1].interactable = true; ab2.resetAbilityDuration(1); }
                    Destroy(dragonFire);
                }
                else
                {
                    dragonFire.transform.Translate(-Vector2.left * Time.deltaTime * 6f);
                    // After 0.1 s the firing player faces forward again while the fire keeps
                    // moving.
                    if (timeBeforeResetPosition <= 0f)
                    {
                        thandler.LeftPlayer.transform.rotation = Quaternion.Euler(0, 0, 0);
                    }
                }
            }
            else if (dragonfireSpawnSide == 1)
            {
                if (currArcher != null)
                {
                    if (dragonFire.transform.position.x >= currArcher.transform.position.x)
                    {
                        if (thandler.left)
                        {
                            coinsfromkillparticle.gameObject.GetComponent<AudioSource>().Play();
                            coinsfromkillparticle.transform.position = new Vector3(thandler.LeftPlayer.transform.position.x, thandler.LeftPlayer.transform.position.y + 1f, thandler.LeftPlayer.transform.position.z);
                            coinsfromkillparticle.Play();
                        }
                        else if (thandler.right)
                        {
                            coinsfromkillparticle.gameObject.GetComponent<AudioSource>().Play();
                            coinsfromkillparticle.transform.position = new Vector3(thandler.RightPlayer.transform.position.x, thandler.RightPlayer.transform.position.y + 1f, thandler.RightPlayer.transform.position.z);
                            coinsfromkillparticle.Play();
                        }
                        coinCounter = coinCounter + 50;
                        coinsText.text = coinCounter.ToString();
                        currTutorialDone = true;


                        // A side 1 kill arms the second archer here directly, and the lesson goal
                        // is met at once.
                        spawnsecondarcher = true;
                        tombstoneisdone = false;
                        tombStone = Instantiate(tombstonePrefab);
                        tombStone.transform.position = new Vector3(currArcher.transform.position.x, 7f, 0f);
                        tombStone.transform.Translate(-Vector2.up * Time.deltaTime * 40f);

                        ab2.setAbilityDisable();
                        if (ab2.getAbilityLeft() > 0) { abilityButtons[1].interactable = true; ab2.resetAbilityDuration(1); }
                        thandler.RightPlayer.transform.rotation = Quaternion.Euler(0, 0, 0);
                        Destroy(dragonFire);
                    }
                }
                if (currWizard != null)
                {
                    if (dragonFire.transform.position.x >= currWizard.transform.position.x)
                    {
                        ab2.setAbilityDisable();
                        if (ab2.getAbilityLeft() > 0) { abilityButtons[1].interactable = true; ab2.resetAbilityDuration(1); }
                        thandler.LeftPlayer.transform.rotation = Quaternion.Euler(0, 0, 0);
                        Destroy(dragonFire);
                    }
                }

                if (dragonFire.transform.position.x > 10f)
                {
                    ab2.setAbilityDisable();
                    if (ab2.getAbilityLeft() > 0) { abilityButtons[1].interactable = true; ab2.resetAbilityDuration(1); }
                    Destroy(dragonFire);
                }
                else
                {
                    dragonFire.transform.Translate(-Vector2.left * Time.deltaTime * 6f);
                    if (timeBeforeResetPosition <= 0f)
                    {
                        thandler.RightPlayer.transform.rotation = Quaternion.Euler(0, 0, 0);
                    }
                }
            }

        }
    }

    /// <summary>
    /// The tombstone falls at 40 units per second until y ≤ -3.7. From y = 7 that is 10.7 units,
    /// about 0.27 s. On landing, its child particle plays, and the ork is removed if one exists,
    /// otherwise the archer. Either removal arms that kind's second spawn and meets the goal, with
    /// sound, shake and vibration. The tombstone itself is destroyed 0.2 s later.
    /// </summary>
    public void UpdateTombStone()
    {
        if (tombStone != null)
        {
            if (tombStone.transform.position.y <= -3.7)
            {
                tombStone.transform.Translate(-Vector2.up * Time.deltaTime * 0f);

                if (!tombstoneisdone)
                {
                    dragonFireEplosionparticle = tombStone.GetComponentInChildren<ParticleSystem>();
                    dragonFireEplosionparticle.Play();
                    
                    if (currOrk != null)
                    {
                        Destroy(currOrk);
                        currTutorialDone = true;
                        spawnsecondork = true;
                        Debug.Log("orc enemy dead");
                    }
                    else if (currArcher != null)
                    {
                        Destroy(currArcher);
                        currTutorialDone = true;
                        spawnsecondarcher = true;
                        Debug.Log("archer enemy dead");
                    }

                    tombStone.GetComponent<AudioSource>().PlayOneShot(tombstonesound, 0.8f);
                    camShake.CamShake();
                    Handheld.Vibrate();
                    tombstoneisdone = true;
                }
                if (tombstoneisdone)
                {
                    tombstonetimeBeforeDestroy -= Time.deltaTime;
                    if (tombstonetimeBeforeDestroy <= 1.8f)
                    {
                        Destroy(tombStone);
                        tombstonetimeBeforeDestroy = 2f;
                    }
                }
            }
            else
            {
                tombStone.transform.Translate(-Vector2.up * Time.deltaTime * 40f);
            }
        }
    }

    /// <summary>
    /// Steps the current ork while enemyobject is true, mirrored by objectchoice: 1 for an ork from
    /// the right, 0 for one from the left. A shot fire reaching it pays 50 coins and drops a
    /// tombstone. Otherwise it walks at 2 units per second. Within 1.0 of the player column with
    /// that side selected, it attacks and the player dies. Past the 0.7 line with the player away,
    /// it attacks the tree once and then leaves.
    /// </summary>
    public void Ork_Troll()
    {
        if (enemyobject)
        {
            if (objectchoice == 1)
            {

                /* DRAGON ANIMATION for Right side*/



                if (ab2.getAbilityEnable())
                {
                    // Only reached while ab2 is enabled, so dragonFire should still exist. After
                    // the kill, enemyobject = false stops all further ork logic, and the tombstone
                    // removes currOrk.
                    if (currOrk.transform.position.x <= dragonFire.transform.position.x)
                    {
                        if (thandler.left)
                        {
                            coinsfromkillparticle.gameObject.GetComponent<AudioSource>().Play();
                            coinsfromkillparticle.transform.position = new Vector3(thandler.LeftPlayer.transform.position.x, thandler.LeftPlayer.transform.position.y + 1f, thandler.LeftPlayer.transform.position.z);
                            coinsfromkillparticle.Play();
                        }
                        else if (thandler.right)
                        {
                            coinsfromkillparticle.gameObject.GetComponent<AudioSource>().Play();
                            coinsfromkillparticle.transform.position = new Vector3(thandler.RightPlayer.transform.position.x, thandler.RightPlayer.transform.position.y + 1f, thandler.RightPlayer.transform.position.z);
                            coinsfromkillparticle.Play();
                        }
                        coinCounter = coinCounter + 50;
                        coinsText.text = coinCounter.ToString();

                        tombstoneisdone = false;
                        tombStone = Instantiate(tombstonePrefab);
                        tombStone.transform.position = new Vector3(currOrk.transform.position.x, 7f, 0f);
                        tombStone.transform.Translate(-Vector2.up * Time.deltaTime * 40f);

                        Destroy(dragonFire);

                        ab2.setAbilityDisable();
                        if (ab2.getAbilityLeft() > 0) { abilityButtons[1].interactable = true; ab2.resetAbilityDuration(1); }
                        enemyobject = false;
                    }
                }
                // Attack phase. It is entered once the ork is inside the 0.7 line and kept while
                // countfire is 1, so the retreat continues outside it. waitingTimeBefork starts at
                // 0.5, so the first frame here already shows the attack. About 0.25 s in, the tree
                // is hit once.
                if (currOrk.transform.position.x < thandler.RightPlayer.transform.position.x + 0.7f || countfire == 1)
                {
                    waitingTimeBefork -= Time.deltaTime;
                    if (waitingTimeBefork <= 0.5f && waitingTimeBefork > 0)
                    {

                        if (currOrk.gameObject.tag.Equals(TilesDogCat[0].gameObject.tag))
                        {
                            currOrk.transform.position = new Vector3(currOrk.transform.position.x, -3.92f, 0f);
                            ork.SetInteger("attack", 1);
                        }
                        else
                        {
                            currOrk.transform.position = new Vector3(currOrk.transform.position.x, -3.92f, 0f);
                            troll.SetInteger("troll_attack", 1);
                        }
                        stopmove = true;
                        currOrk.transform.Translate(-Vector2.left * Time.deltaTime * 0f);

                        if (cutfromork == 0)
                        {
                            waitOrkBeforeAnimationtime -= Time.deltaTime;
                            if (waitOrkBeforeAnimationtime <= 0f)
                            {
                                currOrk.GetComponent<AudioSource>().PlayOneShot(shootSoundork_troll, 0.8f);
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
                    else if (waitingTimeBefork <= 0f)
                    {
                        if (currOrk.gameObject.tag.Equals(TilesDogCat[0].gameObject.tag))
                        {
                            currOrk.transform.position = new Vector3(currOrk.transform.position.x, -3.92f, 0f);
                            ork.SetInteger("attack", -1);
                        }
                        else
                        {
                            currOrk.transform.position = new Vector3(currOrk.transform.position.x, -3.92f, 0f);
                            troll.SetInteger("troll_attack", -1);
                        }
                        currOrk.transform.Translate(-Vector2.left * Time.deltaTime * 2f);
                        if (countfire == 0) 
                        { 
                            Vector3 theScale = currOrk.transform.localScale;
                            theScale.x *= -1;
                            currOrk.transform.localScale = theScale;
                        }
                        countfire = 1;
                        if (currOrk.transform.position.x > 10f)
                        {
                            Destroy(currOrk);
                            currTutorialDone = true;
                            enemyobject = false;
                            waitingTimeBefork = 0.5f;
                            cutfromork = 0;
                        }
                    }


                }
                else if (currOrk.transform.position.x >= thandler.RightPlayer.transform.position.x + 0.7f && countfire == 0)
                {
                    if (!stopmove)
                    {
                        currOrk.transform.Translate(Vector2.left * Time.deltaTime * 2f);
                    }

                    if (orkTurned == 0)
                    {
                        orkTurned = 1;
                    }
                    // Deadly only while approaching (countfire == 0) with the player on this side
                    // within 1.0 of the column. Every frame in range calls GameOver, which acts once.
                    if (currOrk.transform.position.x <= thandler.RightPlayer.transform.position.x + 1f && thandler.right)
                    {
                        if (currOrk.gameObject.tag.Equals(TilesDogCat[0].gameObject.tag))
                        {
                            ork.SetInteger("attack", 1);
                        }
                        else
                        {
                            currOrk.transform.position = new Vector3(currOrk.transform.position.x, -3.92f, 0f);
                            troll.SetInteger("troll_attack", 1);
                        }
                        stopmove = true;
                        currOrk.transform.Translate(Vector2.left * Time.deltaTime * 0f);
                        GameOver();
                    }
                }
            }
            else if (objectchoice == 0)
            {
               

                if (ab2.getAbilityEnable())
                {
                    if (currOrk.transform.position.x >= dragonFire.transform.position.x)
                    {
                        if (thandler.left)
                        {
                            coinsfromkillparticle.gameObject.GetComponent<AudioSource>().Play();
                            coinsfromkillparticle.transform.position = new Vector3(thandler.LeftPlayer.transform.position.x, thandler.LeftPlayer.transform.position.y + 1f, thandler.LeftPlayer.transform.position.z);
                            coinsfromkillparticle.Play();
                        }
                        else if (thandler.right)
                        {
                            coinsfromkillparticle.gameObject.GetComponent<AudioSource>().Play();
                            coinsfromkillparticle.transform.position = new Vector3(thandler.RightPlayer.transform.position.x, thandler.RightPlayer.transform.position.y + 1f, thandler.RightPlayer.transform.position.z);
                            coinsfromkillparticle.Play();
                        }
                        coinCounter = coinCounter + 50;
                        coinsText.text = coinCounter.ToString();

                        tombstoneisdone = false;
                        tombStone = Instantiate(tombstonePrefab);
                        tombStone.transform.position = new Vector3(currOrk.transform.position.x, 7f, 0f);
                        tombStone.transform.Translate(-Vector2.up * Time.deltaTime * 40f);

                        Destroy(dragonFire);

                        ab2.setAbilityDisable();
                        if (ab2.getAbilityLeft() > 0) { abilityButtons[1].interactable = true; ab2.resetAbilityDuration(1); }
                        enemyobject = false;

                    }
                }

                // Left-side mirror of the attack phase, with the line at LeftPlayer.x - 0.7,
                // retreating toward -x and removed past x = -10.
                if (currOrk.transform.position.x > thandler.LeftPlayer.transform.position.x - 0.7f || countfire == 1)
                {
                    waitingTimeBefork -= Time.deltaTime;
                    if (waitingTimeBefork <= 0.5f && waitingTimeBefork > 0)
                    {
                        if (currOrk.gameObject.tag.Equals(TilesDogCat[0].gameObject.tag))
                        {
                            currOrk.transform.position = new Vector3(currOrk.transform.position.x, -3.92f, 0f);
                            ork.SetInteger("attack", 1);
                        }
                        else
                        {
                            currOrk.transform.position = new Vector3(currOrk.transform.position.x, -3.92f, 0f);
                            troll.SetInteger("troll_attack", 1);
                        }
                        stopmove = true;
                        currOrk.transform.Translate(-Vector2.left * Time.deltaTime * 0f);

                        if (cutfromork == 0)
                        {
                            waitOrkBeforeAnimationtime -= Time.deltaTime;
                            if (waitOrkBeforeAnimationtime <= 0f)
                            {
                                currOrk.GetComponent<AudioSource>().PlayOneShot(shootSoundork_troll, 0.8f);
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
                    else if (waitingTimeBefork <= 0f)
                    {
                        if (currOrk.gameObject.tag.Equals(TilesDogCat[0].gameObject.tag))
                        {
                            currOrk.transform.position = new Vector3(currOrk.transform.position.x, -3.92f, 0f);
                            ork.SetInteger("attack", -1);
                        }
                        else
                        {
                            currOrk.transform.position = new Vector3(currOrk.transform.position.x, -3.92f, 0f);
                            troll.SetInteger("troll_attack", -1);
                        }
                        currOrk.transform.Translate(-Vector2.right * Time.deltaTime * 2f);
                        if (countfire == 0)
                        {
                            Vector3 theScale = currOrk.transform.localScale;
                            theScale.x *= -1;
                            currOrk.transform.localScale = theScale; 
                        }
                        countfire = 1;
                        if (currOrk.transform.position.x < -10f)
                        {
                            Destroy(currOrk);
                            currTutorialDone = true;
                            enemyobject = false;
                            waitingTimeBefork = 0.5f;
                            cutfromork = 0;
                        }
                    }
                }
                else if (currOrk.transform.position.x <= thandler.LeftPlayer.transform.position.x - 0.7f && countfire == 0)
                {
                    if (!stopmove)
                    {
                        currOrk.transform.Translate(Vector2.right * Time.deltaTime * 2f);
                    }

                    if (currOrk.transform.position.x >= thandler.LeftPlayer.transform.position.x - 1f && thandler.left)
                    {
                        if (currOrk.gameObject.tag.Equals(TilesDogCat[0].gameObject.tag))
                        {
                            ork.SetInteger("attack", 1);
                        }
                        else
                        {
                            currOrk.transform.position = new Vector3(currOrk.transform.position.x, -3.92f, 0f);
                            troll.SetInteger("troll_attack", 1);
                        }
                        stopmove = true;
                        currOrk.transform.Translate(-Vector2.right * Time.deltaTime * 0f);
                        GameOver();
                    }
                }
            }
        }
    }
}
