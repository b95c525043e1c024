/*
 * Shows the rate prompt once both static counters reach 2 and key "rateWindow" is still "not
 * shown". Each check that passes resets both counters, even when the prompt stays hidden.
 * EnterCounter starts at 2. Yes and No mark the prompt as shown for good, Yes also opens the store
 * page for Application.identifier, and Later only hides it.
 */
using UnityEngine;

public class RatePanel : MonoBehaviour {

	public static int BallPressed = 0;
	public static int EnterCounter = 2;
	public void ClosePanel(){
		gameObject.SetActive (false);
	}
	public void AppearPanel(){
		if (EnterCounter >= 2 && BallPressed >= 2) {

			if (PlayerPrefs.GetString ("rateWindow", "not shown").Equals ("not shown")) {
				gameObject.SetActive (true);
			} else {
			}
			BallPressed = 0;
			EnterCounter = 0;
			PlayerPrefs.SetInt ("RatePanel.BallPressed", BallPressed);
			PlayerPrefs.SetInt ("RatePanel.EnterCounter", EnterCounter);
		}
	}
	public void No(){
		gameObject.SetActive (false);
		ADS.countADS++;
		PlayerPrefs.SetString ("rateWindow", "shown");
	}
	public void Later(){
		ADS.countADS++;
		gameObject.SetActive (false);
	}
	public void Yes(){
		gameObject.SetActive (false);
		ADS.countADS++;
		PlayerPrefs.SetString ("rateWindow", "shown");
		Application.OpenURL ("https://play.google.com/store/apps/details?id=" + Application.identifier);
	}
	public static void AddBallTap(){
		BallPressed++;
		PlayerPrefs.SetInt ("RatePanel.BallPressed", BallPressed);
	}
	public static void AddEnterCount(){
		EnterCounter++;
		PlayerPrefs.SetInt ("RatePanel.EnterCounter", EnterCounter);
	}
}
