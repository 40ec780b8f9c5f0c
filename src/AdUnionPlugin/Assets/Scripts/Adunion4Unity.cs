/*
 * Wraps two Java classes, an ad API and a payment API, through Unity's Android bridge, together
 * with the current Android activity. The first access to Instance runs Init, which resolves the
 * classes and activity and initializes both SDKs. Init also creates two persistent callback
 * objects whose names are handed to the Java side, which then delivers results to them by name.
 * Most other methods forward show, close, pay and toast requests to static Java methods. The icon
 * state kept here (isShowVideoIcon, curIcon) is read each frame by AdVedioCallBack.Update to route
 * taps to the right video ad.
 */
using UnityEngine;

/// <summary>
/// A plain class rather than a MonoBehaviour, so it has no Unity lifecycle; its lifetime is that of
/// the static instance.
/// </summary>
public class Adunion4Unity
{
    static Adunion4Unity mInstance;
    //ad plugin
    private AndroidJavaClass mAndroidAdClass;
    //pay plugin
    private AndroidJavaClass mAndroidPayClass;
    /// <summary>
    /// Passed as the first argument to most ad calls; the toast, dialog and icon calls omit it.
    /// </summary>
    private AndroidJavaObject mActivity;
    private AndroidJavaObject mWindow;
    //package names
    private readonly string AndroidAdClassName = "obey.quiet.ShowApi";
    private readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";
    private readonly string AndroidPayClassName = "obey.quiet.PayApi";

    /// <summary>
    /// Gates CheckInVideoIconArea, so no native hit test is made while no icon is shown.
    /// </summary>
    private bool isShowVideoIcon;
    
    /// <summary>
    /// A tag set by showTopVideoIcon or showContinueVideoIcon and cleared by HiddenVideoIcon.
    /// AdVedioCallBack compares it with "continue", "Bow_Ads", "Arrow_Ads" and "Diamond_Ads".
    /// </summary>
    public string curIcon;


