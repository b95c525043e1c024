/*
 * Runs the choice screen. It picks creature, item and phenomenon variants, sweeps a circle between
 * 0 and -120 degrees, and keeps an energy pool that each play spends. Energy regrows by EnergyInc
 * every limitTime seconds while the screen runs. For time away it regrows by one point per
 * restoreTime seconds, counted from "LaunchDate" in PlayerPrefs, the same key the level-select
 * screen uses for its countdown. LaunchDate is restamped after each offline gain so no interval
 * pays twice, and it is cleared when the pool is full. Play stores the choices and loads the Game
 * scene only if Decrease can take EnergyDec.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class SelectControl : MonoBehaviour {

	public GameObject canvas;
	public GameObject Bar;
	public GameObject Creature;
	public GameObject Item;
	public GameObject Phenomenon;
	public GameObject Circle;

	public Sprite Creature1; 
	public Sprite Creature2;
	public Sprite Item1;
	public Sprite Item2;
	public Sprite Phenomenon1;
	public Sprite Phenomenon2;

	/// <summary>
	/// The defaults are a cap of 100 and a cost of 10 per play. Regrowth is 1 point per 60 seconds
	/// on screen and 1 point per restoreTime seconds away.
	/// </summary>
	public int MaxEnergy = 100;
	public int EnergyDec = 10;
	public int EnergyInc = 1;
	public int energy = 0;
	public int restoreTime = 60;

	public float rotateSpeed = 5;
	public bool isRotated;
	public bool rotate;
	public float rotationY=0;

	public int CreatureID = 1;
	public int ItemID = 1;
	public int PhenomenonID = 1;
	public int gameMode = 1;

	public int limitTime = 60;
	private string savedDate;
	private DateTime launchDate;
	public float timer;


	void Start()
	{
		energy = MaxEnergy;
		canvas.GetComponent<CanvasScaler>().scaleFactor = 1f * (Screen.height / 1280f);
		// The stored value overrides the line above, so MaxEnergy only serves as the default on a
		// first run.
		energy = PlayerPrefs.GetInt ("energy", MaxEnergy);

		savedDate = PlayerPrefs.GetString("LaunchDate", string.Empty);
		if (savedDate.Equals(string.Empty))
		{
			savedDate = System.DateTime.Now.ToString();
			PlayerPrefs.SetString("LaunchDate", savedDate);
		}
		// A date that does not read, or one ahead of the clock, counts as no time away.
		if (!DateTime.TryParse(savedDate, out launchDate) || launchDate > System.DateTime.Now)
			launchDate = System.DateTime.Now;
		// Summing the span's parts gives whole elapsed seconds. A date ahead of the clock was
		// already replaced above, so the sum is never negative.
		long fromStartupSecs = (long)(System.DateTime.Now - launchDate).Seconds + (long)(System.DateTime.Now - launchDate).Minutes * 60 + (long)(System.DateTime.Now - launchDate).Hours * 3600 + (long)(System.DateTime.Now - launchDate).Days * 86400;

		// Integer division drops the remainder: 25 minutes away is 1500 seconds, and 1500 / 60
		// gives 25 points, while 59 seconds give none.
		energy = energy + (int)(fromStartupSecs/restoreTime);
		savedDate = System.DateTime.Now.ToString();
		PlayerPrefs.SetString("LaunchDate", savedDate);
		// At the cap LaunchDate is cleared, so time spent away while full is not banked.
		if (energy >= MaxEnergy) {
			energy = MaxEnergy;
			PlayerPrefs.SetString ("LaunchDate", string.Empty);
		}

		PlayerPrefs.SetInt ("energy", energy);
		BarControl (Bar, MaxEnergy, energy);
	}

	void Update()
	{
		// The rotate flag starts a sweep, and isRotated records which end the circle sits at, so
		// each sweep heads for the other end.
		if (rotate == true) {
			if (isRotated) {
				RotateCircleRight ();
			} else {
				RotateCircleLeft ();
			}
		}
		// This timer is the on-screen regrowth clock and restarts at 0 after each payout.
		timer += Time.deltaTime;
		if (timer > limitTime) {
			timer = 0;
			energy = energy + EnergyInc;
			if(energy > MaxEnergy)
			{
				energy = MaxEnergy;
			}
			PlayerPrefs.SetInt ("energy", energy);
			// The paid time ends now, so the offline gain counts only from here; a full bar clears
			// LaunchDate as in Start.
			PlayerPrefs.SetString ("LaunchDate", energy < MaxEnergy ? System.DateTime.Now.ToString () : string.Empty);
			BarControl (Bar, MaxEnergy, energy);
		}
	}

	public void Achieve()
	{
		ADS.countADS++;
	}
	public void Back()
	{
		SceneManager.LoadScene ("Startscreen");
	}
	public void Play()
	{
		ADS.countADS++;
		SetGameMode ();
		if (Decrease () == true) {
			SceneManager.LoadScene ("Game");
		}
	}
	public void CreatureSelect()
	{
		ADS.countADS++;
		CreatureID++;
		if (CreatureID > 2)
		{
			CreatureID = 1;
		}
		switch (CreatureID) 
		{
		case 1:
			Creature.GetComponent<Image>().sprite = Creature1;
			break;
		case 2:
			Creature.GetComponent<Image>().sprite = Creature2;
			break;
		}
	}
	public void PhenomenonSelect()
	{
		ADS.countADS++;
		PhenomenonID++;
		if (PhenomenonID > 2)
		{
			PhenomenonID = 1;
		}
		switch (PhenomenonID) 
		{
		case 1:
			Phenomenon.GetComponent<Image>().sprite = Phenomenon1;
			break;
		case 2:
			Phenomenon.GetComponent<Image>().sprite = Phenomenon2;
			break;
		}
	}
	public void ItemSelect()
	{
		ADS.countADS++;
		ItemID++;
		if (ItemID > 2)
		{
			ItemID = 1;
		}
		switch (ItemID) 
		{
		case 1:
			Item.GetComponent<Image>().sprite = Item1;
			break;
		case 2:
			Item.GetComponent<Image>().sprite = Item2;
			break;
		}
	}
	/// <summary>
	/// Clamps value into 0..max, then writes "value/max" into the child "Count" and the fraction
	/// into the fill of child "Scale". For example, 35 of 100 gives "35/100" and 0.35.
	/// </summary>
	public void BarControl(GameObject bar, int max, int value)
	{
		if (value > max) 
		{
			value = max;
		}
		if (value < 0) 
		{
			value = 0;
		}
		GameObject Count = bar.transform.Find ("Count").gameObject;
		GameObject Scale = bar.transform.Find ("Scale").gameObject;
		if (Count != null) 
		{
			Count.GetComponent<Text> ().text = value.ToString()+"/" + max;
		}
		if (Scale != null)
		{
			Scale.GetComponent<Image>().fillAmount = (float)value / max;
		}
	}
	/// <summary>
	/// Moves rotateSpeed degrees per frame, scaled by timeScale but not by frame time. With a speed
	/// of 5 it takes 25 frames to pass -120, where it is clamped and the sweep ends with isRotated
	/// set.
	/// </summary>
	private void RotateCircleLeft()
	{
		rotationY -= rotateSpeed*Time.timeScale;
		Circle.GetComponent<RectTransform> ().rotation = Quaternion.AngleAxis((int)rotationY, Vector3.back);
		if (rotationY < -120) 
		{
			rotationY = -120;
			isRotated = true;
			rotate = false;
			Circle.GetComponent<RectTransform> ().rotation = Quaternion.AngleAxis((int)rotationY, Vector3.back);
		}
	}
	/// <summary>
	/// Mirrors the left sweep, stopping at 0 with isRotated cleared.
	/// </summary>
	private void RotateCircleRight()
	{
		rotationY += rotateSpeed*Time.timeScale;
		Circle.GetComponent<RectTransform> ().rotation = Quaternion.AngleAxis((int)rotationY, Vector3.back);
		if (rotationY > 0) 
		{
			rotationY = 0;
			isRotated = false;
			rotate = false;
			Circle.GetComponent<RectTransform> ().rotation = Quaternion.AngleAxis((int)rotationY, Vector3.back);
		}
	}

	/// <summary>
	/// isRotated is stored as the string "True" or "False".
	/// </summary>
	private void SetGameMode()
	{
		PlayerPrefs.SetInt ("CreatureID", CreatureID);
		PlayerPrefs.SetInt ("ItemID", ItemID);
		PlayerPrefs.SetInt ("PhenomenonID", PhenomenonID);
		PlayerPrefs.SetString ("isRotated", isRotated.ToString());
	}
	void LateUpdate()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Back ();
		}

	}
	/// <summary>
	/// Spends only when the whole cost is available. Energy 5 against a cost of 10 stays at 5 and
	/// returns false, so Play stays on this screen.
	/// </summary>
	bool Decrease()
	{
		bool ret = false;
		if (energy >= EnergyDec) {
			energy = energy - EnergyDec;
			PlayerPrefs.SetInt ("energy", energy);
			ret = true;
			BarControl (Bar, MaxEnergy, energy);
		}
		return ret;
	}
	/// <summary>
	/// Only a pool below the cap gets a LaunchDate, and an existing stamp is kept, so away time
	/// counts from the earlier of the two.
	/// </summary>
	void OnApplicationQuit()
	{
		if (energy < MaxEnergy)
		{
			PlayerPrefs.SetInt ("energy", energy);
			savedDate = PlayerPrefs.GetString ("LaunchDate", string.Empty);
			if (savedDate.Equals (string.Empty)) {
				savedDate = System.DateTime.Now.ToString ();
				PlayerPrefs.SetString ("LaunchDate", savedDate);
			}
		}
	}
	/// <summary>
	/// Resuming repeats Start's offline gain, restamp and cap.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus) {
			OnApplicationQuit ();
		} else {
			savedDate = PlayerPrefs.GetString ("LaunchDate", string.Empty);
			if (savedDate.Equals (string.Empty)) {
				savedDate = System.DateTime.Now.ToString ();
				PlayerPrefs.SetString ("LaunchDate", savedDate);
			}
			if (!DateTime.TryParse (savedDate, out launchDate) || launchDate > System.DateTime.Now)
				launchDate = System.DateTime.Now;
			long fromStartupSecs = (long)(System.DateTime.Now - launchDate).Seconds + (long)(System.DateTime.Now - launchDate).Minutes * 60 + (long)(System.DateTime.Now - launchDate).Hours * 3600 + (long)(System.DateTime.Now - launchDate).Days * 86400;

			energy = energy + (int)(fromStartupSecs / restoreTime);

			savedDate = System.DateTime.Now.ToString ();
			PlayerPrefs.SetString ("LaunchDate", savedDate);
			if (energy >= MaxEnergy) {
				energy = MaxEnergy;
				PlayerPrefs.SetString ("LaunchDate", string.Empty);
			}

			PlayerPrefs.SetInt ("energy", energy);
			BarControl (Bar, MaxEnergy, energy);
		}
	}
}
