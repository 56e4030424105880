/// <summary>
/// One achievement: its title, its reward, the reward's sprite index into TreeMap.achivementImg
/// (0 coins, 1 gems) and its icon index into TreeMap.ach_icons.
/// </summary>
public class AchievementInfo {

    private string title;
    private int reward;
    private int rewardSpriteIndex;
    private int spriteIndex;

    public AchievementInfo(string t, int r, int rs, int s) {
        title = t;
        reward = r;
        rewardSpriteIndex = rs;
        spriteIndex = s;
    }
    public string getTitle() {
        return title;
    }
    public int getReward() {
        return reward;
    }
    public int getRewardSpriteIndex() {
        return rewardSpriteIndex;
    }
    public int getSpriteIndex() {
        return spriteIndex;
    }
}
