/*
 * Gates a spin-wheel button behind a daily cooldown stored in PlayerPrefs, and shows an hours,
 * minutes and seconds countdown until it can be pressed again.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class SpinningWheel : MonoBehaviour {

    private Button spinbtn;
    public Text timertxt;
    private ulong lastspintime;
    /// <summary>
    /// Public, so a value set in the Inspector replaces this default of 86,400,000 ms.
    /// </summary>
    public float msToWait = 86400000;//one day


    void Start () {

        spinbtn = GetComponent<Button>();

        if (PlayerPrefs.HasKey("Lastspintime"))
        {
            // With no saved key the time stays 0, so the spin is ready at once.
            lastspintime = ulong.Parse(PlayerPrefs.GetString("Lastspintime"));
        }

        if (!isSpinReady())
        {
            spinbtn.interactable = false;
        }

    }

    void Update()
    {
        // The countdown runs only while the button is disabled; once ready, the text shows Ready!
        // and stops updating.
        if (!spinbtn.IsInteractable())
        {
            if (isSpinReady())
            {
                spinbtn.interactable = true;
                timertxt.text = "Ready!";
            }
            else
            {

                ulong diff = ((ulong)DateTime.Now.Ticks - lastspintime);
                ulong m = diff / TimeSpan.TicksPerMillisecond;
                float secondsleft = (msToWait - m) / 1000.0f; 

                string r = string.Empty;
                // For 3,725 s left: 3725 / 3600 gives 01h, subtracting 3600 leaves 125, and that
                // gives 02m and 05s.
                r += ((int)secondsleft / 3600).ToString("00") + "h ";
                secondsleft -= ((int)secondsleft / 3600) * 3600;
                r += ((int)secondsleft / 60).ToString("00") + "m ";
                r += ((int)secondsleft % 60).ToString("00") + "s ";
                timertxt.text = r;
            }
        }
    }

    public void SpinWheelClick()
    {
        // The time is stored before the scene loads, so the cooldown survives the scene change.
        lastspintime = (ulong)DateTime.Now.Ticks;
        PlayerPrefs.SetString("Lastspintime", DateTime.Now.Ticks.ToString());
        spinbtn.interactable = false;
        SceneManager.LoadScene("SpinWheelScene");
    }

    private bool isSpinReady()
    {
        ulong diff = ((ulong)DateTime.Now.Ticks - lastspintime);
        ulong m = diff / TimeSpan.TicksPerMillisecond;
        float secondsleft = (msToWait - m) / 1000.0f;
        if (secondsleft < 0)
        {
            return true;
        }
        return false;
    }

    public void GiveReward(int result)
    {

    }
}
