// Stand-in for the ad SDK obey.quiet.ShowApi: prints what it would show; every video counts as watched.
using System;
using android.app;
using com.unity3d.player;

namespace obey.quiet
{
    public class ShowApi
    {
        static string handleName;
        static int[] icon; // x, y, w, h of the shown video icon; null when hidden

        public static void init(Activity activity) => Console.WriteLine("ShowApi: init");
        public static void setHandleName(Activity activity, string name) => handleName = name;
        public static void showBanner(Activity activity, string position) => Console.WriteLine("ShowApi: banner shown at " + position);
        public static void closeBanner(Activity activity) => Console.WriteLine("ShowApi: banner closed");
        public static void shareFb(Activity activity) => Console.WriteLine("ShowApi: share to Facebook");
        public static void showFullAd(Activity activity, string type) => Console.WriteLine("ShowApi: full-screen ad " + type);
        public static void showExitDialog(Activity activity, string question) => Console.WriteLine("ShowApi: exit dialog: " + question);
        public static void toast(string text) => Console.WriteLine("ShowApi: toast: " + text);
        public static void showAlertDialog(string text) => Console.WriteLine("ShowApi: alert: " + text);

        public static void showVideo(Activity activity, string type)
        {
            Console.WriteLine("ShowApi: video " + type + " watched");
            UnityPlayer.UnitySendMessage(handleName, "handleResult", "1");
        }

        public static void showVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
        {
            icon = new[] { x, y, w, h };
            Console.WriteLine("ShowApi: video icon " + imgName);
        }

        public static void hiddenVideoIcon() => icon = null;

        public static bool checkVideoIconClick(float x, float y) =>
            icon != null && x >= icon[0] && x < icon[0] + icon[2] && y >= icon[1] && y < icon[1] + icon[3];
    }
}
