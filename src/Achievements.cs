/*
 * Builds a fixed list of eight goals in the constructor, each made of a pref key, a threshold and
 * the AchievementInfo it grants. CheckAchievementProgress walks the goals in that order, compares
 * each saved count with its threshold and returns only those newly reached.
 */
using System.Collections.Generic;

/// <summary>
/// Reads the counts that TreeMap.handleAchievementStatus saves at game over and gives each
/// achievement once in a player's life; a reached one is remembered in the prefs.
/// </summary>
public class Achievements {

    // Pref key read, count needed, then the AchievementInfo fields.
    private struct Goal {
        public string key;
        public int needed;
        public AchievementInfo info;
    }

    private List<Goal> goals = new List<Goal>();

    public Achievements() {
        SaveLoadPrefManager p = SaveLoadPrefManager.instance;
        // Both score goals read RunScore, so a single run scoring 600 reaches both at once.
        AddGoal(p.getscroreName(), 100, new AchievementInfo("Score 100 in a run", 100, 0, 0));
        AddGoal(p.getscroreName(), 500, new AchievementInfo("Score 500 in a run", 5, 1, 0));
        AddGoal(p.getachorcin1Name(), 1, new AchievementInfo("Burn an orc", 50, 0, 1));
        AddGoal(p.getachorcName(), 10, new AchievementInfo("Burn 10 orcs", 3, 1, 1));
        AddGoal(p.getacharrowin1Name(), 1, new AchievementInfo("Burn an archer", 50, 0, 2));
        AddGoal(p.getacharrowName(), 10, new AchievementInfo("Burn 10 archers", 3, 1, 2));
        AddGoal(p.getachwizardin1Name(), 1, new AchievementInfo("Survive a meteor", 100, 0, 3));
        AddGoal(p.getachwizardName(), 10, new AchievementInfo("Survive 10 meteors", 5, 1, 3));
    }

    private void AddGoal(string key, int needed, AchievementInfo info) {
        Goal g;
        g.key = key;
        g.needed = needed;
        g.info = info;
        goals.Add(g);
    }

    public List<AchievementInfo> CheckAchievementProgress() {
        List<AchievementInfo> reached = new List<AchievementInfo>();
        for (int i = 0; i < goals.Count; i++) {
            // The done flag is keyed by list position: AchDone3 belongs to Burn 10 orcs, so
            // inserting a goal shifts which flag belongs to which goal.
            string doneKey = "AchDone" + i;
            if (SaveLoadPrefManager.instance.getPref(doneKey) == 0 && SaveLoadPrefManager.instance.getPref(goals[i].key) >= goals[i].needed) {
                SaveLoadPrefManager.instance.setPref(doneKey, 1);
                reached.Add(goals[i].info);
            }
        }
        // The list is empty when nothing new was reached, and a goal whose flag is set is not
        // returned again.
        return reached;
    }
}