    public static Adunion4Unity Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new Adunion4Unity();
                // Init runs once, inside the getter, so the first access from any code creates
                // both callback GameObjects.
                mInstance.Init();
            }
            return mInstance;
        }
    }

    public Adunion4Unity()
    {
        curIcon = string.Empty;
    }

    private void Init()
    {
        //init jar object
        if (mAndroidAdClass == null)
            mAndroidAdClass = new AndroidJavaClass(AndroidAdClassName);
        if (mAndroidPayClass == null)
            mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);

        //init current activity
        if (mActivity == null)
        {
            // The using block disposes only the temporary UnityPlayer class reference. The
            // activity object read from it is kept in mActivity.
            using (AndroidJavaClass jc = new AndroidJavaClass(UnityPlayerName))
            {
                mActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
        }
        //init sdk
        if (mAndroidAdClass != null && mActivity != null)
            mAndroidAdClass.CallStatic("init", mActivity);
        if (mAndroidPayClass != null && mActivity != null)
            mAndroidPayClass.CallStatic("onCreate", mActivity);

        //init window
        if (mWindow == null && mActivity != null)
            mWindow = mActivity.Call<AndroidJavaObject>("getWindow");

        //Init ad callback
        GameObject CallBackObj = new GameObject();
        CallBackObj.name = "AdVedioCallBack";
        // The handle name is registered before the component is added. Adding the component runs
        // AdVedioCallBack.Awake, which sets AdVedioCallBack.Instance.
        SetHandleName(CallBackObj.name);//set unity's gameObject name to jar
        CallBackObj.AddComponent<AdVedioCallBack>();

        //init pay callback
        GameObject PayCallBackObj = new GameObject();
        PayCallBackObj.name = "PayCallback";
        //set unity's gameObject name to jar
        if (mAndroidPayClass != null)
            mAndroidPayClass.CallStatic("setHandleName", PayCallBackObj.name);
        PayCallBackObj.AddComponent<AdPayCallback>();
    }

    void SetHandleName(string name)
    {
        mAndroidAdClass.CallStatic("setHandleName", mActivity, name);
    }

    public void ShowBanner(string position)
    {
        mAndroidAdClass.CallStatic("showBanner", mActivity, position);
    }

    public void CloseBanner()
    {
        Debug.Log("+++ Close banner For init");
        mAndroidAdClass.CallStatic("closeBanner", mActivity);
    }

    public void FbShare()
    {
        Debug.Log("+++ Share To Fb");
        mAndroidAdClass.CallStatic("shareFb", mActivity);
    }

    public void AndroidFullAd(string type)
    {
        Debug.Log("+++ ShowFullScreenAd: " + type);
        mAndroidAdClass.CallStatic("showFullAd", mActivity, type);
    }

    public void ShowFullScreenAd(string type)
    {
        // Instance has already run Init, so AdVedioCallBack.Instance exists here. The call comes
        // straight back to AndroidFullAd.
        AdVedioCallBack.Instance.showDelayFull(type);
    }

    public void ShowVideoAd(string type)
    {
        Debug.Log("+++ ShowVideoAd: " + type);
        mAndroidAdClass.CallStatic("showVideo", mActivity, type);
    }

    public void ExitGame()
    {
        if (mAndroidAdClass != null)
        {
            Debug.Log("+++ ExitGame: ");
            mAndroidAdClass.CallStatic("showExitDialog", mActivity, "Are you sure exit game?");
        }
    }

    public void Pay(int payid)
    {
        if (mAndroidPayClass != null)
        {
            Debug.Log("+++ pay id: " + payid);
            // Both Pay overloads do nothing when the payment class was not resolved.
            mAndroidPayClass.CallStatic("doCharge", payid);
        }
    }

    public void Pay(int payid, string payStr)
    {
        if (mAndroidPayClass != null)
        {
            Debug.Log("+++ pay id: " + payid);
            mAndroidPayClass.CallStatic("doCharge", payid, payStr);
        }
    }

    public void ShowToast(string s)
    {
        Debug.Log(string.Format("+++Show Tosat：{0}", s));
        mAndroidAdClass.CallStatic("toast", s);
    }

    /// <summary>
    /// 获取系统当前时间
    /// </summary>
    /// <returns></returns>
    public long getFakeServerTime()
    {
        System.DateTime startTime = new System.DateTime(1970, 1, 1);
        // Seconds since 1970-01-01 from the local clock, so the local UTC offset is included.
        // Integer division drops any fraction; one day after the epoch gives 86,400.
        return (System.DateTime.Now.Ticks - startTime.Ticks) / System.TimeSpan.TicksPerSecond;
    }

    #region 简易版积分墙

    public void Toast(string msg)
    {
        Debug.Log("+++ Show Toast:" + msg);
        // Reaches "showAlertDialog", whereas ShowToast reaches "toast".
        mAndroidAdClass.CallStatic("showAlertDialog", msg);
    }

    public void ShowVideoRewardDlg(int gold)
    {
        string vedioReward = string.Format("Congratulations! Get a double rewards, Gold: {0}", gold);
        Toast(vedioReward);
    }

    #region new_ui
    public void ShowVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
    {
        isShowVideoIcon = true;
        plusLog("ShowVideoIcon,Icon== " + curIcon);
        // Does not change curIcon. The log above prints the previous tag, because callers assign
        // curIcon after this call.
        mAndroidAdClass.CallStatic("showVideoIcon", imgName, position, x, y, w, h, animation);
    }

    public void HiddenVideoIcon()
    {
        isShowVideoIcon = false;
        curIcon = string.Empty;
        mAndroidAdClass.CallStatic("hiddenVideoIcon");
    }

    public void ShowVideoIcon()
    {
        // Shows the default double-reward icon without setting curIcon, so a tap on it matches no
        // named tag in AdVedioCallBack.
        ShowVideoIcon("doublereward_icon", "14", 70, 30, 226, 165, true);
    }

    public bool CheckInVideoIconArea()
    {
        if (!isShowVideoIcon)
            return false;

        if (Input.touchCount > 0)
        {
            // Only the first touch and only its Began phase are tested, so a held finger triggers
            // one check per tap. Positions are Unity screen pixels with the origin at the bottom
            // left.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                float x = Input.GetTouch(0).position.x;
                float y = Input.GetTouch(0).position.y;
                bool flag = mAndroidAdClass.CallStatic<bool>("checkVideoIconClick", x, y);
                Debug.Log("+++ CheckInVideoIconArea : x: " + x + " y: " + y + "flag: " + flag);
                return flag;
            }
        }
        return false;
    }
    #endregion

    #region Toast

    public string dealText(string stringIn)
    {
        // Returns the input unchanged; it only logs both values.
        string stringOut = stringIn;
        Debug.Log("+++ StringIn== " + stringIn + " ---StringOut== " + stringOut);
        return stringOut;
    }
    #endregion


    public void LogGOsChildsName(GameObject go)
    {
        // The result includes go's own transform, so its name is listed first. Inactive children
        // are left out.
        Transform[] transList = go.GetComponentsInChildren<Transform>();
        string childsName = "+++ GameObject " + go.name + " has childs as follow: ";
        foreach (Transform trans in transList)
            childsName += "\n" + trans.name;
        Debug.Log(childsName);
    }

    public void plusLog(object obj)
    {
        UnityEngine.Debug.Log("+++ " + obj);
    }

    public void showTopVideoIcon()
    {
        int x = 50;
        int y = -1;
        int width = 805;
        int height = 125;
        bool animation = false;

        // Counts 0 to 2 map to bow images, 3 to 5 to arrow images, and anything else, including
        // negative values, to the diamond icon.
        switch(PlayerPrefs.GetInt("Top_Ads_Count", 0))
        {
            case 0: ShowVideoIcon("p2301", "14", x, y, width, height, animation);
                    curIcon = "Bow_Ads";
                    break;
            case 1: ShowVideoIcon("p2302", "14", x, y, width, height, animation);
                    curIcon = "Bow_Ads";
                    break;
            case 2: ShowVideoIcon("p2303", "14", x, y, width, height, animation);
                    curIcon = "Bow_Ads";
                    break;
            case 3: ShowVideoIcon("p2401", "14", x, y, width, height, animation);
                    curIcon = "Arrow_Ads";
                    break;
            case 4: ShowVideoIcon("p2402", "14", x, y, width, height, animation);
                    curIcon = "Arrow_Ads";
                    break;
            case 5: ShowVideoIcon("p2403", "14", x, y, width, height, animation);
                    curIcon = "Arrow_Ads";
                    break;
            default: ShowVideoIcon("p30", "14", x, y, width, height, animation);
                    curIcon = "Diamond_Ads";
                    break;
        }
    }

    public void showContinueVideoIcon()
    {
        ShowVideoIcon("p29", "14", 90, 74, 200, 232, true);
        // AdVedioCallBack.Update turns a tap on this icon into the revive video and its callback.
        curIcon = "continue";
    }

    #endregion
}
