using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class DisplayAd : MonoBehaviour {
	
	public string gameId = "YOUR_UNITY_ADS_GAME_ID";

	public void ShowAd(){
		// Initialization runs on every call, before waiting for an ad.
		Advertisement.Initialize (gameId, false);
		// A wait left from an earlier call is dropped, so one ad follows however many calls came
		// before it was ready.
		StopAllCoroutines();
		StartCoroutine(ShowWhenReady());		
	}

	private IEnumerator ShowWhenReady(){
		// Polls once per frame and never times out if no ad becomes ready.
		while(!Advertisement.IsReady()){
			yield return null;
		}
		Advertisement.Show();
	}
}
