using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

// Engine and ad state is static: one class, so that xunit runs these one at a time on the one manager.
public class ADManagerTests
{
    const string TestBanner = "AdMob banner ca-app-pub-3940256099942544/6300978111";
    const string TestInterstitial = "AdMob interstitial ca-app-pub-3940256099942544/1033173712";
    const string TestRewardedVideo = "AdMob rewarded video ca-app-pub-3940256099942544/5224354917 loaded";

    /// <summary>
    /// Built once for the class; AddComponent runs Awake straight away, so this manager is already
    /// ADManager.Instance before any test runs.
    /// </summary>
    static readonly ADManager manager = new GameObject().AddComponent<ADManager>();

    // Sends each call to the manager, as a scene's button does, and returns what the stand-ins print.
    static string Calls(params string[] methodNames)
    {
        // A new writer for each batch keeps earlier output out of the result; Console stays
        // redirected to it after the method returns.
        var output = new StringWriter();
        Console.SetOut(output);
        foreach (var methodName in methodNames)
        {
            manager.SendMessage(methodName);
        }
        return output.ToString();
    }

    /// <summary>
    /// Rerunning Start with the chosen isTest reloads every ad, and the returned text is only what
    /// Start printed.
    /// </summary>
    static string Started(bool isTest = true)
    {
        manager.isTest = isTest;
        return Calls("Start");
    }

    [Fact]
    public void OneManagerOutlivesSceneLoadsAndDestroysAnyOther()
    {
        // A second manager must remove itself, so through the stub's == operator it then compares
        // equal to null.
        var second = new GameObject().AddComponent<ADManager>();
        Assert.True(second == null);
        Assert.Same(manager, ADManager.Instance);
        // Loading a scene drops every object whose holder was not marked by DontDestroyOnLoad, so
        // the manager surviving shows it was marked.
        SceneManager.LoadScene(1);
        Assert.True(manager != null);
        Assert.Same(manager, ADManager.Instance);
    }

    [Fact]
    public void StartLoadsTheAdsAndShowsOnlyTheTwoLargeTopBanners()
    {
        var output = Started();
        // Start loads nine banners, counted by this pattern, yet only the two large top banners
        // may appear among the shown lines.
        Assert.Equal(9, Regex.Matches(output, TestBanner + ".* loaded").Count);
        Assert.Contains(TestInterstitial + " loaded", output);
        Assert.Contains(TestRewardedVideo, output);
        Assert.Contains("Unity Ads initialized with game id 'YOUR_UNITY_GAME_ID'", output);
        Assert.Equal(new[] { TestBanner + " 280x250 TopLeft shown", TestBanner + " 280x250 TopRight shown" },
            Regex.Matches(output, ".* shown").Select(match => match.Value));
        // With isTest false the placeholder ids are used, and the smart banner is loaded
        // full-width at Top.
        Assert.Contains("AdMob banner YOUR_ADMOB_BANNER_SMART_ID full-width Top loaded", Started(isTest: false));
    }

    [Fact]
    public void ABannerIsShownThenHidden()
    {
        Started();
        // A banner call prints exactly one line, so showing and then hiding one position gives
        // these two lines and nothing else.
        Assert.Equal($"{TestBanner} 320x50 BottomLeft shown\n{TestBanner} 320x50 BottomLeft hidden\n",
            Calls("ShowBannerBottomLeft", "HideBannerBottomLeft"));
    }

    [Fact]
    public void TheInterstitialIsShownUntilDestroyed()
    {
        Started();
        Assert.StartsWith(TestInterstitial + " shown\n", Calls("ShowInterstitial"));
        // After DestroyInterstitial, ShowInterstitial shows nothing, and the batch ends with a new
        // load line for the interstitial.
        var afterDestroy = Calls("DestroyInterstitial", "ShowInterstitial");
        Assert.DoesNotContain("shown", afterDestroy);
        Assert.EndsWith(TestInterstitial + " loaded\n", afterDestroy);
    }

    [Theory]
    [InlineData("GamePlay")]
    [InlineData("Exit")]
    [InlineData("BackPress")]
    public void ShowsAUnityAdsVideo(string methodName)
    {
        Started();
        Assert.Equal("Unity Ads video shown\n", Calls(methodName));
    }

    [Fact]
    public void GamePlayShowsTheInterstitialWhenUnityAdsIsNotReady()
    {
        Started();
        // An empty game id makes the stub's IsReady return false, which sends GamePlay to the
        // AdMob interstitial instead.
        Advertisement.Initialize("", false);
        Assert.StartsWith(TestInterstitial + " shown\n", Calls("GamePlay"));
    }

    [Fact]
    public void ShowRewardedUnlocksTheNextLevel()
    {
        Started();
        // Read before the call because the stored level carries over between tests; if it starts
        // at 2, it must be 3 afterwards.
        var level = PlayerPrefs.GetInt("LevelUnlocked");
        // The stub reports every video as Finished, so the reward path runs: the rewardedVideo
        // placement is shown, then scene 2 loads.
        Assert.Equal("Unity Ads rewardedVideo shown\nScene 2 loaded\n", Calls("ShowRewarded"));
        Assert.Equal(level + 1, PlayerPrefs.GetInt("LevelUnlocked"));
    }

    [Fact]
    public void RequestRewardBasedVideoLoadsTheRewardedAdUnit()
    {
        Started();
        Assert.Equal(TestRewardedVideo + "\n", Calls("RequestRewardBasedVideo"));
    }

    [Fact]
    public void NoAdIsShownOnceAdRemovalIsBought()
    {
        manager.isTest = true;
        // Set before Start so the manager starts in bought mode; the finally puts it back so later
        // tests still get ads.
        PlayerPrefs.SetInt("RemoveAD", 1);
        try
        {
            Assert.DoesNotContain("shown", Calls("Start",
                "ShowBannerSmart", "ShowBannerTopLeft", "ShowBannerTopRight", "ShowBannerBottomLeft", "ShowBannerBottomRight",
                "ShowBannerTopLeftLarge", "ShowBannerTopRightLarge", "ShowBannerBottomLeftLarge", "ShowBannerBottomRightLarge",
                "ShowInterstitial", "GamePlay", "Exit", "BackPress"));
        }
        finally
        {
            PlayerPrefs.SetInt("RemoveAD", 0);
        }
    }
}
