// Stand-in for the ConsoliAds ad service, which is not rebuilt here: it shows no ad and only
// prints that the interstitial would show now.
using UnityEngine;

public class ConsoliAds
{
    public static readonly ConsoliAds Instance = new ConsoliAds();

    public void ShowInterstitial(int sceneIndex) => Debug.Log("ConsoliAds: interstitial " + sceneIndex + " would show now");
}
