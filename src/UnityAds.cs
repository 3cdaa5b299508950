/*
 * Puts a rewarded video ad in front of the second-chance action on the sibling GameController.
 * Awake initializes ads, and reInit can rerun that. When isEnabled is false, isReady reports true
 * and PlayVideoAd grants the action without showing an ad.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class UnityAds : MonoBehaviour {
    public string GameId; // Set this from the Unity inspector.
    public bool isEnabled = true;
    
    void Awake () {
        reInit();
    }

    public void reInit() {
        if (isEnabled == true) {
            if (Advertisement.isSupported) { // Check if platform is supported
                Advertisement.Initialize (GameId, false); // false = production
            } else {
                Debug.Log ("Platform not supported");
            }
        }
    }

    public bool isReady()
    {
        if (isEnabled == false)
        {
            // Disabled ads count as ready, so callers never wait on them.
            return true;
        }
        return Advertisement.IsReady("rewardedVideoZone");
    }
    
    public void PlayVideoAd () {
        if (isEnabled == false)
        {
            Callback();
            return;
        }
        // If no ad is ready, nothing is shown and no callback runs.
        if (Advertisement.IsReady ("rewardedVideoZone")) {
            Advertisement.Show ("rewardedVideoZone", new ShowOptions{ resultCallback = result => {
                    Debug.Log("video ad = " + result.ToString());
                    // Only a result whose text is "Finished" grants the second chance. Any other
                    // result does nothing.
                    if (result.ToString().Equals("Finished"))
                    {
                        Callback();
                    }
            }  });
        }
    }

    private void Callback()
    {
        // Needs a GameController on the same GameObject.
        GetComponent<GameController>().SecondChanceGo();
    }
}
