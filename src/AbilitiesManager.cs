/// <summary>
/// Tracks one ability's name, cost, remaining uses, a countdown duration and an enabled flag. Every
/// counter moves by exactly one per call and nothing clamps it at zero, so callers must check
/// getAbilityLeft before enabling. AbilityEnable sets the flag and spends a use, setAbilityDisable
/// only clears the flag, and the duration is restored through resetAbilityDuration.
/// </summary>
public class AbilitiesManager {

    private string abilityName;
    /// <summary>
    /// Not set by the constructor, so it stays 0 until setAbilityCost is called.
    /// </summary>
    private int abilityCost;
    private bool abilityenabled;
    private int times;
    private int duration;

    public AbilitiesManager(string name,int t,int d) {
        abilityName = name;
        times = t;
        abilityenabled = false;
        duration = d;
    }
    public void AbilityEnable() {
        abilityenabled = true;
        // A use is spent on every call, even when the ability is already enabled.
        times--;
    }
    public bool getAbilityEnable() {
        return abilityenabled;
    }
    public int getAbilityLeft() {
        return times;
    }
    public void setAbilityDisable() {
        abilityenabled = false;
    }
    public void reduceAbilityDuration() {
        duration--;
    }
    public void AddAbilityLeft() {
        times++;
    }
    public int getAbilityDuration() {
        return duration;
    }
    public void resetAbilityDuration(int d) {
        duration = d;
    }
    public void setAbilityName(string name) {
        abilityName = name;
    }
    public string getAbilityName() {
        return abilityName;
    }
    public void setAbilityCost(int cost) {
        abilityCost = cost;
    }
    public int getAbilityCost() {
        return abilityCost;
    }
}
