/*
 * A single persistent MonoBehaviour sets up banner, interstitial and rewarded ads from the Google
 * Mobile Ads and Unity Ads SDKs, and gives the rest of the game show and hide calls for them.
 * Awake starts the Mobile Ads SDK. Start then chooses the ad IDs from isTest, builds and preloads
 * every ad view, starts Unity Ads and shows the two large top banners. Banner and interstitial
 * display is skipped whenever the PlayerPrefs key RemoveAD is nonzero. The full-screen helpers try
 * Unity Ads first and fall back to the AdMob interstitial, and a finished rewarded video unlocks a
 * level and loads a scene.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;



public class ADManager : MonoBehaviour
{  
    private RewardBasedVideoAd rewardBasedVideo;
    /// <summary>
    /// Width and height of the custom AdSize that all four large corner banners share, here 280 by
    /// 250.
    /// </summary>
    private int largeBannerWidth = 280;
    private int largeBannerHeight = 250;

    /// <summary>
    /// Backing field for the singleton; Awake sets it to the first instance, or the Instance getter
    /// sets it lazily.
    /// </summary>
    private static ADManager _instance;

    InterstitialAd interstitial;
    BannerView bannerViewSmart;
    BannerView bannerViewTopLeft;
    BannerView bannerViewTopRight;
    BannerView bannerViewBottomLeft;
    BannerView bannerViewBottomRight;
    BannerView bannerViewTopLeftLarge;
    BannerView bannerViewTopRightLarge;
    BannerView bannerViewBottomLeftLarge;
    BannerView bannerViewBottomRightLarge;
    string bannerSmart;
    string bannerTL;
    string bannerTR;
    string bannerBL;
    string bannerBR;
    string interstitialID;
    string rewardedVideoID;
    string unityID;

    /// <summary>
    /// Read in Start to choose which set of ad IDs is copied into the ID fields.
    /// </summary>
    public bool isTest;

    /// <summary>
    /// If Awake has not run yet, the getter searches the loaded scenes for an ADManager and marks
    /// it to survive scene loads.
    /// </summary>
    public static ADManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<ADManager>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    private void Awake()
    {

        // The first instance claims the singleton and persists across scene loads; any later copy,
        // such as one in a reloaded scene, destroys its own GameObject so one manager owns the ad
        // views.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else if (this != _instance)
        {
            Destroy(gameObject);
        }
        


        // Runs before Start, so the SDK is started before any ad view is created there.
        MobileAds.Initialize("");

    }


    void Start()
    {

        // The IDs must be set before InitilizeAdmob and InitilizeUnity, which read these fields;
        // in test mode all five banner fields hold the same ID, and in the other branch
        // bottom-left and bottom-right share one value.
        if(isTest)
        {
            bannerSmart = "ca-app-pub-3940256099942544/6300978111";
            bannerTL = "ca-app-pub-3940256099942544/6300978111";
            bannerTR = "ca-app-pub-3940256099942544/6300978111";
            bannerBL = "ca-app-pub-3940256099942544/6300978111";
            bannerBR = "ca-app-pub-3940256099942544/6300978111";
            interstitialID = "ca-app-pub-3940256099942544/1033173712";
            rewardedVideoID = "ca-app-pub-3940256099942544/5224354917";
            unityID = "YOUR_UNITY_GAME_ID";
        }
        else
        {
            bannerSmart = "YOUR_ADMOB_BANNER_SMART_ID";
            bannerTL = "YOUR_ADMOB_BANNER_TOP_LEFT_ID";
            bannerTR = "YOUR_ADMOB_BANNER_TOP_RIGHT_ID";
            bannerBL = "YOUR_ADMOB_BANNER_BOTTOM_ID";
            bannerBR = "YOUR_ADMOB_BANNER_BOTTOM_ID";
            interstitialID = "YOUR_ADMOB_INTERSTITIAL_ID";
            rewardedVideoID = "YOUR_ADMOB_REWARDED_VIDEO_ID";
            unityID = "YOUR_UNITY_GAME_ID";
        }


        InitilizeAdmob();

        InitilizeUnity();

        // Subscribes to the rewarded event on the SDK's shared RewardBasedVideoAd object, which
        // InitilizeAdmob has already started loading.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;
        this.rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;

        // These two large banners become visible at launch unless RemoveAD is set; every other
        // banner stays hidden until its Show method is called.
        ShowBannerTopLeftLarge();
        ShowBannerTopRightLarge();

    }

    void InitilizeUnity()
    {
        // The second argument turns Unity Ads test mode off, whatever isTest holds.
        Advertisement.Initialize(unityID, false);
    }

    /// <summary>
    /// Each of the nine banners is created, sent a load request and hidden at once, so the Show and
    /// Hide methods only toggle the visibility of an ad that is already loading. The interstitial
    /// and the rewarded video are preloaded the same way.
    /// </summary>
    public void InitilizeAdmob()
	{

        bannerViewSmart = new BannerView(bannerSmart, AdSize.SmartBanner, AdPosition.Top);
        AdRequest requestSmart = new AdRequest.Builder().Build();
        bannerViewSmart.LoadAd(requestSmart);
        bannerViewSmart.Hide();

        bannerViewTopLeft = new BannerView(bannerTL, AdSize.Banner, AdPosition.TopLeft);
        AdRequest requestTopLeft = new AdRequest.Builder().Build();
        bannerViewTopLeft.LoadAd(requestTopLeft);
        bannerViewTopLeft.Hide();

        bannerViewTopRight = new BannerView(bannerTR, AdSize.Banner, AdPosition.TopRight);
        AdRequest requestTopRight = new AdRequest.Builder().Build();
        bannerViewTopRight.LoadAd(requestTopRight);
        bannerViewTopRight.Hide();

        bannerViewBottomLeft = new BannerView(bannerBL, AdSize.Banner, AdPosition.BottomLeft);
        AdRequest requestBottomLeft = new AdRequest.Builder().Build();
        bannerViewBottomLeft.LoadAd(requestBottomLeft);
        bannerViewBottomLeft.Hide();

        bannerViewBottomRight = new BannerView(bannerBR, AdSize.Banner, AdPosition.BottomRight);
        AdRequest requestBottomRight = new AdRequest.Builder().Build();
        bannerViewBottomRight.LoadAd(requestBottomRight);
        bannerViewBottomRight.Hide();

        AdSize adSize = new AdSize(largeBannerWidth, largeBannerHeight);

        // The large banners reuse the same corner ad IDs as the small ones and differ only in
        // size.
        bannerViewTopLeftLarge = new BannerView(bannerTL, adSize, AdPosition.TopLeft);
        AdRequest requestTopLeftLarge = new AdRequest.Builder().Build();
        bannerViewTopLeftLarge.LoadAd(requestTopLeftLarge);
        bannerViewTopLeftLarge.Hide();

        bannerViewTopRightLarge = new BannerView(bannerTR, adSize, AdPosition.TopRight);
        AdRequest requestTopRightLarge = new AdRequest.Builder().Build();
        bannerViewTopRightLarge.LoadAd(requestTopRightLarge);
        bannerViewTopRightLarge.Hide();

        bannerViewBottomLeftLarge = new BannerView(bannerBL, adSize, AdPosition.BottomLeft);
        AdRequest requestBottomLeftLarge = new AdRequest.Builder().Build();
        bannerViewBottomLeftLarge.LoadAd(requestBottomLeftLarge);
        bannerViewBottomLeftLarge.Hide();

        bannerViewBottomRightLarge = new BannerView(bannerBR, adSize, AdPosition.BottomRight);
        AdRequest requestBottomRightLarge = new AdRequest.Builder().Build();
        bannerViewBottomRightLarge.LoadAd(requestBottomRightLarge);
        bannerViewBottomRightLarge.Hide();

        interstitial = new InterstitialAd(interstitialID);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);


        this.rewardBasedVideo = RewardBasedVideoAd.Instance;
        RequestRewardBasedVideo();
    }


    /// <summary>
    /// Builds a fresh request and loads it into the shared rewarded object under rewardedVideoID;
    /// within this class it runs only from InitilizeAdmob.
    /// </summary>
    public void RequestRewardBasedVideo()
    {
        AdRequest request = new AdRequest.Builder().Build();
        this.rewardBasedVideo.LoadAd(request, rewardedVideoID);
    }

    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder().Build();
    }

    public void ShowBannerTopLeft()
	{
        // GetInt returns 0 when the key is absent, so banners show by default, and any nonzero
        // RemoveAD value suppresses them; every banner Show method uses this same test.
        if (PlayerPrefs.GetInt("RemoveAD") == 0)
        {
            bannerViewTopLeft.Show();
        }
    }

	public void ShowBannerTopRight()
	{
        if (PlayerPrefs.GetInt("RemoveAD") == 0)
        {
            bannerViewTopRight.Show();
        }
    }

	public void ShowBannerBottomLeft()
	{
        if (PlayerPrefs.GetInt("RemoveAD") == 0)
        {
            bannerViewBottomLeft.Show();
        }
    }

    public void ShowBannerBottomRight()
	{
        if (PlayerPrefs.GetInt("RemoveAD") == 0)
        {
            bannerViewBottomRight.Show();
        }
    }

    public void ShowBannerTopLeftLarge()
    {
        if (PlayerPrefs.GetInt("RemoveAD") == 0)
        {
            bannerViewTopLeftLarge.Show();
        }
    }

    public void ShowBannerTopRightLarge()
    {
        if (PlayerPrefs.GetInt("RemoveAD") == 0)
        {
            bannerViewTopRightLarge.Show();
        }
    }

    public void ShowBannerBottomLeftLarge()
    {
        if (PlayerPrefs.GetInt("RemoveAD") == 0)
        {
            bannerViewBottomLeftLarge.Show();
        }
    }

    public void ShowBannerBottomRightLarge()
    {
        if (PlayerPrefs.GetInt("RemoveAD") == 0)
        {
            bannerViewBottomRightLarge.Show();
        }
    }

    public void ShowBannerSmart()
	{
        if (PlayerPrefs.GetInt("RemoveAD") == 0)
        {
            bannerViewSmart.Show();
        }
    }

    /// <summary>
    /// The Hide methods do not check RemoveAD, so they still hide a banner after the flag is set.
    /// </summary>
    public void HideBannerTopLeft()
	{
		bannerViewTopLeft.Hide();
    }

	public void HideBannerTopRight()
	{
		bannerViewTopRight.Hide();
	}

	public void HideBannerBottomLeft()
	{
		bannerViewBottomLeft.Hide();
	}

	public void HideBannerBottomRight()
	{
		bannerViewBottomRight.Hide();
	}

    public void HideBannerTopLeftLarge()
    {
        bannerViewTopLeftLarge.Hide();
    }

    public void HideBannerTopRightLarge()
    {
        bannerViewTopRightLarge.Hide();
    }

    public void HideBannerBottomLeftLarge()
    {
        bannerViewBottomLeftLarge.Hide();
    }

    public void HideBannerBottomRightLarge()
    {
        bannerViewBottomRightLarge.Hide();
    }

    public void HideBannerSmart()
	{
		bannerViewSmart.Hide();
	}

	/// <summary>
	/// Reloads the same InterstitialAd object with a new request so that a later show attempt has
	/// an ad ready.
	/// </summary>
	private void RequestInterstitial()
	{
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);

    }

    /// <summary>
    /// With RemoveAD at 0, a loaded ad is shown. A reload is requested on every call, including
    /// when RemoveAD is set and nothing is shown.
    /// </summary>
    public void ShowInterstitial()
	{
        if (PlayerPrefs.GetInt("RemoveAD") == 0)
        {
            if (interstitial.IsLoaded())
            {
                interstitial.Show();
                RequestInterstitial();
            }
            else
            {
                RequestInterstitial();
            }
        }
        
        RequestInterstitial();
    }

    public void DestroyInterstitial()
	{
        if (PlayerPrefs.GetInt("RemoveAD") == 0)
        {
            interstitial.Destroy();
        }
    }

    /// <summary>
    /// Unity Ads is preferred. When RemoveAD is nonzero or Unity Ads is not ready, this falls to
    /// ShowInterstitial, which checks RemoveAD again and so only reloads when the flag is set.
    /// </summary>
    public void GamePlay()
    {
        if (PlayerPrefs.GetInt("RemoveAD") == 0 && Advertisement.IsReady())
        {
            Advertisement.Show();
        }else
        {
            ShowInterstitial();
        }
    }

    /// <summary>
    /// Unlike GamePlay, this has no interstitial fallback; nothing shows when Unity Ads is not
    /// ready.
    /// </summary>
    public void Exit()
    {

        if (PlayerPrefs.GetInt("RemoveAD") == 0 && Advertisement.IsReady())
        {
            Advertisement.Show();
        }
    }

    /// <summary>
    /// Tries Unity Ads, then a loaded interstitial; if neither is ready it only starts a load, so a
    /// later back press may find one.
    /// </summary>
    public void BackPress()
    {
        if (PlayerPrefs.GetInt("RemoveAD") == 0)
        {
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
            else if (interstitial.IsLoaded())
            {
                ShowInterstitial();
            }
            else
            {
                RequestInterstitial();
            }
        }
    }

    /// <summary>
    /// Uses the Unity Ads placement named rewardedVideo and does not check RemoveAD; if that
    /// placement is not ready, the call does nothing.
    /// </summary>
    public void ShowRewarded()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = RewardedVideoEvent };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
    }

    /// <summary>
    /// Only a Finished result grants the reward; Skipped and Failed change nothing. For example,
    /// LevelUnlocked 3 becomes 4 (an absent key counts as 0 and becomes 1), and then the scene at
    /// build index 2 is loaded.
    /// </summary>
    void RewardedVideoEvent(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            PlayerPrefs.SetInt("LevelUnlocked", PlayerPrefs.GetInt("LevelUnlocked") + 1);
            Application.LoadLevel(2);
        }
    }
}
