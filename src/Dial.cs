/*
 * Shows a yes/no dialog that offers a rewarded video for one of three rewards, chosen by the
 * number passed to Appear. While the dialog is up, the ball's collider is off and its press and
 * stopper flags are cleared every frame. Either answer hides the dialog and restores them. Only
 * "Yes" asks for the video, and only a finished view grants the reward. It does so by writing
 * PlayerPrefs and updating the Select or Game component it reaches through the public references.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class Dial : MonoBehaviour {

	public GameObject game;
	public GameObject ball;
	public GameObject select;
	public GameObject text;
	public GameObject YesBtn;
	public GameObject NoBtn;
	public Sprite Yes1;
	public Sprite Yes2;
	public Sprite No1;
	public Sprite No2;
	public int adIndex = 0;


	/// <summary>
	/// Index 1 shows the "market" text, 2 shows "market3" and 3 shows "market2". Any other value
	/// leaves the text as it was, but it is still stored and later grants nothing.
	/// </summary>
	public void Appear(int ad)
	{
		if (ball != null) {
			ball.GetComponent<SphereCollider>().enabled = false;
		}
		adIndex = ad;
		this.gameObject.SetActive (true);
		switch (ad) {
		case 1:
			text.GetComponent<Text> ().text = Localizator.GetTextValue ("market");
			break;
		case 2:
			text.GetComponent<Text> ().text = Localizator.GetTextValue ("market3");
			break;
		case 3:
			text.GetComponent<Text> ().text = Localizator.GetTextValue ("market2");
			break;
		}
		switch (adIndex) {
		case 1:
			break;
		case 2:
			break;
		case 3:
			break;
		}
	}

	/// <summary>
	/// Update runs only while the dialog object is active, so the ball stays held until YesUp or
	/// NoUp hides it.
	/// </summary>
	void Update()
	{
		if (ball != null) {
			ball.GetComponent<BallScript>().press = false;
			ball.GetComponent<BallScript>().stopper = false;
		}
	}

	public void YesUp()
	{
		YesBtn.GetComponent<Image> ().sprite = Yes2;
		this.gameObject.SetActive (false);
		switch (adIndex) {
		case 1:
			break;
		case 2:
			break;
		case 3:
			break;
		}
		ShowAd ();
		if (ball != null) {
			ball.GetComponent<BallScript>().stopper = true;
			ball.GetComponent<SphereCollider>().enabled = true;
		}
	}
	public void NoUp()
	{
		this.gameObject.SetActive (false);
		if (ball != null) {
			ball.GetComponent<BallScript>().stopper = true;
			ball.GetComponent<SphereCollider>().enabled = true;
		}
		switch (adIndex) {
		case 1:
			break;
		case 2:
			break;
		case 3:
			break;
		}
	}
	public void YesDown()
	{
		ADS.countADS++;
		YesBtn.GetComponent<Image> ().sprite = Yes1;
	}
	public void NoDown()
	{
		ADS.countADS++;
	}

	/// <summary>
	/// If no video is ready, nothing is shown and no callback arrives, so no reward is granted even
	/// though the dialog has already closed.
	/// </summary>
	public void ShowAd()
	{
		if (Advertisement.IsReady ("rewardedVideo")) {
			ShowOptions options = new ShowOptions {
				resultCallback = HandleShowResult
			};
			Advertisement.Show ("rewardedVideo", options);
			switch (adIndex) {
			case 1:
				break;
			case 2:
				break;
			case 3:
				break;
			}
		}
	}
	/// <summary>
	/// Skipped and failed views grant nothing. Index 1 opens level 2 and sets "dzen" to 30. Index 2
	/// opens the fifth ball. Index 3 refills dzen to MaxDzen, zeroes the Game timer and redraws its
	/// bar.
	/// </summary>
	void HandleShowResult(ShowResult result)
	{
		switch (result) {
		case ShowResult.Finished:
			if (adIndex == 1) {
				PlayerPrefs.SetInt ("isOpen2", 1);
				select.GetComponent<Select> ().isOpen2 = true;
				PlayerPrefs.SetInt ("dzen", 30);
				select.GetComponent<Select>().Med.GetComponent<Image>().sprite = select.GetComponent<Select>().Med1;
			}
			if (adIndex == 2) {
				PlayerPrefs.SetInt ("isOpen5", 1);
				game.GetComponent<Game> ().isOpen5 = true;
				game.GetComponent<Game> ().Ball5.GetComponent<Image>().sprite = game.GetComponent<Game> ().Ball5Up;
			}
			if (adIndex == 3) {
				game.GetComponent<Game> ().dzen = game.GetComponent<Game> ().MaxDzen;
				game.GetComponent<Game> ().timer = 0f;
				PlayerPrefs.SetFloat ("timer2",game.GetComponent<Game> ().timer);
				PlayerPrefs.SetInt ("dzen", game.GetComponent<Game> ().dzen);
				game.GetComponent<Game> ().BarControl (game.GetComponent<Game> ().Bar, game.GetComponent<Game> ().MaxDzen, game.GetComponent<Game> ().dzen);
			}
			break;
		case ShowResult.Failed:
			break;
		case ShowResult.Skipped:
			break;
		}
	}
}
