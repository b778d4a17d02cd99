// Stand-in for the Google Analytics plug-in (GoogleAnalyticsV3), which can't be had here: each
// session and screen hit is printed instead of sent.
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public static GoogleAnalyticsV3 instance;

    void Awake() => instance = this;

    public void StartSession() => Console.WriteLine("Analytics: session started");

    public void StopSession() => Console.WriteLine("Analytics: session stopped");

    public void LogScreen(AppViewHitBuilder builder) => Console.WriteLine("Analytics: screen " + builder.screenName);
}

public class AppViewHitBuilder
{
    internal string screenName;

    public AppViewHitBuilder SetScreenName(string screenName)
    {
        this.screenName = screenName;
        return this;
    }
}
