/*
 * Receives video ad results from the native side through handleResult and runs a one-shot action
 * when a result parses to 1. Adunion4Unity.Init creates this component on an object named
 * "AdVedioCallBack" so the native side can address it. Each frame, Update runs a pause timer that
 * requests a full-screen ad after 5 seconds without touches. It also polls for taps on the video
 * icon that Adunion4Unity shows, starts the matching video ad and registers the reward callback
 * for it. topIconVideoCallback advances the persisted "Top_Ads_Count" and grants a reward at
 * particular counts.
 */
using UnityEngine;
using System.Collections;
using System;

public class AdVedioCallBack : MonoBehaviour
{

    /// <summary>
    /// Holds one pending action. SetCallback overwrites it, and handleResult clears it after
    /// running it, so each registration fires at most once.
    /// </summary>
    private Action callback;

    /// <summary>
    /// Seconds the delay coroutines wait before requesting a full-screen ad.
    /// </summary>
    private float normalDelay = 0.2f;
    private float overDelay = 0.2f;
    /// <summary>
    /// Set by stratPauseTimer and cleared by stopPauseTimer or when the timeout fires. Update reads
    /// it every frame.
    /// </summary>
    private bool isPause = false;
    private float timeAtPauseStart;

    private static AdVedioCallBack mInstance;

