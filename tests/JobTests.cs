/*
 * Drives the plugin from outside as the player and the SDKs would: taps, frames and direct
 * callback calls go in, and the captured console text and PlayerPrefs values are checked. Answers
 * sent back through UnitySendMessage are queued and only run on the next Host.Frame, so most tests
 * step a frame before they assert. The clock, the user record, PlayerPrefs and the scene objects
 * carry over from test to test, so tests set the values they depend on first, or read them as a
 * baseline.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using obey.quiet;
using UnityEngine;
using Xunit;

// The scripts keep static state: every test is in this one class, so they run one after another.
public class JobTests
{
    /// <summary>
    /// Runs once before the first test, so the named receivers exist throughout; Host.Send finds
    /// its target by name, and a message to a name with no object is dropped.
    /// </summary>
    static JobTests()
    {
        new GameObject("MainLobbyController").AddComponent<MainLobbyController>();
        new GameObject("EquipmentViewContainer").AddComponent<EquipmentViewContainer>();
        new GameObject("ChargeShopContainer").AddComponent<ChargeShopContainer>();
        new GameObject("InGameManager").AddComponent<InGameManager>();
    }

    /// <summary>
    /// This test's own copy of console output; assertions search it as plain text.
    /// </summary>
    readonly StringWriter log = new StringWriter();
    readonly Adunion4Unity ad = Adunion4Unity.Instance;
    /// <summary>
    /// Counts callback runs; it starts at 0 in every test because xUnit builds a new instance for
    /// each one.
    /// </summary>
    int runs;

    public JobTests()
    {
        Input.touches = new Touch[0];
        ad.HiddenVideoIcon();
        AdVedioCallBack.Instance.stopPauseTimer();
        Host.Frame(0); // answers left by another test
        // Redirecting only after the drain keeps lines written by the drained answers out of this
        // test's log.
        Console.SetOut(log);
    }

    /// <summary>
    /// Replaces every touch with a single one at the given point; Began is the default phase, the
    /// only one the icon check accepts.
    /// </summary>
    static void Touch(float x, float y, TouchPhase phase = TouchPhase.Began) =>
        Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, y) } };

    /// <summary>
    /// The first frame's Update sees the tap and calls the SDK, whose answer is queued; touches are
    /// cleared before the second frame, which delivers that answer, so its Update sees no tap.
    /// </summary>
    static void TapThenAnswer(float x, float y)
    {
        Touch(x, y);
        Host.Frame(0.02f);
        Input.touches = new Touch[0];
        Host.Frame(0.02f);
    }

    /// <summary>
    /// Each callback singleton must be the very component on its named object, because answers are
    /// delivered to whatever Find returns for that name.
    /// </summary>
    [Fact]
    public void StartCreatesBothCallbackObjects()
    {
        Assert.Same(AdVedioCallBack.Instance, GameObject.Find("AdVedioCallBack").GetComponent<AdVedioCallBack>());
        Assert.Same(AdPayCallback.Instance, GameObject.Find("PayCallback").GetComponent<AdPayCallback>());
    }

    /// <summary>
    /// ShowApi writes to the console at once, so every text is in the log without a frame.
    /// </summary>
    [Fact]
    public void SingleCallsReachTheAdSdkWithTheirText()
    {
        ad.ShowBanner("bottom");
        ad.CloseBanner();
        ad.ShowFullScreenAd("5");
        ad.ExitGame();
        ad.FbShare();
        ad.ShowToast("saved");
        ad.Toast("hello");
        ad.ShowVideoRewardDlg(40);
        foreach (string shown in new[] { "banner shown at bottom", "banner closed", "full-screen ad 5", "exit dialog: Are you sure exit game?",
            "share to Facebook", "toast: saved", "alert: hello", "alert: Congratulations! Get a double rewards, Gold: 40" })
            Assert.Contains("ShowApi: " + shown, log.ToString());
    }

    /// <summary>
    /// Frames of 0.1 and then 0.15 seconds put the clock 0.1 and 0.25 seconds past the call, on
    /// either side of the two-tenths wait.
    /// </summary>
    [Fact]
    public void DelayOverShowsAd12AfterTwoTenthsOfASecond()
    {
        AdVedioCallBack.Instance.showDelayOver();
        Host.Frame(0.1f);
        Assert.DoesNotContain("full-screen ad 12", log.ToString());
        Host.Frame(0.15f);
        Assert.Contains("full-screen ad 12", log.ToString());
    }

    /// <summary>
    /// The queued answer leaves runs at 0 until the frame delivers it; the later direct
    /// handleResult("1") must not raise runs past 1, so a callback runs once and is then spent.
    /// </summary>
    [Fact]
    public void VideoAnswerRunsTheCallbackOnceOnALaterFrame()
    {
        AdVedioCallBack.Instance.SetCallback(() => runs++);
        ad.ShowVideoAd("7");
        Assert.Equal(0, runs);
        Host.Frame(0.02f);
        AdVedioCallBack.Instance.handleResult("1");
        Assert.Equal(1, runs);
    }

    /// <summary>
    /// Only "1" counts as success for both callbacks; "0" and the empty string leave runs at 0.
    /// </summary>
    [Fact]
    public void AnswersOtherThanOneRunNoCallback()
    {
        AdVedioCallBack.Instance.SetCallback(() => runs++);
        AdPayCallback.Instance.SetCallback(() => runs++);
        foreach (string answer in new[] { "0", "" })
        {
            AdVedioCallBack.Instance.handleResult(answer);
            AdPayCallback.Instance.handleResult(answer);
        }
        Assert.Equal(0, runs);
    }

    /// <summary>
    /// The count is set to 0 first because it persists; the answer to the top icon's video 23 must
    /// move Top_Ads_Count to 1.
    /// </summary>
    [Fact]
    public void TapOnTopIconPlaysItsVideoAndStepsTheLadderOn()
    {
        PlayerPrefs.SetInt("Top_Ads_Count", 0);
        ad.showTopVideoIcon();
        TapThenAnswer(100, 50);
        Assert.Contains("video 23 watched", log.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("Top_Ads_Count", 0));
    }

    [Fact]
    public void LadderGivesBowThenArrowsThenDiamonds()
    {
        UserInfo user = Common.mainUserInfo;
        // Starting slot 1 from 0, saved, means the later 30 and 50 can only come from the ladder.
        user.riffleDurability[1] = user.bulletCount[1] = 0;
        user.SaveData();
        // The total is read as a baseline rather than reset, since it carries over from other
        // tests.
        int cash = user.userCash;
        // Expected icon after the step at each count from 0 to 5: two bow steps, three arrow
        // steps, then diamonds.
        string[] nextIcon = { "Bow_Ads", "Bow_Ads", "Arrow_Ads", "Arrow_Ads", "Arrow_Ads", "Diamond_Ads" };
        for (int count = 0; count < 6; count++)
        {
            PlayerPrefs.SetInt("Top_Ads_Count", count);
            AdVedioCallBack.Instance.topIconVideoCallback();
            Assert.Equal(count + 1, PlayerPrefs.GetInt("Top_Ads_Count", 0));
            Assert.Equal(nextIcon[count], ad.curIcon);
        }
        // 30 and 50 are the Hardwood Bow durability and Hardwood Arrow count of id 1 in
        // GameDataBase.
        Assert.Equal(30, PlayerPrefs.GetInt("RiffleDurability1", 0));
        Assert.Equal(50, user.bulletCount[1]);
        Assert.Equal(cash, user.userCash);
        // At count 6 the two calls add 4 diamonds between them and leave the count at 6.
        AdVedioCallBack.Instance.topIconVideoCallback();
        AdVedioCallBack.Instance.topIconVideoCallback();
        Assert.Equal(cash + 4, PlayerPrefs.GetInt("UserCash", 0));
        Assert.Equal(6, PlayerPrefs.GetInt("Top_Ads_Count", 0));
        // The lobby's line shows the diamond reward also refreshed MainLobbyController.
        Assert.Contains("+++ Lobby Diamonds: " + (cash + 4), log.ToString());
    }

    [Fact]
    public void ContinueIconTapRevivesThePlayer()
    {
        // The tap at 100, 100 must play video 29, whose answer reaches the revive handler.
        ad.showContinueVideoIcon();
        TapThenAnswer(100, 100);
        Assert.Contains("video 29 watched", log.ToString());
        Assert.Contains("+++ InGameManager Revive Player", log.ToString());
    }

    [Fact]
    public void OnlyATouchBegunInsideAShownIconCounts()
    {
        ad.ShowVideoIcon(); // at 70, 30, 226 x 165
        Touch(100, 100);
        // Point 100, 100 lies inside x 70 to 296 and y 30 to 195; point 400, 100 is past the right
        // edge at 296.
        Assert.True(ad.CheckInVideoIconArea());
        Touch(100, 100, TouchPhase.Moved);
        Assert.False(ad.CheckInVideoIconArea());
        Touch(400, 100);
        Assert.False(ad.CheckInVideoIconArea());
        Touch(100, 100);
        // A touch still inside the area no longer counts once the icon is hidden, and curIcon
        // becomes empty.
        ad.HiddenVideoIcon();
        Assert.False(ad.CheckInVideoIconArea());
        Assert.Equal(string.Empty, ad.curIcon);
    }

    /// <summary>
    /// Frames bring the clock to 4.9, 5.1 and 11.1 seconds after the start; exactly one full-screen
    /// ad 11 must appear across them.
    /// </summary>
    [Fact]
    public void PauseAdShowsOnceAfterFiveSecondsWithoutATouch()
    {
        AdVedioCallBack.Instance.stratPauseTimer();
        Host.Frame(4.9f);
        Assert.DoesNotContain("full-screen ad 11", log.ToString());
        Host.Frame(0.2f);
        Host.Frame(6);
        Assert.Single(Regex.Matches(log.ToString(), "full-screen ad 11"));
    }

    /// <summary>
    /// A Moved touch outside any icon still counts: it is seen at 4.5 seconds, so by 9.4 seconds
    /// only 4.9 seconds have passed since it and no ad shows; after the stop, even 15.4 seconds
    /// shows none.
    /// </summary>
    [Fact]
    public void TouchRestartsThePauseWaitAndStopCancelsIt()
    {
        AdVedioCallBack.Instance.stratPauseTimer();
        Host.Frame(4);
        Touch(900, 900, TouchPhase.Moved);
        Host.Frame(0.5f);
        Input.touches = new Touch[0];
        Host.Frame(4.9f);
        Assert.DoesNotContain("full-screen ad 11", log.ToString());
        AdVedioCallBack.Instance.stopPauseTimer();
        Host.Frame(6);
        Assert.DoesNotContain("full-screen ad 11", log.ToString());
    }

    /// <summary>
    /// PayApi answers "0" while paid is false, so the delivered answer is logged as 0 and runs
    /// stays 0.
    /// </summary>
    [Fact]
    public void UnpaidChargeRunsNoCallback()
    {
        AdPayCallback.Instance.SetCallback(() => runs++);
        ad.Pay(3);
        Host.Frame(0.02f);
        Assert.Contains("+++AdPayCallback handleResult: 0", log.ToString());
        Assert.Equal(0, runs);
    }

    [Fact]
    public void PaidChargeRunsTheCallbackOnce()
    {
        // paid is reset right after the frame so later tests get unpaid answers again; the direct
        // "1" afterwards must leave runs at 1.
        PayApi.paid = true;
        AdPayCallback.Instance.SetCallback(() => runs++);
        ad.Pay(3, "100 diamonds");
        Host.Frame(0.02f);
        PayApi.paid = false;
        AdPayCallback.Instance.handleResult("1");
        Assert.Equal(1, runs);
    }

    [Fact]
    public void HelpersGiveTimeTextAndLogLines()
    {
        // Seconds since 1970 by the local clock; the result may be one second either way.
        long seconds = (long)(DateTime.Now - new DateTime(1970, 1, 1)).TotalSeconds;
        Assert.InRange(ad.getFakeServerTime(), seconds - 1, seconds + 1);
        Assert.Equal("arrow", ad.dealText("arrow"));
        GameObject bow = new GameObject("Bow");
        // Setting parent makes String a child of Bow, so the listing gives Bow and then String, in
        // creation order.
        new GameObject("String").transform.parent = bow.transform;
        ad.LogGOsChildsName(bow);
        ad.plusLog("ready");
        foreach (string line in new[] { "+++ StringIn== arrow ---StringOut== arrow", "+++ GameObject Bow has childs as follow: \nBow\nString", "+++ ready" })
            Assert.Contains(line, log.ToString());
    }
}
