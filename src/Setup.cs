/*
 * Reads the saved score and upgrade levels from PlayerPrefs when the scene starts, and turns each
 * level into a player stat and an upgrade price with linear formulas. The results go into static
 * fields on PlayerController and ButtonUpgrade. After that it shows a Unity ad if one is ready and
 * starts an AdMob banner. initAdmob has to run before the banner call because it is what assigns
 * ad. The interstitial handler shows an interstitial as soon as one reports that it has loaded.
 */
using UnityEngine;

public class Setup : MonoBehaviour {

    /// <summary>
    /// Base values for level 0: the duration of each timed skill, the upgrade price and the maximum
    /// mana.
    /// </summary>
    public static int TIME = 900;
    public static int PRICE = 2000;
    public static int MANA = 100;

    /// <summary>
    /// Amount added per upgrade level to mana, skill duration and price.
    /// </summary>
    public static int BONUS_MANA = 15;
    public static int BONUS_TIME = 120;
    public static int BONUS_PRICE = 1000;

    public static int lv_hop;
    public static int lv_mana;
    public static int lv_giay;
    public static int lv_cl;
    public static int lv_bv;

    private admob.Admob ad;

    // Use this for initialization
    void Start () {
        // Cau hinh he thong
        PlayerController.score = PlayerPrefs.GetInt("Score", 0);
        lv_hop = PlayerPrefs.GetInt("hop", 0);
        lv_mana = PlayerPrefs.GetInt("mana", 0);
        lv_giay = PlayerPrefs.GetInt("giay", 0);
        lv_cl = PlayerPrefs.GetInt("cuongluc", 0);
        lv_bv = PlayerPrefs.GetInt("baove", 0);

        PlayerController.so_hop = lv_hop;
        // For example, mana level 2 gives 100 + 2 * 15 = 130.
        PlayerController.max_mana = MANA + lv_mana * BONUS_MANA;
        PlayerController.time_baove = TIME + lv_bv * BONUS_TIME;
        // For example, giay level 3 gives 900 + 3 * 120 = 1260.
        PlayerController.time_nhay = TIME + lv_giay * BONUS_TIME;
        PlayerController.time_cuongluc = TIME + lv_cl * BONUS_TIME;

        // Price of the next upgrade, so level 1 costs 2000 + 1 * 1000 = 3000.
        ButtonUpgrade.price_hop = PRICE + lv_hop * BONUS_PRICE;
        ButtonUpgrade.price_cl = PRICE + lv_cl * BONUS_PRICE;
        ButtonUpgrade.price_bv = PRICE + lv_bv * BONUS_PRICE;
        ButtonUpgrade.price_mana = PRICE + lv_mana * BONUS_PRICE;
        ButtonUpgrade.price_giay = PRICE + lv_giay * BONUS_PRICE;

        // Show quang cao Unity
        string zoneId = null;
        if (UnityAdsHelper.IsReady(zoneId))
        {
            UnityAdsHelper.ShowAd(zoneId, null, null, null, null);
        }

        // Show quang cao Admob
        initAdmob();
        // ad is only assigned inside initAdmob, so this call has to come after it.
        ad.showBannerRelative(admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
    }
	
	// Update is called once per frame
	void Update () {
        
    }

    void initAdmob()
    {
        ad = admob.Admob.Instance();
        // All four handlers are attached before initAdmob is called.
        ad.bannerEventHandler += onBannerEvent;
        ad.interstitialEventHandler += onInterstitialEvent;
        ad.rewardedVideoEventHandler += onRewardedVideoEvent;
        ad.nativeBannerEventHandler += onNativeBannerEvent;
        ad.initAdmob("ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_UNIT_ID", "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_UNIT_ID");
        Debug.Log("admob inited -------------");
    }

    void onInterstitialEvent(string eventName, string msg)
    {
        Debug.Log("handler onAdmobEvent---" + eventName + "   " + msg);
        // Only onAdLoaded leads to showing the interstitial; other events are just logged.
        if (eventName == admob.AdmobEvent.onAdLoaded)
        {
            ad.showInterstitial();
        }
    }

    void onBannerEvent(string eventName, string msg)
    {
        Debug.Log("handler onAdmobBannerEvent---" + eventName + "   " + msg);
    }

    void onRewardedVideoEvent(string eventName, string msg)
    {
        Debug.Log("handler onRewardedVideoEvent---" + eventName + "   " + msg);
    }

    void onNativeBannerEvent(string eventName, string msg)
    {
        Debug.Log("handler onAdmobNativeBannerEvent---" + eventName + "   " + msg);
    }
}
