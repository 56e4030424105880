using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One player's session through the example host: a save folder of its own, the scenes as the
/// example builds them, and the example's commands.
/// </summary>
public class Game
{
    static bool registered;
    public readonly SaveLoadPrefManager prefs = SaveLoadPrefManager.instance;

    public Game(string scene, params (string key, int value)[] saved)
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory("game").FullName;
        if (!registered) Scenes.Register();
        registered = true;
        AdManager.instance.result = 1;
        UnityEngine.Random.InitState(1);
        foreach ((string key, int value) in saved) PlayerPrefs.SetInt(key, value);
        Host.Load("MainMenuScene");
        Host.Frame();
        if (scene != "MainMenuScene") Run("scene " + scene);
    }

    public string Run(params string[] commands)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        foreach (string command in commands) Commands.Run(command, output);
        return output.ToString();
    }

    public string Show() => Run("show");

    public string Text(string name) => GameObject.Find(name)?.GetComponent<UnityEngine.UI.Text>()?.text;

    public bool CanPress(string name) => Show().Contains("button " + name + ": can be pressed");

    public string[] Trunk() => Show().Split('\n').First(l => l.StartsWith("trunk: ")).Substring(7).Trim().Split(' ');

    /// <summary>Taps the side whose two lowest tiles hold no branch on it.</summary>
    public void SafeTap()
    {
        string[] trunk = Trunk();
        Run(trunk[0] == "BranchLeft" || trunk[1] == "BranchLeft" ? "tap right" : "tap left");
    }

    /// <summary>Cuts safely until the dragon on that side can cut, then cuts on that side.</summary>
    public void Stand(bool left)
    {
        string branch = left ? "BranchLeft" : "BranchRight";
        while (!Dead && Trunk().Take(2).Contains(branch)) SafeTap();
        Run(left ? "tap left" : "tap right");
    }

    public GameObject Find(string name) => GameObject.Find(name);

    public GameObject[] Objects() => UnityEngine.Host.Active().ToArray();

    public bool Dead => TreeMap.instance.gameover;

    /// <summary>Cuts as a careful player would: burns an enemy in reach while fire can be
    /// pressed, else keeps away from the enemy and under a falling egg, only on a side with no
    /// branch in the two lowest tiles; it waits rather than step next to a close enemy.</summary>
    public void Play(int cuts)
    {
        for (int i = 0; i < cuts && !Dead; i++)
        {
            string[] trunk = Trunk();
            GameObject enemy = Objects().FirstOrDefault(g => new[] { "Orc(Clone)", "Troll(Clone)", "Archer(Clone)" }.Contains(g.name));
            GameObject egg = Find("Egg(Clone)");
            float enemyX = enemy == null ? 0 : enemy.transform.position.x;
            bool burn = egg == null && enemy != null && Math.Abs(enemyX) < 9 && CanPress("Fire");
            bool left = burn ? enemyX < 0 : egg != null ? egg.transform.position.x < 0 : enemyX > 0;
            bool urgent = egg != null || (enemy != null && Math.Abs(enemyX) < 7);
            if (trunk.Take(2).Contains(left ? "BranchLeft" : "BranchRight"))
            {
                if (urgent) { Run("wait 0.2"); continue; }
                left = !left;
            }
            Run(left ? "tap left" : "tap right");
            if (burn && enemyX < 0 == left) Run("click Fire");
            Run("wait 0.2");
        }
    }

    public static T Field<T>(object target, string name) =>
        (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);

    public static void SetField(object target, string name, object value) =>
        target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
}
