/*
 * Packs a PlayerManager's coins, three ability counts and high score into one int array for
 * saving.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlayerData  {

    public int[] data; 

    public PlayerData(PlayerManager pl) {
        Dictionary<string, int> abilities = pl.getAbilities();
        // Slot order is coins, BUBBLE, FIRE, FREEZE, high score, and loading expects exactly five
        // values in this order.
        data = new int[5];
        data[0] = pl.getCoins();
        data[1] = abilities["BUBBLE"];
        data[2] = abilities["FIRE"];
        data[3] = abilities["FREEZE"];
        data[4]=pl.getHighScore();
    }
}
