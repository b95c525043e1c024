/*
 * Drives the start screen: a three-entry carousel stepped with up and down buttons, a sound toggle
 * kept in PlayerPrefs, and Escape to quit. Press handlers, whose names end in 1, only swap a
 * button sprite, while release handlers, ending in 2, act. The carousel index picks what Play2
 * does: 1 goes to the "Choice" scene through ADS.Show, 2 opens an external page, and 3 shows the
 * rating window. Most taps also increment the shared ADS.countADS.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class MenuControl : MonoBehaviour {


	public GameObject canvas;
	public GameObject RateWindow;
	public GameObject soundBtn;

	public GameObject btnUp;
	public Sprite btnUp1;
	public Sprite btnUp2;

	public GameObject btnDown;
	public Sprite btnDown1;
	public Sprite btnDown2;

	public GameObject btnStart;
	public Sprite btnStart1;
	public Sprite btnStart2;

	public GameObject startText;
	public GameObject background;

	public int index = 1;




	void Start()
	{
		NorvaRixAdsIcon.Show ();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		// "sounds" defaults to 1, so a fresh install starts with sound on.
		if (PlayerPrefs.GetInt ("sounds", 1) == 1) {
			soundBtn.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("btn_sound_on");
		} else {
			soundBtn.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("btn_sound_off");
		}
		// The canvas is scaled against a 1280-pixel reference height, so a 1920-pixel-tall screen
		// gives a factor of 1.5.
		canvas.GetComponent<CanvasScaler>().scaleFactor = 1f * (Screen.height / 1280f);
		startText.GetComponent<Text> ().text = Localizator.GetTextValue ("start");
		background.GetComponent<Image> ().sprite = Localizator.GetSpriteValue ("background");
	}

	public void Sound()
	{
		ADS.countADS++;
		// Flips the stored flag and mutes or unmutes to match. The lookups need an object named
		// "MusicObject" with at least two AudioSources and one named "Sounds", or they throw.
		if (PlayerPrefs.GetInt ("sounds", 1) == 1) {
			PlayerPrefs.SetInt ("sounds", 0);
			soundBtn.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("btn_sound_off");
			AudioSource[] MusicSources = GameObject.Find ("MusicObject").GetComponents<AudioSource>();
			MusicSources[0].mute = true;
			MusicSources[1].mute = true;
			AudioSource sounds = GameObject.Find ("Sounds").GetComponent<AudioSource> ();
			sounds.mute = true;

		} else {
			PlayerPrefs.SetInt ("sounds", 1);
			soundBtn.GetComponent<Image> ().sprite = Resources.Load<Sprite> ("btn_sound_on");
			AudioSource[] MusicSources = GameObject.Find ("MusicObject").GetComponents<AudioSource>();
			MusicSources[0].mute = false;
			MusicSources[1].mute = false;
			AudioSource sounds = GameObject.Find ("Sounds").GetComponent<AudioSource> ();
			sounds.mute = false;
		}
	}
	public void Play1()
	{
		btnStart.GetComponent<Image> ().sprite = btnStart1;
	}
	public void Play2()
	{
		btnStart.GetComponent<Image> ().sprite = btnStart2;
		if (index == 1)
		{
			FindObjectOfType<ADS>().Show ("Choice");
		}
		if(index == 2)
		{
			ADS.countADS++;
			Application.OpenURL ("https://play.google.com/store/apps/dev?id=DEVELOPER_ID");
		}
		if(index == 3)
		{
			ADS.countADS++;
			RateWindow.SetActive (true);
		}
	}
	public void VK()
	{
		ADS.countADS++;
		Application.OpenURL ("https://vk.com/topic-GROUP_ID_TOPIC_ID");
	}
	public void Up1()
	{
		btnUp.GetComponent<Image> ().sprite = btnUp1;
	}
	public void Up2()
	{
		ADS.countADS++;
		btnUp.GetComponent<Image> ().sprite = btnUp2;
		// The index cycles 1, 2, 3 and wraps back to 1; the label is then relocalized to match the
		// new entry.
		index++;
		if(index > 3)
		{
			index = 1;
		}
		if(index == 1)
		{
			startText.GetComponent<Text>().text = Localizator.GetTextValue("start");
		}
		if(index == 2)
		{
			startText.GetComponent<Text>().text = Localizator.GetTextValue("more");
		}
		if(index == 3)
		{
			startText.GetComponent<Text>().text = Localizator.GetTextValue("rate");
		}
		startText.GetComponent<Animator>().Play("Up");
	}
	public void Down1()
	{
		btnDown.GetComponent<Image> ().sprite = btnDown1;
	}
	public void Down2()
	{
		ADS.countADS++;
		btnDown.GetComponent<Image> ().sprite = btnDown2;
		// Steps the other way, so from 1 it wraps to 3.
		index--;
		if(index < 1)
		{
			index = 3;
		}
		if(index == 1)
		{
			startText.GetComponent<Text>().text = Localizator.GetTextValue("start");
		}
		if(index == 2)
		{
			startText.GetComponent<Text>().text = Localizator.GetTextValue("more");
		}
		if(index == 3)
		{
			startText.GetComponent<Text>().text = Localizator.GetTextValue("rate");
		}
		startText.GetComponent<Animator>().Play("Down");
	}
	void LateUpdate()
	{
		// Unity also reports the Android back button as Escape, so either one closes the app from
		// this screen.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit ();
		}

	}
	void OnDestroy()
	{
	}
}
