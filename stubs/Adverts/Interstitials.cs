// Stand-in for the adverts provider: there is no ad network here, so showing an interstitial
// only logs that it was shown.
using UnityEngine;

namespace Adverts
{
    /// <summary>
    /// The adverts provider that serves interstitials.
    /// </summary>
    public static class Interstitials
    {
        public static readonly Interstitial Instance = new LoggedInterstitial();

        class LoggedInterstitial : Interstitial
        {
            public void Show()
            {
                Debug.Log("Interstitial advert shown.");
            }
        }
    }
}
