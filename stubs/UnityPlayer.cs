// Stand-in for the Java side of Unity's player: com.unity3d.player.UnityPlayer with its current activity and window.
using UnityEngine;

namespace com.unity3d.player
{
    public class UnityPlayer
    {
        public static android.app.Activity currentActivity = new android.app.Activity();

        // as on Android, the message reaches the named object on the next frame
        public static void UnitySendMessage(string objectName, string methodName, string message) =>
            Host.Send(objectName, methodName, message);
    }
}

namespace android.app
{
    public class Activity
    {
        readonly android.view.Window window = new android.view.Window();
        public android.view.Window getWindow() => window;
    }
}

namespace android.view
{
    public class Window { }
}