    /// <summary>
    /// Null until the component is added; Awake assigns it.
    /// </summary>
    public static AdVedioCallBack Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        Debug.Log("+++AdVedioCallBack Awake: ");
        //init instance
        mInstance = this;
        // Keeps the object across scene loads, so native messages sent to it by name still arrive
        // after a scene change.
        GameObject.DontDestroyOnLoad(gameObject);
    }

    public void handleResult(string result)
    {
        Debug.Log("+++AdVedioCallBack handleResult: " + result);
        // A non-empty, non-numeric result makes int.Parse throw. Only values that parse to 1, such
        // as "1" or "01", run the callback.
        if (!string.IsNullOrEmpty(result) && int.Parse(result) == 1)
        {
            Debug.Log("+++AdVedioCallBack");
            if (callback != null)
            {
                callback();
                // Clearing after the call makes the action one-shot. A second success result does
                // nothing until SetCallback is called again.
                callback = null;
            }
        }
    }

    public void SetCallback(Action action)
    {
        this.callback = action;
    }

    IEnumerator delayNomal(string index)
    {
        Debug.Log("+++ Ready To Show Nomal Delay");
        yield return new WaitForSeconds(normalDelay);
        Adunion4Unity.Instance.AndroidFullAd(index);
    }

    IEnumerator delayOver()
    {
        Debug.Log("+++ Ready To Show Over Delay");
        yield return new WaitForSeconds(overDelay);
        Adunion4Unity.Instance.AndroidFullAd("12");
    }

    public void showDelayFull(string index)
    {
        // Requests the full-screen ad at once; no coroutine or delay is involved.
        Adunion4Unity.Instance.AndroidFullAd(index);
    }

    public void showDelayOver()
    {
        // The coroutine is started by its method name as a string, so renaming delayOver breaks
        // this call without a compile error.
        StartCoroutine("delayOver");
    }

    public void stratPauseTimer()
    {
        Debug.Log("+++ PauseAd Timer Started!");
        // Real time is used, so the 5-second window keeps running when Time.timeScale is 0.
        timeAtPauseStart = Time.realtimeSinceStartup;
        isPause = true;
    }
    public void stopPauseTimer()
    {
        Debug.Log("+++ PauseAd Timer Stoped!");
        isPause = false;
    }

    void Update()
    {
        // The flag is cleared before the request, so one pause period produces at most one ad.
        // This check runs before the touch check, so a touch in the frame the timeout fires does
        // not restart the timer.
        if (isPause && (Time.realtimeSinceStartup - timeAtPauseStart > 5.0f))
        {
            isPause = false;
            Adunion4Unity.Instance.AndroidFullAd("11");
        }
        // Any touch restarts the window. If the timer starts at 10 s and a touch lands at 14.9 s,
        // the ad fires only after 19.9 s.
        if(isPause && (Input.touchCount > 0))
        {
            Debug.Log("+++ PauseAd Timer Restarted!");
            timeAtPauseStart = Time.realtimeSinceStartup;
        }

        // True only in the frame a first touch begins while an icon is shown and the native side
        // reports the tap inside it.
        if (Adunion4Unity.Instance.CheckInVideoIconArea())
        {
            Debug.Log("top_demo");
            if (Adunion4Unity.Instance.curIcon == "continue")
            {
                Adunion4Unity.Instance.ShowVideoAd("29");
                // The revive handler is looked up when the callback runs, not now. The early
                // return keeps the top-icon callback from replacing it.
                SetCallback(delegate () { FindObjectOfType<InGameManager>().OnAdCallbackRevive(); });
                return;
            }
            else if(Adunion4Unity.Instance.curIcon == "Bow_Ads")
            {
                Adunion4Unity.Instance.ShowVideoAd("23");
            }
            else if(Adunion4Unity.Instance.curIcon == "Arrow_Ads")
            {
                Adunion4Unity.Instance.ShowVideoAd("24");
            }
            else if(Adunion4Unity.Instance.curIcon == "Diamond_Ads")
            {
                Adunion4Unity.Instance.ShowVideoAd("30");
            }
            // Registered for every other tag, including one that matches none of the branches
            // above. It replaces any callback still pending.
            SetCallback(topIconVideoCallback);
        }
    }

    public void extraVideoCallback()
    {
    }

    public void topIconVideoCallback()
    {
        // Count trace: 0 and 1 only advance the count; 2 grants the bow and moves to 3; 3 and 4
        // only advance; 5 grants arrows and moves to 6; 6 or more grants diamonds on each view and
        // never advances further.
        if (PlayerPrefs.GetInt("Top_Ads_Count", 0) == 2)
        {
            PlayerPrefs.SetInt("Top_Ads_Count", PlayerPrefs.GetInt("Top_Ads_Count", 0) + 1);
            // The icon is refreshed after the increment, so it reflects the new count. For
            // example, count 3 shows the first arrow image.
            Adunion4Unity.Instance.showTopVideoIcon();
            RifleData rifleData = GameDataBase.GetInstance().GetRifleData(1);
            // Restores slot 1 to the full durability from the game data, then persists the user
            // info.
            Common.mainUserInfo.riffleDurability[1] = rifleData.durability;
            Common.mainUserInfo.SaveData();
            PopupDialogController.Create(StringDatabase.GetString("UI_AdRewardSuccessTitle"), "You obtained Hardwood Bow", PopupType.OK, gameObject, "RewardAdsEndBGMCheck", string.Empty, string.Empty, false);
            if (GameObject.Find("EquipmentViewContainer") != null)
            {
                GameObject.Find("EquipmentViewContainer").GetComponent<EquipmentViewContainer>().ResetMenu();
            }
        }
        else if (PlayerPrefs.GetInt("Top_Ads_Count", 0) == 5)
        {
            PlayerPrefs.SetInt("Top_Ads_Count", PlayerPrefs.GetInt("Top_Ads_Count", 0) + 1);
            Adunion4Unity.Instance.showTopVideoIcon();
            BulletData arrowData = GameDataBase.GetInstance().GetBulletData(1);
            Common.mainUserInfo.bulletCount[1] = arrowData.count;
            PopupDialogController.Create(StringDatabase.GetString("UI_AdRewardSuccessTitle"), "You obtained Hardwood Arrow", PopupType.OK, gameObject, "RewardAdsEndBGMCheck", string.Empty, string.Empty, false);
            if (GameObject.Find("EquipmentViewContainer") != null)
            {
                GameObject.Find("EquipmentViewContainer").GetComponent<EquipmentViewContainer>().ResetMenu();
            }
        }
        else if (PlayerPrefs.GetInt("Top_Ads_Count", 0) < 5)
        {
            PlayerPrefs.SetInt("Top_Ads_Count", PlayerPrefs.GetInt("Top_Ads_Count", 0) + 1);
            Adunion4Unity.Instance.showTopVideoIcon();
        }
        else
        {
            // Count 6 or more: showTopVideoIcon is not called here, so the diamond icon stays as
            // it is. Coin displays are refreshed only where their objects exist, and missing ones
            // are logged.
            Common.mainUserInfo.SetUserCash(2, "ShowGoldRewardVideo");
            if (GameObject.Find("ChargeShopContainer") != null)
                GameObject.Find("ChargeShopContainer").GetComponent<ChargeShopContainer>().UpdateUserCoin();
            else
                Adunion4Unity.Instance.plusLog("ChargeShopContainer==NULL");
            if (GameObject.Find("EquipmentViewContainer") != null)
                GameObject.Find("EquipmentViewContainer").GetComponent<EquipmentViewContainer>().UpdateUserCoin();
            else
                Adunion4Unity.Instance.plusLog("EquipmentViewContainer==NULL");
            MainLobbyController._instance.UpdateUserInfo();
            PopupDialogController.Create(StringDatabase.GetString("UI_AdRewardSuccessTitle"), "You obtained 2 diamonds", PopupType.OK, gameObject, "RewardAdsEndBGMCheck", string.Empty, string.Empty, false);
        }
    }
}
