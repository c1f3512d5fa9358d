// A plain stand-in for the ConsoliAds ad SDK: no ad network. It prints each ad it is asked to show,
// and answers the two store URLs that the host sets, as the SDK's settings would.
using System;

public class ConsoliAds
{
    public static ConsoliAds Instance = new ConsoliAds();
    public string moreFunURL, rateUsURL;

    public void ShowBanner(int sceneIndex)
    {
        Console.WriteLine("ad: banner " + sceneIndex);
    }

    public void ShowInterstitial(int sceneIndex)
    {
        Console.WriteLine("ad: interstitial " + sceneIndex);
    }

    public void ShowVideo(int sceneIndex)
    {
        Console.WriteLine("ad: video " + sceneIndex);
    }

    public string MoreFunURL()
    {
        return moreFunURL;
    }

    public string RateUsURL()
    {
        return rateUsURL;
    }
}

namespace ConsoliDLL
{
    // The SDK's namespace, which the scripts name in a using.
    class Namespace
    {
    }
}
