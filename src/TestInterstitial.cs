using UnityEngine;
using System.Collections;
 
/// <summary>
/// Test interstitial.
/// 
/// This script tests the Adverts system by showing adverts at regular intervals. It also
/// displays a button that can be used to show an interstitial instantly.
/// 
/// This script is for testing the Adverts system, and should be removed when Adverts has
/// been integrated into a game.
/// </summary>
public class TestInterstitial : MonoBehaviour
{
 
    /// <summary>
    /// The on GUI event.
    /// Provides a button to instantly show an interstitial advert if one is loaded.
    /// </summary>
    void OnGUI()
    {
        if (GUI.Button(new Rect(0, 0, Screen.width, 50), "Show Interstitial Ad."))
        {
            Adverts.Interstitial interstitial = Adverts.Interstitials.Instance;
            interstitial.Show();

            // Reset the timer.
            StopAllCoroutines();
			StartCoroutine(InterstitialTimer(30));
        }
    }
 
    /// <summary>
    /// The start event.
    /// Called when this script is first initialised. It immediately starts a timer that
    /// will show adverts at regular intervals.
    /// </summary>
    void Start()
    {
        StartCoroutine(InterstitialTimer(30));
    }
 
    /// <summary>
    /// Coroutine that shows interstitial adverts at regular intervals.
    /// </summary>
    /// <returns>
    /// The coroutine.
    /// </returns>
    /// <param name='time'>
    /// The amount of time between showing interstitials.
    /// </param>
    IEnumerator InterstitialTimer(float time)
    {
        while ( true )
        {
            yield return new WaitForSeconds(time);
            Adverts.Interstitial interstitial = Adverts.Interstitials.Instance;
            interstitial.Show();
        }
    }
 
}
