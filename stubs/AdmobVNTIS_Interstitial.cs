// Stand-in for the AdMob interstitial component (AdmobVNTIS_Interstitial): it loads one when it
// starts, as the component does, and a show writes a line and uses the loaded one up.
using System;
using UnityEngine;

public class AdmobVNTIS_Interstitial : MonoBehaviour
{
    public bool isLoaded;

    void Awake()
    {
        prepareInterstitial();
    }

    public void prepareInterstitial() => isLoaded = true;

    public void showInterstitial()
    {
        if (!isLoaded) return;
        isLoaded = false;
        Console.WriteLine("Ad: interstitial shown");
    }
}
