// Stand-in for the AdMob ads script on the main camera: there is no ad service here, so an
// interstitial is only written to the console.
using UnityEngine;

public class AdmobAds : MonoBehaviour
{
    public void showInterstatial()
    {
        print("Interstitial ad shown");
    }
}
