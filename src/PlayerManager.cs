/*
 * Holds the player's coins, highscore and counts of three abilities in memory. Awake fills them
 * from SaveLoadManager, and Save writes them back.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerManager : MonoBehaviour
{

    private Dictionary<string, int> availableAbilities;
    private int availableCoins;
    private int highscore;


    void Awake()
    {
        availableCoins = 0;
        // The three keys are seeded first so setAbilities and getSpecificAbility find them; for
        // any other name those two throw KeyNotFoundException.
        availableAbilities = new Dictionary<string, int>();
        setDefaultAbilities("BUBBLE", 0);
        setDefaultAbilities("FIRE", 0);
        setDefaultAbilities("FREEZE", 0);
        highscore = 0;
        Load();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    // sets and get highscore. Coins, Abilities etc.
    public void setHighScore(int hs)
    {
        highscore = hs;
    }

    public int getHighScore()
    {
        return highscore;
    }

    public void SetCoins(int coins)
    {
        // Adds to the balance rather than replacing it, so SetCoins(50) on 120 gives 170.
        availableCoins += coins;
    }

    public void SubCoins(int coins)
    {
        availableCoins -= coins;
    }
    public int getCoins()
    {
        return availableCoins;
    }

    public Dictionary<string, int> getAbilities()
    {
        // Returns the live dictionary, so changes made by the caller alter this manager's state.
        return availableAbilities;
    }

    public int getSpecificAbility(string name)
    {
        return availableAbilities[name];
    }

    private void setDefaultAbilities(string ability, int times)
    {
        availableAbilities.Add(ability, times);
    }

    public void setAbilities(string ability, int times)
    {
        availableAbilities[ability] += times;
    }

    public void setRemainingAbilities(string ability, int times)
    {
        availableAbilities[ability] = times;
    }

    // Save and load
    public void Save()
    {
        SaveLoadManager.SavePLayer(this);
    }

    public void Load()
    {
        // The loaded array is read by position: 0 coins, 1 bubble, 2 fire, 3 freeze, 4 highscore.
        int[] pd = SaveLoadManager.LoadPlayer();

        availableCoins = pd[0];
        availableAbilities["BUBBLE"] = pd[1];
        availableAbilities["FIRE"] = pd[2];
        availableAbilities["FREEZE"] = pd[3];
        highscore = pd[4];
    }
}
