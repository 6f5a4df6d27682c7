using UnityEngine;

public class BridgeHelper : MonoBehaviour {
    /// <summary>
    /// Both fields are set when the class first loads, so this only works on Android with the Unity
    /// player activity running.
    /// </summary>
    static AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    static AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity");

    /// <summary>
    /// An ad visibility. if isBanner is false then an ad is interstitial.
    /// </summary>
    /// <param name="isBanner">If set to <c>true</c> is banner.</param>
    /// <param name="isVisible">If set to <c>true</c> is visible.</param>
    public static void setAdVisibility(bool isBanner, bool isVisible) {
        // The Android activity has to provide a static setAdVisible(boolean, boolean).
        ajo.CallStatic("setAdVisible", isBanner, isVisible);
    }

    public static void rate() {
        ajo.CallStatic("rate");
    }
}
