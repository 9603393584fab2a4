// Stand-ins for the Heyzap and Chartboost ad SDKs: no network and no real ads; each prints what it would
// show, and Chartboost keeps which locations have an interstitial cached.
using System;
using System.Collections.Generic;

public static class HeyzapAds
{
    public const int FLAG_NO_OPTIONS = 1;
    internal static bool started;

    public static void start(string publisherId, int flags)
    {
        started = true;
        Console.WriteLine("ad: Heyzap started");
    }
}

public static class HZInterstitialAd
{
    public static bool isAvailable() => HeyzapAds.started;

    public static void show() => Console.WriteLine("ad: Heyzap interstitial shown");

    public static void hide()
    {
    }
}

public static class CBLocation
{
    public const string MainMenu = "Main Menu";
    public const string GameOver = "Game Over";
}

public static class ChartboostAndroid
{
    public static void init(string appId, string appSignature, bool activityOnStart)
    {
        Chartboost.initialized = true;
        Console.WriteLine("ad: Chartboost started");
    }
}

public static class Chartboost
{
    internal static bool initialized;
    static readonly HashSet<string> cached = new HashSet<string>();

    public static void cacheInterstitial(string location)
    {
        if (initialized)
            cached.Add(location);
    }

    public static bool hasCachedInterstitial(string location) => cached.Contains(location);

    public static void showInterstitial(string location)
    {
        cached.Remove(location);
        Console.WriteLine("ad: Chartboost interstitial at " + location + " shown");
    }
}
