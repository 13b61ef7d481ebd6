// Plain stand-ins of the game's plug-ins and services: the native dialog plug-in (DialogManager),
// the ad networks (AdManager), analytics (GoogleAnalytics) and local notifications (Notification).
// Nothing is shown or sent: each prints one line, and answers as the comments say.
using UnityEngine;

public class DialogManager
{
    public static DialogManager Instance { get; } = new DialogManager();
    string decideLabel = "OK";

    public void SetLabel(string decide, string cancel, string close) => decideLabel = decide;

    /// <summary>A submit dialog has one choice, so it answers true.</summary>
    public void ShowSubmitDialog(string message, System.Action<bool> callback)
    {
        Debug.Log($"[native dialog] {message} [{decideLabel}]");
        callback(true);
    }
}

public class AdManager : MonoBehaviour
{
    /// <summary>Set when no video ad is ready.</summary>
    public bool noVideoReady;

    public bool IsVideoAdReady() => !noVideoReady;

    /// <summary>The video is watched to its end.</summary>
    public void ShowVideoAd(System.Action<bool> callback)
    {
        Debug.Log("[ad] video watched");
        callback(true);
    }

    public void ShowInst(int type, float delay) => Debug.Log($"[ad] interstitial {type} would show after {delay} s");
}

public static class GoogleAnalytics
{
    public static void Send(string page) => Debug.Log("[analytics] " + page);
}

public static class Notification
{
    public static void ResetAllLocalNotifications() => Debug.Log("[notification] all reset");

    public static void RegisterLocalNotification(int id, int seconds, string message) =>
        Debug.Log($"[notification] {id} in {seconds} s: {message}");
}
