/*
 * Caches and shows Chartboost interstitial ads at the HomeScreen location through a static
 * instance; call RequestInterstitial ahead of time so ShowInterstitial has an ad to display.
 */
using UnityEngine;

public class Adverticement : MonoBehaviour
{
    /// <summary>
    /// Set by Awake, so it stays null until this component has woken.
    /// </summary>
    public static Adverticement instance;

    private void Awake()
    {
        instance = this;
    }

    //***** interstitial ******
    public void ShowInterstitial()
    {
        if (ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.HomeScreen))
        {
            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.HomeScreen);
        }
    }


    public void RequestInterstitial()
    {
        if (!(ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.HomeScreen)))
        {
            ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.HomeScreen);
        }
    }
}
