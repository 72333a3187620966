using UnityEngine;

namespace Adverts
{
    /// <summary>
    /// Interface for interstitial adverts.
    /// This interface is implemented by all adverts providers that provide
    /// interstitial adverts.
    /// </summary>
    public interface Interstitial
    {
        /// <summary>
        /// Show an interstitial advert, if it is loaded.
        /// </summary>
        void Show();
    }
}
