/*
 * Runs a reward wheel that spins once on a touch and pays coins or a gem according to where it
 * stops. Start loads the saved coin and gem totals, shows them, and plays music unless that
 * setting is saved as something other than 1. A new touch starts the Spin coroutine, which rotates
 * the wheel in 22.5° steps while slowing down, then snaps it to a 45° sector. The sector is then
 * mapped to a prize, which is added to the totals, shown, and saved. The close button stays
 * disabled until a spin ends and then returns to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class WheelScript : MonoBehaviour {

    int randomvalue;
    float timeinterval;
    bool coroutineAllowed;
    int finalAngle;
    [SerializeField] Text wintxt;
    public Text[] currencies;
    int totalcoins, totalgems;
    public AudioSource bgmusic;
    public Button closeBtn; 

	// Use this for initialization
	void Start () {

        closeBtn.interactable = false;
        totalcoins = SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getCoins());
        totalgems = SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getGems());

        currencies[0].text = totalcoins.ToString();
        currencies[1].text = totalgems.ToString();

        coroutineAllowed = true;

        // Music also plays when the key was never saved, so new players hear it by default.
        if(SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getBgmusic()) == 1 || !PlayerPrefs.HasKey(SaveLoadPrefManager.instance.getBgmusic()))
       {
            bgmusic.Play();
       }
	}
	
	// Update is called once per frame
	void Update () {

        if(Input.touchCount > 0)
        {
            if(Input.GetTouch(0).phase == TouchPhase.Began)
            {
                // Spin sets coroutineAllowed false, and only Start sets it true. This blocks
                // overlapping spins and limits the wheel to one spin per scene load.
                if(coroutineAllowed)
                {
                    wintxt.text = string.Empty;
                    StartCoroutine(Spin());
                }
            }
        }
		
	}

    IEnumerator Spin()
    {
        coroutineAllowed = false;

        // The integer overload excludes the maximum, so the wheel takes 20 to 29 steps.
        randomvalue = Random.Range(20, 30);
        timeinterval = 0.1f;

        for(int i=0; i < randomvalue; i++)
        {
            transform.Rotate(0, 0, 22.5f);

            // For 20 steps the halfway mark is 10 and the 85% mark is 17. Steps 0–10 wait 0.1 s,
            // steps 11–17 wait 0.2 s, and steps 18–19 wait 0.4 s.
            if(i > Mathf.RoundToInt(randomvalue*0.5f))
            {
                timeinterval = 0.2f;
            }

            if(i > Mathf.RoundToInt(randomvalue*0.85f))
            {
                timeinterval = 0.4f;
            }

            yield return new WaitForSeconds(timeinterval);
        }

        // An odd step count leaves the wheel between sectors, so one more step aligns it. From a
        // zero start, 21 steps give 472.5°, which reads as 112.5° and then becomes 135°.
        if (Mathf.RoundToInt(transform.eulerAngles.z) % 45 != 0)
            transform.Rotate(0, 0, 22.5f);

        // From a zero start, 20 steps give 450°, which eulerAngles reports as 90 and pays 1500
        // coins.
        finalAngle = Mathf.RoundToInt(transform.eulerAngles.z);

        // Each multiple of 45 is one prize sector. A value outside these cases, such as 360 from
        // rounding, pays nothing.
        switch(finalAngle)
        {
            case 0:
                wintxt.text = "You win 500 coins";
                totalcoins += 500;
                currencies[0].text = totalcoins.ToString();
                // Saving right away keeps the prize even if the scene is left before the next
                // save.
                SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getCoins(), totalcoins);
                break;

            case 45:
                wintxt.text = "You win 1000 coins";
                totalcoins += 1000;
                currencies[0].text = totalcoins.ToString();
                SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getCoins(), totalcoins);
                break;

            case 90:
                wintxt.text = "You win 1500 coins";
                totalcoins += 1500;
                currencies[0].text = totalcoins.ToString();
                SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getCoins(), totalcoins);
                break;

            case 135:
                wintxt.text = "You win 2000 coins";
                totalcoins += 2000;
                currencies[0].text = totalcoins.ToString();
                SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getCoins(), totalcoins);
                break;

            case 180:
                wintxt.text = "You win 1 gem";
                totalgems += 1;
                currencies[1].text = totalgems.ToString();
                SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getGems(), totalgems);
                break;

            // The losing sector changes no totals and saves nothing.
            case 225:
                wintxt.text = "Sorry... try next time!";
                break;

            case 270:
                wintxt.text = "You win 200 coins";
                totalcoins += 200;
                currencies[0].text = totalcoins.ToString();
                SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getCoins(), totalcoins);
                break;

            case 315:
                wintxt.text = "You win 300 coins";
                totalcoins += 300;
                currencies[0].text = totalcoins.ToString();
                SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getCoins(), totalcoins);
                break;
        }

        // Enabled only here, so the player cannot leave mid-spin.
        closeBtn.interactable = true;
    }

    public void CloseWheel()
    {
        SceneManager.LoadScene("MainMenuScene");
    }
}
