using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using System.Collections.Generic;
using MovementEffects;

/// <summary>
/// Does nothing when ads are removed.
/// </summary>
public class AdManager : MonoBehaviour {
    private string _placementID;
    [SerializeField] string gameID = "YOUR_GAME_ID";

    void Start() {
        if(GameManager.Instance.AdsDisabled == true) return;

        _placementID = "video";

        // Initialize the Ads service:
        if(Advertisement.isInitialized == false) {
            Advertisement.Initialize(gameID, true);
        }

        // Skip the ad once if the double coins video was just watched
        if(GameManager.Instance.DoubleCoinsAdWatched == true) {
            GameManager.Instance.DoubleCoinsAdWatched = false;
        } else {
            // Only after 20 real seconds since launch, so a fresh start gets no ad;
            // realtimeSinceStartup ignores timeScale.
            if(Time.realtimeSinceStartup > 20) {
                Timing.RunCoroutine(_DelayedAdsStart());
            }
        }
    }

    IEnumerator<float> _DelayedAdsStart() {
        yield return Timing.WaitForSeconds(0.5f);
        ShowAd(_placementID);
    }

    public void RewardedVideoAd() {
        _placementID = "rewardedVideo";
        ShowAd(_placementID);
    }

    public void ShowAd(string zone) {
        // An empty zone becomes null so IsReady and Show use the default placement.
        if(string.Equals(zone, string.Empty)) zone = null;

        ShowOptions displayAdOptions = new ShowOptions();
        displayAdOptions.resultCallback = AdCallbackhandler;

        // If the ad is not ready nothing is shown and the callback never fires, so no reward.
        if(Advertisement.IsReady(zone)) {
            Advertisement.Show(zone, displayAdOptions);
        }
    }

    void AdCallbackhandler(ShowResult result){
        switch(result){
            case ShowResult.Finished:
                // Any finished placement other than "video" pays 200 coins, so the rewarded video
                // pays, and so does an empty or unknown zone passed to ShowAd.
                if(_placementID != "video") {
                    GameManager.Instance.MoneyEarned += 200;
                }
                break;
            case ShowResult.Skipped:
                // The ad did not finish due to the user skipping it. I should not reward the player
                break; 
            case ShowResult.Failed:
                // The ad failed to be shown. I shoud not reward the player
                break; 
        }
    }

    IEnumerator WaitForAd() {
        // Saves timeScale to restore it after the ad.
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;
 
        // Waits one frame so isShowing can turn true.
        yield return null;
 
        while(Advertisement.isShowing){
            yield return null;
        }
         
        Time.timeScale = currentTimeScale;
    }
}
