// Stand-in for the pay SDK obey.quiet.PayApi: charges nothing and answers unpaid ("0"), unless a test sets paid.
using System;
using android.app;
using com.unity3d.player;

namespace obey.quiet
{
    public class PayApi
    {
        static string handleName;
        public static bool paid; // set by tests only

        public static void onCreate(Activity activity) => Console.WriteLine("PayApi: created");
        public static void setHandleName(string name) => handleName = name;
        public static void doCharge(int id) => doCharge(id, string.Empty);

        public static void doCharge(int id, string text)
        {
            Console.WriteLine("PayApi: charge " + id + " " + text);
            UnityPlayer.UnitySendMessage(handleName, "handleResult", paid ? "1" : "0");
        }
    }
}
