/*
 * Holds per-platform interstitial and banner key strings and one shared instance, which callers
 * reach through GetInstance to call its interstitial and banner methods.
 */
using UnityEngine;

public class AdManager {

    private static readonly string AD_MOB_KEY_INTERSTITIAL_ANDROID = "";
    private static readonly string AD_MOB_KEY_INTERSTITIAL_IOS = "YOUR_AD_MOB_INTERSTITIAL_IOS_ID";
    private static readonly string AD_MOB_KEY_INTERSTITIAL_WP = "";

    private static readonly string AD_MOB_KEY_BANNER_ANDROID = "";
    private static readonly string AD_MOB_KEY_BANNER_IOS = "YOUR_AD_MOB_BANNER_IOS_ID";
    private static readonly string AD_MOB_KEY_BANNER_WP = "";

    private static AdManager instance;
	/// <summary>
	/// Each construction overwrites the shared instance, so GetInstance returns whichever object
	/// was built most recently and creates one only when none exists yet.
	/// </summary>
	public AdManager()
	{
        instance = this;
	}

	public static AdManager GetInstance()
	{
		if(instance == null)
			return new AdManager();
        else
            return instance;
    }

    public void ShowInterstitial()
    {
    }

    public void CreateBanner()
    {
    }

    public void HideBanner()
    {
    }
}
