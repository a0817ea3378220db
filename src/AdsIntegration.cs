/*
 * Initializes Unity Ads with the inspector game id on Awake and shows the rewardedVideo placement
 * on request. A reward is paid only when playback finishes: mode "spinner" calls FreeSpin on the
 * Spin component of the object passed to SetTempObj, and mode "freeGold" adds 500 coins and
 * refreshes the menu coin labels.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsIntegration : MonoBehaviour {
	public string gameId;
	[HideInInspector]
	public GameObject tempObj;
	private string status;

	void Awake () {
		Advertisement.Initialize (gameId);
	}

	public void SetTempObj(GameObject obj) {
		tempObj = obj;
	}

	public void ShowRewardedVideo (string mode) {
		// The mode is stored for HandleShowResult, which runs later; a second call before the
		// first result arrives replaces it.
		status = mode;
		ShowOptions options = new ShowOptions ();
		options.resultCallback = HandleShowResult;
		Advertisement.Show ("rewardedVideo", options);
	}

	void HandleShowResult (ShowResult result) {
		if (result == ShowResult.Finished) {
			Debug.Log ("Video completed - Offer a reward to the player");
			if (status == "spinner") {
				tempObj.GetComponent<Spin>().FreeSpin();
			} else if(status == "freeGold") {
				GSL.gsl.IncreaseCoins(500);
				MainMenuScript.instance.RefreshCoins();
			}
		} else if (result == ShowResult.Skipped) {
			Debug.LogWarning ("Video was skipped - Do NOT reward the player");
		} else if (result == ShowResult.Failed) {
			Debug.LogError ("Video failed to show");
		}
	}
}
