using UnityEngine;

/// <summary>
/// Reads and writes the player's saved ints in PlayerPrefs. The getters return the PlayerPrefs
/// keys, so callers can also ask PlayerPrefs.HasKey about them; a key never set reads 0.
/// </summary>
public class SaveLoadPrefManager {

    public static SaveLoadPrefManager instance = new SaveLoadPrefManager();

    public int getPref(string key) {
        return PlayerPrefs.GetInt(key, 0);
    }
    public void setPref(string key, int value) {
        PlayerPrefs.SetInt(key, value);
    }

    public string getCoins() { return "Coins"; }
    public string getGems() { return "Gems"; }
    public string getBubble() { return "Bubble"; }
    public string getFire() { return "Fire"; }
    public string getIce() { return "Ice"; }
    public string getMaxBubble() { return "MaxBubble"; }
    public string getMaxFire() { return "MaxFire"; }
    public string getMaxIce() { return "MaxIce"; }
    public string getAssistant() { return "Assistant"; }
    public string getBgmusic() { return "Bgmusic"; }
    public string getSoundeffect() { return "Soundeffect"; }
    // The best score of all runs; getscroreName holds the last run's score.
    public string getScore() { return "Score"; }
    public string getscroreName() { return "RunScore"; }
    // Orcs killed, archers killed and meteors survived: in all runs, and "in1" in the last run.
    public string getachorcName() { return "AchOrc"; }
    public string getachorcin1Name() { return "AchOrcIn1"; }
    public string getacharrowName() { return "AchArrow"; }
    public string getacharrowin1Name() { return "AchArrowIn1"; }
    public string getachwizardName() { return "AchWizard"; }
    public string getachwizardin1Name() { return "AchWizardIn1"; }
    public string getFirsttime() { return "Firsttime"; }
}
