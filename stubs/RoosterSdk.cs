// Stand-in for the maker's ad and sign-in SDK: ads and sign-in are not rebuilt; each call prints what was
// asked and shows nothing.
using UnityEngine;

namespace Rooster
{
    public class AdmobManager : Singleton<AdmobManager>
    {
        public void ShowBanner() => Debug.Log("[ad] show banner");

        public void HideBanner() => Debug.Log("[ad] hide banner");

        public void RequestInterstitial() => Debug.Log("[ad] request interstitial");

        public void ShowInterstitial() => Debug.Log("[ad] show interstitial");
    }

    public class RoosterAdManager
    {
        public static readonly RoosterAdManager Instance = new RoosterAdManager();

        public void PingServer() => Debug.Log("[ad] ping server (no network)");
    }

    public class RoosterPopupExit : MonoBehaviour
    {
        public void Show() => Debug.Log("[ad] exit popup");
    }

    public static class GooglePlus2x
    {
        public static void showGooglePlus() => Debug.Log("[sign-in] Google+");
    }
}
