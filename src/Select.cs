/*
 * Runs the level-select screen for three levels. Level 1 is always selectable. Level 2 opens when
 * a rewarded video offered through the Dial dialog finishes. Level 3 opens after limitTime
 * seconds, which is 259200 or three days. That countdown is anchored to a "LaunchDate" string in
 * PlayerPrefs, rebuilt on start and on resume, and advanced and drawn each frame in Update.
 * Unlocks persist as "isOpen2" and "isOpen3", and opening level 3 also sets "dzen" to 40. When
 * Next is released, the chosen gameMode is saved as "gameMode" before moving to the Game scene
 * through ADS.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;


public class Select : MonoBehaviour 
{
	public GameObject canvas;

	public GameObject Easy;
	public GameObject Med;
	public GameObject Hard;
	public GameObject TextOpen;
	public GameObject TextTimer;
	public GameObject BackBtn;
	public GameObject Next;

	public Sprite BackUp;
	public Sprite BackDown;
	public Sprite NextUp;
	public Sprite NextDown;
	public Sprite Easy1;
	public Sprite Easy2;
	public Sprite Easy3;
	public Sprite Med1;
	public Sprite Med2;
	public Sprite Med3;
	public Sprite MedLock;
	public Sprite Hard1;
	public Sprite Hard2;
	public Sprite Hard3;
	public Sprite HardLock;

	public GameObject dialog;

	/// <summary>
	/// Holds 1, 2 or 3, for the level that Next passes on.
	/// </summary>
	public int gameMode = 1;
	private string savedDate;
	private DateTime launchDate;
	public float timer;
	public float limitTime = 259200f;
	public bool isOpen2 = false;
	public bool isOpen3 = false;


	void Start()
	{
		canvas.GetComponent<CanvasScaler>().scaleFactor = 1f * (Screen.height / 1280f);

		if (PlayerPrefs.GetInt ("isOpen2", 0) == 1) {
			isOpen2 = true;
		}
		if (PlayerPrefs.GetInt ("isOpen3", 0) == 1) {
			isOpen3 = true;
		}

		savedDate = PlayerPrefs.GetString("LaunchDate", string.Empty);
		// On first run, or when the stored date no longer reads, the current time is stored, and the
		// level 3 countdown starts from it.
		if (savedDate.Equals(string.Empty) || !DateTime.TryParse(savedDate, out launchDate))
			{
			savedDate = System.DateTime.Now.ToString();
				PlayerPrefs.SetString("LaunchDate", savedDate);
			}

		// The date is parsed again because a failed parse above leaves launchDate at its default
		// value.
		DateTime.TryParse(savedDate, out launchDate);
		// Adding the parts gives the whole elapsed seconds: 1 day 2 hours 3 minutes 4 seconds
		// becomes 86400 + 7200 + 180 + 4 = 93784.
		long fromStartupSecs = (long)(System.DateTime.Now - launchDate).Seconds + (long)(System.DateTime.Now - launchDate).Minutes * 60 + (long)(System.DateTime.Now - launchDate).Hours * 3600 + (long)(System.DateTime.Now - launchDate).Days * 86400;

		// Elapsed seconds are added to the field's starting value. The "timer" key is written here
		// but not read by this class.
		timer = timer + fromStartupSecs;
		PlayerPrefs.SetFloat ("timer", timer);

		// After the unlock LaunchDate is cleared, so the next start or resume stamps a fresh date.
		// With isOpen3 already set, that countdown no longer matters.
		if (isOpen3 == false && timer >= limitTime) {
			isOpen3 = true;
			PlayerPrefs.SetInt ("isOpen3", 1);
			PlayerPrefs.SetString ("LaunchDate", string.Empty);
			PlayerPrefs.SetInt ("dzen", 40);
		}
		if(isOpen2)
		{
			Med.GetComponent<Image>().sprite = Med1;
		}
		if(isOpen3)
		{
			TextOpen.SetActive (false);
			TextTimer.SetActive (false);
			Hard.GetComponent<Image> ().sprite = Hard1;
		}
	}

	void Update()
	{
		// Only the highest open level stays pressable: level 2 disables Easy, and level 3 disables
		// both Easy and Med.
		if(isOpen2)
		{
			Easy.GetComponent<Button> ().interactable = false;
		}
		if(isOpen3)
		{
			Easy.GetComponent<Button> ().interactable = false;
			Med.GetComponent<Button> ().interactable = false;
		}
		if (isOpen3 == false) {
			// Time.deltaTime keeps the countdown in real seconds while this screen is shown, and
			// the value is stored on every frame.
			timer += Time.deltaTime;
			PlayerPrefs.SetFloat ("timer", timer);
			// The countdown is drawn as DD:HH:MM:SS.
			TimeSpan t = TimeSpan.FromSeconds (limitTime - timer);
			string result = string.Format ("{0:D2}:{1:D2}:{2:D2}:{3:D2}", t.Days, t.Hours, t.Minutes, t.Seconds);
			TextTimer.GetComponent<Text> ().text = result;
			// Performs the same unlock as Start, but with a strict comparison, and also hides the
			// countdown at once.
			if (timer > limitTime) {
				isOpen3 = true;
				PlayerPrefs.SetInt ("isOpen3", 1);
				PlayerPrefs.SetString ("LaunchDate", string.Empty);
				PlayerPrefs.SetInt ("dzen", 40);
				TextOpen.SetActive (false);
				TextTimer.SetActive (false);
				Hard.GetComponent<Image> ().sprite = Hard1;
			}
		}
	}

	public void BackUpMet()
	{
		BackBtn.GetComponent<Image> ().sprite = BackUp;
		FindObjectOfType<ADS> ().ShowBack ("Startscreen");
	}
	public void BackDownMet()
	{
		BackBtn.GetComponent<Image> ().sprite = BackDown;
	}
	public void NextUpMet()
	{
		ADS.countADS++;
		Next.GetComponent<Image> ().sprite = NextUp;
		PlayerPrefs.SetInt ("gameMode", gameMode);
		FindObjectOfType<ADS> ().Show ("Game");
	}
	public void EasyUpMet()
	{
		if (isOpen2 == false && isOpen3 == false) {
			gameMode = 1;
			Easy.GetComponent<Image> ().sprite = Easy3;
			if(isOpen2)
			{
				Med.GetComponent<Image>().sprite = Med1;
			}
			if(isOpen3)
			{
				Hard.GetComponent<Image> ().sprite = Hard1;
			}
			Next.SetActive (true);
		}
	}
	/// <summary>
	/// With level 3 open this does nothing, and with level 2 open it selects mode 2. Otherwise it
	/// opens the dialog for reward 1, whose finished video sets isOpen2 and the Med sprite.
	/// </summary>
	public void MedUpMet()
	{
		if (isOpen3 == false) {
			if(isOpen2)
			{
				gameMode = 2;
				Easy.GetComponent<Image>().sprite = Easy1;
				if(isOpen2)
				{
					Med.GetComponent<Image>().sprite = Med3;
				}
				if(isOpen3)
				{
					Hard.GetComponent<Image> ().sprite = Hard1;
				}
				Next.SetActive (true);
			}
			else
			{
				dialog.GetComponent<Dial> ().Appear (1);
			}
		}
	}
	public void HardUpMet()
	{
		if (isOpen3) {
			gameMode = 3;
			Easy.GetComponent<Image> ().sprite = Easy1;
			if (isOpen2) {
				Med.GetComponent<Image> ().sprite = Med1;
			}
			if (isOpen3) {
				Hard.GetComponent<Image> ().sprite = Hard3;
			}
			Next.SetActive (true);
		}
	}
	public void NextDownMet()
	{
		ADS.countADS++;
		Next.GetComponent<Image> ().sprite = NextDown;
	}
	/// <summary>
	/// Press handlers only swap to the pressed sprite on levels the matching release handler would
	/// accept. HardDownMet still counts the tap while level 3 is locked.
	/// </summary>
	public void EasyDownMet()
	{
		if (isOpen2 == false && isOpen3 == false) {
			ADS.countADS++;
			Easy.GetComponent<Image> ().sprite = Easy2;
		}
	}
	public void MedDownMet()
	{
		if (isOpen3 == false) {
			ADS.countADS++;
			if (isOpen2) {
				Med.GetComponent<Image> ().sprite = Med2;
			}
		}
	}
	public void HardDownMet()
	{
		ADS.countADS++;
		if (isOpen3) {
			Hard.GetComponent<Image> ().sprite = Hard2;
		}
	}

	void LateUpdate()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			FindObjectOfType<ADS> ().ShowBack ("Startscreen");
		}

	}

	/// <summary>
	/// While the countdown runs, it saves progress and makes sure a LaunchDate exists, so time
	/// spent away counts on the next start.
	/// </summary>
	void OnApplicationQuit()
	{
		if (timer < limitTime) {
			PlayerPrefs.SetFloat ("timer", timer);
			savedDate = PlayerPrefs.GetString ("LaunchDate", string.Empty);
			if (savedDate.Equals (string.Empty)) {
				savedDate = System.DateTime.Now.ToString ();
				PlayerPrefs.SetString ("LaunchDate", savedDate);
			}
		}
	}
	/// <summary>
	/// Pausing takes the same path as quitting.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus) {
			OnApplicationQuit ();
		} else {
			savedDate = PlayerPrefs.GetString ("LaunchDate", string.Empty);
			if (savedDate.Equals (string.Empty) || !DateTime.TryParse (savedDate, out launchDate)) {
				savedDate = System.DateTime.Now.ToString ();
				PlayerPrefs.SetString ("LaunchDate", savedDate);
			}

			DateTime.TryParse (savedDate, out launchDate);
			long fromStartupSecs = (long)(System.DateTime.Now - launchDate).Seconds + (long)(System.DateTime.Now - launchDate).Minutes * 60 + (long)(System.DateTime.Now - launchDate).Hours * 3600 + (long)(System.DateTime.Now - launchDate).Days * 86400;
			// On resume the timer is not accumulated but rebuilt from LaunchDate alone: a date
			// stamped two hours earlier gives 7200.
			timer = 0;
			timer = timer + fromStartupSecs;
			PlayerPrefs.SetFloat ("timer", timer);
			if (timer >= limitTime) {
				isOpen3 = true;
				PlayerPrefs.SetInt ("isOpen3", 1);
				PlayerPrefs.SetString ("LaunchDate", string.Empty);
				PlayerPrefs.SetInt ("dzen", 40);
			}
			if (isOpen2) {
				Med.GetComponent<Image> ().sprite = Med1;
			}
			if (isOpen3) {
				TextOpen.SetActive (false);
				TextTimer.SetActive (false);
				Hard.GetComponent<Image> ().sprite = Hard1;
			}
		}
	}
}
