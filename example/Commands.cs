/*
 * Turns one text command into game input and advances the game through Host.Frame, or prints a
 * listing of the running scene. Run treats the first space-separated word as the command and the
 * second as its argument, and ignores any further words. Most commands end with one frame; wait
 * runs a computed number of frames, and seed and show run none. Run records Host.loads before the
 * command so that a scene load the command causes gets one more frame.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The player's side of the host: each command presses, waits or shows what the screen shows.
/// </summary>
public static class Commands
{
    public static void Run(string line, TextWriter output)
    {
        // RemoveEmptyEntries makes repeated spaces harmless, and a blank line yields no words and
        // does nothing.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string argument = words.Length > 1 ? words[1] : "";
        int loads = Host.loads;
        switch (words[0])
        {
            case "scene":
                SceneManager.LoadScene(argument);
                Host.Frame();
                break;
            case "tap":
                // Camera.ScreenToWorldPoint returns its input here, so the dragon's world position
                // serves as the screen point. Any argument other than right taps the left dragon.
                Input.Press(GameObject.Find(argument == "right" ? "Player_Right" : "Player").transform.position);
                Host.Frame();
                break;
            case "touch":
                // Scenes.Run gives the dragons' boxes x ranges of -3.75 to -0.25 and 0.25 to 3.75,
                // so the origin falls between them and presses the screen without hitting either
                // dragon.
                Input.Press(Vector3.zero);
                Host.Frame();
                break;
            case "click":
                // Takes the first active object whose Button has the argument as its name. A
                // missing button is reported, but the frame still runs.
                Button button = Host.Active().Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null && b.name == argument);
                if (button == null) output.WriteLine("no button " + argument);
                else button.Click();
                Host.Frame();
                break;
            case "wait":
                // Converts seconds at 60 frames a second and reads the number with a dot decimal,
                // so wait 0.5 gives 30 frames and zero or a negative value gives none.
                int frames = (int)Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) * 60);
                for (int i = 0; i < frames; i++) Host.Frame();
                break;
            case "seed":
                // Sets the random state and runs no frame.
                UnityEngine.Random.InitState(int.Parse(argument));
                break;
            case "show":
                Show(output);
                break;
            default:
                output.WriteLine("unknown command: " + line);
                break;
        }
        // A scene loaded at the end of a frame starts its scripts in the next one.
        if (Host.loads != loads) Host.Frame();
    }

    /// <summary>The trunk from the bottom up, then each active object, text and button.</summary>
    public static void Show(TextWriter output)
    {
        output.WriteLine("scene " + Host.sceneName);
        // Scenes tags each tile prefab with its kind, and that tag is what separates trunk tiles
        // from every other object here.
        var tiles = Host.Active().Where(g => Scenes.TileKinds.Contains(g.tag)).OrderBy(g => g.transform.position.y);
        // A scene with no tiles, such as a menu, prints no trunk line.
        if (tiles.Any()) output.WriteLine("trunk: " + string.Join(" ", tiles.Select(g => g.tag)));
        foreach (GameObject g in Host.Active().Where(g => !Scenes.TileKinds.Contains(g.tag)))
        {
            Text text = g.GetComponent<Text>();
            Button button = g.GetComponent<Button>();
            Image image = g.GetComponent<Image>();
            Slider slider = g.GetComponent<Slider>();
            SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
            // Only the first matching kind is printed, so an object with both a Text and a Button
            // is listed as text. Newlines are replaced so that each object takes one line.
            if (text != null) output.WriteLine("text " + g.name + ": " + text.text.Replace("\n", " "));
            else if (button != null) output.WriteLine("button " + g.name + ": " + (button.IsInteractable() ? "can be pressed" : "off"));
            else if (slider != null) output.WriteLine("slider " + g.name + ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
            else output.WriteLine(g.name + " at " + g.transform.position
                + (image != null && image.sprite != null ? " showing " + image.sprite.name : "")
                + (image != null && image.fillAmount < 1 ? " filled " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "")
                + (sprite != null && sprite.sprite != null ? " showing " + sprite.sprite.name : ""));
        }
    }
}
