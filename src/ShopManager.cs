/*
 * Runs the shop scene. Start reads gems, coins, ability counts, their caps and the assistant count
 * from SaveLoadPrefManager and shows them. Each frame, Update disables buttons the player can't
 * afford or that would pass a cap, and it updates the ad countdown. Purchases deduct the price,
 * raise a count or cap, save both values and refresh the labels, while ad rewards arrive through
 * AdManager.rp.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using System;

public class ShopManager : MonoBehaviour {


    Dictionary<string, int> availableAbilities;
    public AudioSource bgmusicshop;

    public Text coinUI;
    public Text gemUI;
    public Text assistUI;

    /// <summary>
    /// Coin buttons: indices 0, 3, 6 and 9 add 1, 5, 10 and 50 bubble; 1, 4, 7 and 10 add the same
    /// amounts of fire; 2, 5, 8 and 11 add the same amounts of ice.
    /// </summary>
    public Button[] itembuttons;
    /// <summary>
    /// Labels use a different order: 0, 3, 6 and 9 show fire, 1, 4, 7 and 10 show bubble, and 2, 5,
    /// 8 and 11 show ice, each as current/max.
    /// </summary>
    public Text[] itemavailabilities;
    /// <summary>
    /// Buttons 0 to 2 raise the fire, ice and bubble caps, and 3 to 5 buy assistants.
    /// </summary>
    public Button[] gembuttons;

    private int availGems;
    private int availCoins;
    /// <summary>
    /// Caps on the three ability counts; the coin buttons compare the current counts against them.
    /// </summary>
    private int maxfire;
    private int maxice;
    private int maxbubble;

    private int currfire;
    private int currice;
    private int currbubble;
    private int assistant;

    /// <summary>
    /// The tab whose list is currently shown; ChangeCategory toggles it off and replaces it.
    /// </summary>
    private ShopButtons activeButton;
    public ScrollRect scrollRect;

    /// <summary>
    /// Time of the last ad in DateTime ticks (100 ns each), also saved as a string under
    /// Lastadstime.
    /// </summary>
    private ulong lastadstime;
    /// <summary>
    /// 60,000 ms, so one ad per minute.
    /// </summary>
    private float msToWait = 60000.0f;
    public Button AdBtn;
    public Text timerTxt;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable means only an enabled shop receives ad
    /// results.
    /// </summary>
    void OnEnable()
    {
        AdManager.rp += GiveAdReward;
    }

    void OnDisable()
    {
        AdManager.rp -= GiveAdReward;
    }

    // Use this for initialization
    void Start () {
		// The scene must contain an object named GoldCat with ShopButtons, and it becomes the
		// first active tab.
		activeButton = GameObject.Find ("GoldCat").GetComponent<ShopButtons>();

        // Music plays when the setting is 1 or has never been saved, so it defaults to on.
        if (SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getBgmusic()) == 1 || !PlayerPrefs.HasKey(SaveLoadPrefManager.instance.getBgmusic()))
        {
            bgmusicshop.Play();
        }
        // Without a saved time, lastadstime stays 0 and the ad is ready at once.
        if (PlayerPrefs.HasKey("Lastadstime"))
        {
            lastadstime = ulong.Parse(PlayerPrefs.GetString("Lastadstime"));
        }

        // During a cooldown the ad button starts disabled, and CheckTimer enables it later.
        if (!isAdsReady())
        {
            AdBtn.interactable = false;
        }

		availGems = SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getGems());
		gemUI.text = availGems.ToString ();

        maxfire = SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getMaxFire());
		maxice = SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getMaxIce());
		maxbubble = SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getMaxBubble());

		currfire = SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getFire());
		currice = SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getIce());
		currbubble = SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getBubble());

		assistant = SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getAssistant());
		assistUI.text = assistant.ToString ();

		availCoins = SaveLoadPrefManager.instance.getPref(SaveLoadPrefManager.instance.getCoins());
		coinUI.text = availCoins.ToString ();

        FireTxtRefresh();
		BubbleTxtRefresh();
		IceTxtRefresh();

        // All shoplist objects are hidden first, so the toggle below leaves only GoldCat's list
        // visible, provided its sprite starts as neutral.
        foreach (GameObject item in GameObject.FindGameObjectsWithTag("shoplist"))
        {
            item.SetActive(false);
        }
		activeButton.CategoryButtonClick ();
    }

    /// <summary>
    /// These checks only ever disable buttons, and the buy methods rely on this per-frame pass to
    /// block purchases past a cap or beyond the balance.
    /// </summary>
    public void Update()
    {
        checkCoinButtons();
        checkGemButtons();
        CheckTimer();
    }

    /// <summary>
    /// Writes the same current/max fire text to all four fire labels, one for each pack size.
    /// </summary>
    public void FireTxtRefresh()
    {
        itemavailabilities[0].text = currfire.ToString() + "/" + maxfire.ToString();
        itemavailabilities[3].text = currfire.ToString() + "/" + maxfire.ToString();
        itemavailabilities[6].text = currfire.ToString() + "/" + maxfire.ToString();
        itemavailabilities[9].text = currfire.ToString() + "/" + maxfire.ToString();
    }

    public void BubbleTxtRefresh()
    {
        itemavailabilities[1].text = currbubble.ToString() + "/" + maxbubble.ToString();
        itemavailabilities[4].text = currbubble.ToString() + "/" + maxbubble.ToString();
        itemavailabilities[7].text = currbubble.ToString() + "/" + maxbubble.ToString();
        itemavailabilities[10].text = currbubble.ToString() + "/" + maxbubble.ToString();
    }

    public void IceTxtRefresh()
    {
        itemavailabilities[2].text = currice.ToString() + "/" + maxice.ToString();
        itemavailabilities[5].text = currice.ToString() + "/" + maxice.ToString();
        itemavailabilities[8].text = currice.ToString() + "/" + maxice.ToString();
        itemavailabilities[11].text = currice.ToString() + "/" + maxice.ToString();
    }

    /// <summary>
    /// Re-enables fire buttons whose amount fits the remaining room. With maxfire 50 and currfire
    /// 8, dfire is 42, so the 1, 5 and 10 buttons turn on and the 50 button stays off. Coins are
    /// not checked here; the next Update disables any button the player can't afford.
    /// </summary>
    public void EnableFireBtns()
    {
        int dfire = maxfire - currfire;
        if (dfire >= 1)
        {
            itembuttons[1].interactable = true;
        }
        if (dfire >= 5)
        {
            itembuttons[4].interactable = true;
        }
        if (dfire >= 10)
        {
            itembuttons[7].interactable = true;
        }
        if (dfire >= 50)
        {
            itembuttons[10].interactable = true;
        }
    }

    /// <summary>
    /// Same pattern as EnableFireBtns for bubble, on buttons 0, 3, 6 and 9.
    /// </summary>
    public void EnableBubbleBtns()
    {
        int dbubble = maxbubble - currbubble;
        if (dbubble >= 1)
        {
            itembuttons[0].interactable = true;
        }
        if (dbubble >= 5)
        {
            itembuttons[3].interactable = true;
        }
        if (dbubble >= 10)
        {
            itembuttons[6].interactable = true;
        }
        if (dbubble >= 50)
        {
            itembuttons[9].interactable = true;
        }
    }

    /// <summary>
    /// Same pattern for ice, on buttons 2, 5, 8 and 11.
    /// </summary>
    public void EnableIceBtns()
    {
        int dice = maxice - currice;
        if (dice >= 1)
        {
            itembuttons[2].interactable = true;
        }
        if (dice >= 5)
        {
            itembuttons[5].interactable = true;
        }
        if (dice >= 10)
        {
            itembuttons[8].interactable = true;
        }
        if (dice >= 50)
        {
            itembuttons[11].interactable = true;
        }
    }

    /// <summary>
    /// Does work only while the ad button is disabled. Once the cooldown has passed, it enables the
    /// button and clears the text.
    /// </summary>
    public void CheckTimer()
    {
        if (!AdBtn.IsInteractable())
        {
            if (isAdsReady())
            {
                AdBtn.interactable = true;
                timerTxt.text = string.Empty;
            }
            else
            {
                
                // Ticks divided by TicksPerMillisecond give the elapsed ms. After 45,000 ms,
                // secondsleft is (60000 - 45000) / 1000 = 15, and the text reads 00m 15s.
                ulong diff = ((ulong)DateTime.Now.Ticks - lastadstime);
                ulong m = diff / TimeSpan.TicksPerMillisecond;
                float secondsleft = (msToWait - m) / 1000.0f; 

                string r = string.Empty;
                // Strips whole hours; a 60 s wait has none, so the value is unchanged.
                secondsleft -= ((int)secondsleft / 3600) * 3600;
                r += ((int)secondsleft / 60).ToString("00") + "m ";
                r += ((int)secondsleft % 60).ToString("00") + "s ";
                timerTxt.text = r;
            }
        }
    }
    /// <summary>
    /// Ready only once the elapsed time exceeds msToWait and secondsleft turns negative; at exactly
    /// 60,000 ms it is 0, which is not yet ready.
    /// </summary>
    private bool isAdsReady()
    {
        ulong diff = ((ulong)DateTime.Now.Ticks - lastadstime);
        ulong m = diff / TimeSpan.TicksPerMillisecond;
        float secondsleft = (msToWait - m) / 1000.0f;
        if(secondsleft < 0)
        {
            return true;
        }
        return false;
    }

        /// <summary>
        /// A button is disabled when its price isn't covered or its amount would pass the cap.
        /// Prices scale with the amount: 200 per bubble, 500 per fire and 300 per ice. Within this
        /// class, only the EnableXBtns methods make these buttons interactable again.
        /// </summary>
        public void checkCoinButtons()
	{
        if (availCoins < 200 || currbubble >= maxbubble)
        {
            itembuttons[0].interactable = false;
        }
        if (availCoins < 500 || currfire >= maxfire)
        {
            itembuttons[1].interactable = false;
        }
        if (availCoins < 300 || currice >= maxice)
        {
            itembuttons[2].interactable = false;
        }
        // With currbubble 48 and maxbubble 50, 48 + 5 > 50, so the 5-pack is off even with enough
        // coins.
        if (availCoins < 1000 || currbubble + 5 > maxbubble)
        {
            itembuttons[3].interactable = false;
        }
        if (availCoins < 2500 || currfire + 5 > maxfire)
        {
            itembuttons[4].interactable = false;
        }
        if (availCoins < 1500 || currice + 5 > maxice)
        {
            itembuttons[5].interactable = false;
        }
        if (availCoins < 2000 || currbubble + 10 > maxbubble)
        {
            itembuttons[6].interactable = false;
        }
        if (availCoins < 5000 || currfire + 10 > maxfire)
        {
            itembuttons[7].interactable = false;
        }
        if (availCoins < 3000 || currice + 10 > maxice)
        {
            itembuttons[8].interactable = false;
        }
        if (availCoins < 10000 || currbubble + 50 > maxbubble)
        {
            itembuttons[9].interactable = false;
        }
        if (availCoins < 25000 || currfire + 50 > maxfire)
        {
            itembuttons[10].interactable = false;
        }
        if (availCoins < 15000 || currice + 50 > maxice)
        {
            itembuttons[11].interactable = false;
        }
    }

	/// <summary>
	/// Each cap pack turns off once its cap reaches 15, which BuyPack1 to BuyPack3 pass by setting
	/// it to 50. Assistant packs stay off while any assistants remain.
	/// </summary>
	public void checkGemButtons()
	{
		if (availGems < 20 || maxfire >= 15) {
			gembuttons [0].interactable = false;
		}
		if (availGems < 15 || maxice >= 15) {
			gembuttons [1].interactable = false;
		}
		if (availGems < 15 || maxbubble >= 15) {
			gembuttons [2].interactable = false;
		}
		if (availGems < 15 || assistant > 0) {
			gembuttons [3].interactable = false;
		}
		if (availGems < 10 || assistant > 0) {
			gembuttons [4].interactable = false;
		}
		if (availGems < 5 || assistant > 0) {
			gembuttons [5].interactable = false;
		}
	}

	/// <summary>
	/// Points the scroll view at the new tab's list, toggles the new tab on and the old one off,
	/// then records the new tab. Clicking the active tab toggles it twice and leaves it shown.
	/// </summary>
	public void ChangeCategory(GameObject button)
	{
		ShopButtons changebutton = button.GetComponent<ShopButtons> ();
		scrollRect.content = changebutton.achievementList.GetComponent<RectTransform>();
		changebutton.CategoryButtonClick ();
		activeButton.CategoryButtonClick ();
		activeButton = changebutton;

	}

    /// <summary>
    /// The button is disabled right after the ad request, so CheckTimer starts the countdown at
    /// once.
    /// </summary>
    public void ShowAd()
    {
        AdManager.instance.ShowRewardAd();
        lastadstime = (ulong)DateTime.Now.Ticks;
        // Ticks don't fit PlayerPrefs' int, so they are stored as a string, which Start reads back
        // with ulong.Parse.
        PlayerPrefs.SetString("Lastadstime", DateTime.Now.Ticks.ToString());
        AdBtn.interactable = false;
    }

    /// <summary>
    /// Called through AdManager.rp. Only a result of 1 grants 5 gems, which are shown and saved
    /// right away.
    /// </summary>
    public void GiveAdReward(int res)
    {
        if (res == 1)
        {
            availGems += 5;
            gemUI.text = availGems.ToString();
            SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getGems(), availGems);
            res = 0;
        }
    }

	/// <summary>
	/// Buys one bubble for 200 coins. Only the balance is checked here; the cap relies on
	/// checkCoinButtons having disabled the button. The other coin purchases follow the same steps
	/// with their own amount and price.
	/// </summary>
	public void BuyItem1()
	{
		if (availCoins >= 200) {
			currbubble += 1;
			availCoins -= 200;
			coinUI.text = availCoins.ToString ();
			// The count and the balance are saved together after each purchase.
			SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getBubble(), currbubble);
			SaveLoadPrefManager.instance.setPref (SaveLoadPrefManager.instance.getCoins(), availCoins);
			BubbleTxtRefresh ();
		}
	}

	public void BuyItem2()
	{
		if (availCoins >= 500) {
			currfire += 1;
			availCoins -= 500;
			coinUI.text = availCoins.ToString ();
			SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getFire(), currfire);
			SaveLoadPrefManager.instance.setPref (SaveLoadPrefManager.instance.getCoins(), availCoins);
            FireTxtRefresh();
        }
	}

	public void BuyItem3()
	{
		if (availCoins >= 300) {
			currice += 1;
			availCoins -= 300;
			coinUI.text = availCoins.ToString ();
			SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getIce(), currice);
			SaveLoadPrefManager.instance.setPref (SaveLoadPrefManager.instance.getCoins(), availCoins);
			IceTxtRefresh ();
		}
	}

	/// <summary>
	/// Five fire for 2,500 coins, the same 500 per unit as a single fire.
	/// </summary>
	public void Buyitemfire5()
	{
		if (availCoins >= 2500) {
			currfire += 5;
			availCoins -= 2500;
			coinUI.text = availCoins.ToString ();
			SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getFire(), currfire);
			SaveLoadPrefManager.instance.setPref (SaveLoadPrefManager.instance.getCoins(), availCoins);
            FireTxtRefresh();
        }
	}

	public void BuyitemIce5()
	{
		if (availCoins >= 1500) {
			currice += 5;
			availCoins -= 1500;
			coinUI.text = availCoins.ToString ();
			SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getIce(), currice);
			SaveLoadPrefManager.instance.setPref (SaveLoadPrefManager.instance.getCoins(), availCoins);
            IceTxtRefresh();
        }
	}

	public void BuyitemBubble5()
	{
		if (availCoins >= 1000) {
			currbubble += 5;
			availCoins -= 1000;
			coinUI.text = availCoins.ToString ();
			SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getBubble(), currbubble);
			SaveLoadPrefManager.instance.setPref (SaveLoadPrefManager.instance.getCoins(), availCoins);
            BubbleTxtRefresh();
        }
	}

	public void Buyitemfire10()
	{
		if (availCoins >= 5000) {
			currfire += 10;
			availCoins -= 5000;
			coinUI.text = availCoins.ToString ();
			SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getFire(), currfire);
			SaveLoadPrefManager.instance.setPref (SaveLoadPrefManager.instance.getCoins(), availCoins);
            FireTxtRefresh();
        }
	}

	public void Buyitemice10()
	{
		if (availCoins >= 3000) {
			currice += 10;
			availCoins -= 3000;
			coinUI.text = availCoins.ToString ();
			SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getIce(), currice);
			SaveLoadPrefManager.instance.setPref (SaveLoadPrefManager.instance.getCoins(), availCoins);
            IceTxtRefresh();
        }
	}

	public void Buyitembubble10()
	{
		if (availCoins >= 2000) {
			currbubble += 10;
			availCoins -= 2000;
			coinUI.text = availCoins.ToString ();
			SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getBubble(), currbubble);
			SaveLoadPrefManager.instance.setPref (SaveLoadPrefManager.instance.getCoins(), availCoins);
            BubbleTxtRefresh();
        }
	}

	/// <summary>
	/// Fifty fire for 25,000 coins. With the cap at 50 from BuyPack1, checkCoinButtons allows this
	/// only while currfire is 0.
	/// </summary>
	public void Buyitemfire50()
	{
		if (availCoins >= 25000) {
			currfire += 50;
			availCoins -= 25000;
			coinUI.text = availCoins.ToString ();
			SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getFire(), currfire);
			SaveLoadPrefManager.instance.setPref (SaveLoadPrefManager.instance.getCoins(), availCoins);
            FireTxtRefresh();
        }
	}

	public void Buyitemice50()
	{
		if (availCoins >= 15000) {
			currice += 50;
			availCoins -= 15000;
			coinUI.text = availCoins.ToString ();
			SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getIce(), currice);
			SaveLoadPrefManager.instance.setPref (SaveLoadPrefManager.instance.getCoins(), availCoins);
            IceTxtRefresh();
        }
	}

	public void Buyitembubble50()
	{
		if (availCoins >= 10000) {
			currbubble += 50;
			availCoins -= 10000;
			coinUI.text = availCoins.ToString ();
			SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getBubble(), currbubble);
			SaveLoadPrefManager.instance.setPref (SaveLoadPrefManager.instance.getCoins(), availCoins);
            BubbleTxtRefresh();
        }
	}

	/// <summary>
	/// Sets the fire cap to a fixed 50 for 20 gems, refreshes the labels and re-enables fire
	/// buttons that now fit.
	/// </summary>
	public void BuyPack1()
	{
		if (availGems >= 20) {
			maxfire = 50;
			availGems -= 20;
			gemUI.text = availGems.ToString ();
			SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getGems(), availGems);
			SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getMaxFire(), maxfire);
			FireTxtRefresh ();
            // Needed because checkCoinButtons never re-enables buttons it turned off at the old
            // cap.
            EnableFireBtns();
        }
	}

	public void BuyPack2()
	{
		if (availGems >= 15) {
			maxice = 50;
			availGems -= 15;
			gemUI.text = availGems.ToString ();
			SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getGems(), availGems);
			SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getMaxIce(), maxice);
			IceTxtRefresh ();
            EnableIceBtns();
        }
	}

	public void BuyPack3()
	{
		if (availGems >= 15) {
			maxbubble = 50;
			availGems -= 15;
			gemUI.text = availGems.ToString ();
			SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getGems(), availGems);
			SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getMaxBubble(), maxbubble);
			BubbleTxtRefresh ();
            EnableBubbleBtns();
        }
	}

	/// <summary>
	/// Adds 8 assistants for 15 gems; BuyPack5 and BuyPack6 give 5 for 10 gems and 3 for 5 gems.
	/// </summary>
	public void BuyPack4()
	{
		if (availGems >= 15) {
			availGems -= 15;
			assistant += 8;
			assistUI.text = assistant.ToString ();
			gemUI.text = availGems.ToString ();
			SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getAssistant(), assistant);
			SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getGems(), availGems);
		}
	}

	public void BuyPack5()
	{
		if (availGems >= 10) {
			availGems -= 10;
			assistant += 5;
			assistUI.text = assistant.ToString ();
			gemUI.text = availGems.ToString ();
			SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getAssistant(), assistant);
			SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getGems(), availGems);
		}
	}

	public void BuyPack6()
	{
		if (availGems >= 5) {
			availGems -= 5;
			assistant += 3;
			assistUI.text = assistant.ToString ();
			gemUI.text = availGems.ToString ();
			SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getAssistant(), assistant);
			SaveLoadPrefManager.instance.setPref(SaveLoadPrefManager.instance.getGems(), availGems);
		}
	}

	/// <summary>
	/// Each purchase has already stored its values, so nothing is written before leaving.
	/// </summary>
	public void CloseStore()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene ("MainMenuScene");
	}


}
