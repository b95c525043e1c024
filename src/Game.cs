/*
 * Runs a main screen built around a resource, dzen, capped at MaxDzen. Each successful Decrease
 * spends dzenDec, Update returns dzenInc every limitTime seconds, and time spent away is credited
 * at one unit per restoreTime seconds. That credit uses a time string under PlayerPrefs key
 * "LaunchDate2", written on quit or pause and read back in Start or on resume. Presses counted in
 * Decrease go through StartConditionsPress, which fades in and unlocks ball buttons 2 to 4. The
 * Ball*UpMet handlers then switch ballIndex and the button sprites. BarControl draws every
 * progress bar as a "value/max" label plus an image fill.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Game : MonoBehaviour
{

    public GameObject canvas;
    public GameObject Rate;
    public GameObject SideBar;
    public GameObject Bar;
    public GameObject Ball1;
    public GameObject Ball2;
    public GameObject Ball3;
    public GameObject Ball4;
    public GameObject Ball5;

	public GameObject BallBar1;
	public GameObject BallBar2;
	public GameObject BallBar3;
	public GameObject BallBar4;
	public GameObject BallBar5;

    public GameObject Sound;
	public GameObject SoundText;
    public GameObject Back;
    public GameObject AdBtn;
    public GameObject timerText;
    public GameObject BallPart1;
	public GameObject BallPart2;
	public GameObject BallPart1OneMore;
	public GameObject BallPart2OneMore;
	public GameObject Ball;
	public GameObject Dial;
    public GameObject BallControl;

    public Sprite BackUp;
    public Sprite BackDown;
    public Sprite AdUp;
    public Sprite AdDown;
    public Sprite Ball1Up;
    public Sprite Ball1Down;
    public Sprite Ball1Select;
    public Sprite Ball2Up;
    public Sprite Ball2Down;
    public Sprite Ball2Select;
    public Sprite Ball3Up;
    public Sprite Ball3Down;
    public Sprite Ball3Select;
    public Sprite Ball4Up;
    public Sprite Ball4Down;
    public Sprite Ball4Select;
    public Sprite Ball5Up;
    public Sprite Ball5Down;
    public Sprite Ball5Select;
    public Sprite Ball5Lock;
	public Sprite SoundUp;
	public Sprite SoundDown;
	public Color colorStart = Color.red;
	public Color colorEnd = Color.green;

	public Color color1 = Color.blue;
	public Color color2 = Color.cyan;
	public Color color3 = Color.gray;
	public Color color4 =Color.yellow;
	public Color color5 = Color.magenta;
	public Color color6 = Color.red;
	public Color color7 = Color.green;
    public Material mat1;
	public Material mat2;
	public Material mat3;
	public Material mat4;
	public Material mat1bub;
	public Material mat2bub;
	public Material mat3bub;
	public Material mat4bub;
    public Material diff;
	public float timerGenerateNewIn = 1;

    public AudioClip sound1;
	public AudioClip sound2;
	public AudioSource aud;
    #region Control

    /// <summary>
    /// Start overwrites this through StartConditionsGameMode for game modes 1 to 3, so the
    /// inspector value only holds for other modes.
    /// </summary>
    public int MaxDzen = 100;
    public int dzenDec = 5;
    public int dzenInc = 1;
    /// <summary>
    /// Seconds per unit credited for time spent away, used in Start and on resume.
    /// </summary>
    public int restoreTime = 60;
    /// <summary>
    /// Seconds per unit while running; also sets the countdown shown in timerText.
    /// </summary>
    public int limitTime = 60;

    public int dzen;
    /// <summary>
    /// Seconds built up toward the next unit, kept under PlayerPrefs key "timer2".
    /// </summary>
    public float timer;
    public int  soundIndex = 1;
    public int  ballIndex = 1;
	public float throwForce;
    /// <summary>
    /// An empty string means no refill clock is running; Decrease starts one, and reaching MaxDzen
    /// clears it.
    /// </summary>
    string savedDate;
    DateTime launchDate;

    #endregion

    #region Condition of open

    public bool isOpen2;
    public bool isOpen3;
    public bool isOpen4;
    public bool isOpen5;
    public int gameMode;
    public bool panelShow;

    /// <summary>
    /// Lifetime count of presses that count toward unlocks, kept under key "countPress"; 5, 10 and
    /// 15 unlock balls 2, 3 and 4.
    /// </summary>
    public int countPress;

	#endregion
	public bool startChange;
	public float duration = 1.0f;
	public float timerGenerateNew;
	public int fibeIndexer;
	/// <summary>
	/// While true, Decrease spends nothing and returns false.
	/// </summary>
	public bool block;
    void Start()
    {
 
        // Counts this launch toward the rate prompt in RatePanel.
        RatePanel.AddEnterCount();
        gameMode = PlayerPrefs.GetInt("gameMode", 1);
        countPress = PlayerPrefs.GetInt("countPress", 0);

        // The fallback is the field's current value, so a first launch starts from the inspector
        // value.
        timer = PlayerPrefs.GetFloat("timer2", timer);

        if (PlayerPrefs.GetInt("isOpen5", 0) == 1)
        {
            isOpen5 = true;
        }
        // Must run before dzen is set, because it sets MaxDzen, which is the fallback for the
        // saved dzen below.
        StartConditionsGameMode();

        StartConditionsPress();
        dzen = MaxDzen;
        // Scales the canvas to a 1280-pixel reference height; a 1920-pixel screen gives a factor
        // of 1.5.
        canvas.GetComponent<CanvasScaler>().scaleFactor = 1.0f * (Screen.height / 1280f);

        // With nothing saved, dzen stays at MaxDzen, so a first launch starts full.
        dzen = PlayerPrefs.GetInt("dzen", dzen);
        savedDate = PlayerPrefs.GetString("LaunchDate2", string.Empty);
        if (!savedDate.Equals(string.Empty))
        {
            // A date that does not read, e.g. in another culture's format, or one ahead of the
            // clock counts as no time away.
            if (!DateTime.TryParse(savedDate, out launchDate) || launchDate > DateTime.Now)
                launchDate = DateTime.Now;
            // Adds the parts of the elapsed span into seconds, e.g. 1 day 2 h 3 min 4 s gives
            // 86400 + 7200 + 180 + 4 = 93784.
            long secondsAway =
                (DateTime.Now - launchDate).Seconds +
                (DateTime.Now - launchDate).Minutes * 60 +
                (DateTime.Now - launchDate).Hours * 3600 +
                (DateTime.Now - launchDate).Days * 60 * 60 * 24;
            Debug.Log("dzen " + dzen);
            Debug.Log("sec " + secondsAway);
            Debug.Log("timer 1 " + timer);
            Debug.Log("1 energ: " + launchDate);
            Debug.Log("2 energ: " + DateTime.Now);

            print("Secs since last launch energ:" + secondsAway);


            // Integer division drops partial units: 93784 s at restoreTime 60 adds 1563, and the
            // clamp below caps the result.
            dzen = dzen + (int)(secondsAway / restoreTime);
            timer += (DateTime.Now - launchDate).Seconds;
            PlayerPrefs.SetFloat("timer2", timer);
            Debug.Log("timer 2 " + timer);
            // Restamping the clock to now keeps this elapsed time from being credited again on the
            // next launch.
            savedDate = DateTime.Now.ToString();
            PlayerPrefs.SetString("LaunchDate2", savedDate);
         
            // Once full, the clock and timer are cleared, so no countdown or credit runs until
            // Decrease starts a new clock.
            if (dzen >= MaxDzen)
            {
                dzen = MaxDzen;
                PlayerPrefs.SetString("LaunchDate2", string.Empty);
                savedDate = string.Empty;
                timer = 0;
                PlayerPrefs.SetFloat("timer2", 0);
            }
            PlayerPrefs.SetInt("dzen", dzen);
        
        }
		aud.clip = sound1;
		SoundText.GetComponent<Text>().text = Localizator.GetTextValue("sound") + soundIndex.ToString();
        if (isOpen5)
        {
			Ball5.GetComponent<Image>().sprite = Ball5Up;
        }

        // Draws the main bar from the restored value.
        BarControl(Bar, MaxDzen, dzen);
    }
    void Update()
    {
		// Checked every frame; RatePanel decides on its own counters whether to show itself.
		Rate.GetComponent<RatePanel>().AppearPanel ();
        // The ball's collider is off while any object tagged "Windows" exists, so taps on open
        // windows don't reach the ball.
        if (GameObject.FindGameObjectsWithTag("Windows").Length > 0)
        {
            BallControl.GetComponent<SphereCollider>().enabled = false;
        }
        else
        {
            BallControl.GetComponent<SphereCollider>().enabled = true;
        }


        // The timer runs only below the cap.
        if (dzen != MaxDzen)
        {
            timer += Time.deltaTime;
            PlayerPrefs.SetFloat("timer2", timer);
            // Time left until full: with MaxDzen 20, dzen 15, limitTime 60 and timer 10, it is 5 ×
            // 60 − 10 = 290 s, shown as "04:50".
            TimeSpan t = TimeSpan.FromSeconds(((MaxDzen - dzen) * limitTime) - timer);
            string answer = string.Format("{0:D2}:{1:D2}",
                            t.Minutes,
                            t.Seconds);
            timerText.GetComponent<Text>().text = answer;
            // Each time timer passes limitTime it restarts at 0 and one dzenInc is added, capped
            // at MaxDzen.
            if (timer > limitTime)
            {
                timer = 0;
                dzen += dzenInc;
                if (dzen > MaxDzen)
                    dzen = MaxDzen;
                PlayerPrefs.SetInt("dzen", dzen);
                BarControl(Bar, MaxDzen, dzen);
            }
        }

        if (dzen >= MaxDzen)
        {
            timerText.SetActive(false);
        }
        else
        {
            timerText.SetActive(true);
        }

        
    }
    void LateUpdate()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            // Escape saves the refill clock before ADS.ShowBack is called.
            OnApplicationQuit();
            FindObjectOfType<ADS>().ShowBack("Choice");
        }
    }
    public void BackUpMet()
    {
        // Like the other button handlers, bumps the static counter ADS.countADS.
        ADS.countADS++; 
        OnApplicationQuit();
        Back.GetComponent<Image>().sprite = BackUp;
        FindObjectOfType<ADS>().ShowBack("Choice");
    }
    public void BackDownMet()
    { 
        Back.GetComponent<Image>().sprite = BackDown;
    }
    public void AdUpMet()
    {
        
        ADS.countADS++;
        AdBtn.GetComponent<Image>().sprite = AdUp;
		Dial.GetComponent<Dial>().Appear(3);
    }
    public void AdDownMet()
    {
        AdBtn.GetComponent<Image>().sprite = AdDown;
    }
    #region Select
    /// <summary>
    /// Selects ball 1, which is always available. Every unlocked button goes back to its Up sprite,
    /// while locked buttons keep theirs.
    /// </summary>
    public void Ball1UpMet()
    {
        ADS.countADS++;
		Ball1.GetComponent<Image>().sprite = Ball1Select;
		startChange = false;
		Ball.GetComponent<Animator> ().Play ("ball1idle");
        ballIndex = 1;
        if (isOpen2)
        {
			Ball2.GetComponent<Image>().sprite = Ball2Up;
        }
        if (isOpen3)
        { 
			Ball3.GetComponent<Image>().sprite = Ball3Up;
        }
        if (isOpen4)
        {
			Ball4.GetComponent<Image>().sprite = Ball4Up;
        }
        if (isOpen5)
        {
			Ball5.GetComponent<Image>().sprite = Ball5Up;
        }


    }
    public void Ball1DownMet()
    {
		Ball1.GetComponent<Image>().sprite = Ball1Down;
    }
    /// <summary>
    /// Does nothing while ball 2 is locked. Otherwise it selects ball 2 the same way as Ball1UpMet.
    /// </summary>
    public void Ball2UpMet()
    {
        if (isOpen2)
        {
			startChange = false;
			Ball.GetComponent<Animator> ().Play ("ball2idle");
			ballIndex = 2;
			ADS.countADS++; 
			Ball1.GetComponent<Image> ().sprite = Ball1Up;
			if (isOpen2) {
				Ball2.GetComponent<Image> ().sprite = Ball2Select;
			}
			if (isOpen3) { 
				Ball3.GetComponent<Image> ().sprite = Ball3Up;
			}
			if (isOpen4) {
				Ball4.GetComponent<Image> ().sprite = Ball4Up;
			}
			if (isOpen5) {
				Ball5.GetComponent<Image> ().sprite = Ball5Up;
			}
        }
    }
    public void Ball2DownMet()
    {
        if (isOpen2)
        {
			Ball2.GetComponent<Image>().sprite = Ball2Down;
        }
    }
    public void Ball3UpMet()
    {
        if (isOpen3)
        {
			startChange = false; 
			Ball.GetComponent<Animator> ().Play ("ball3idle");
			ballIndex = 3;
			ADS.countADS++;
			Ball1.GetComponent<Image> ().sprite = Ball1Up;
			if (isOpen2) {
				Ball2.GetComponent<Image> ().sprite = Ball2Up;
			}
			if (isOpen3) {
				Ball3.GetComponent<Image> ().sprite = Ball3Select;
			}
			if (isOpen4) {
				Ball4.GetComponent<Image> ().sprite = Ball4Up;
			}
			if (isOpen5) {
				Ball5.GetComponent<Image> ().sprite = Ball5Up;
			}
        }
    }
    public void Ball3DownMet()
    {
        if (isOpen3)
        {
			Ball3.GetComponent<Image>().sprite = Ball3Down;
        }
    }
    public void Ball4UpMet()
    {
        if (isOpen4)
        {
			startChange = false;
			Ball.GetComponent<Animator> ().Play ("ball4idle");
			ballIndex = 4;
			ADS.countADS++;
			Ball1.GetComponent<Image> ().sprite = Ball1Up;
			if (isOpen2) {
				Ball2.GetComponent<Image> ().sprite = Ball2Up;
			}
			if (isOpen3) {
				Ball3.GetComponent<Image> ().sprite = Ball3Up;
			}
			if (isOpen4) {
				Ball4.GetComponent<Image> ().sprite = Ball4Select;
			}
			if (isOpen5) {
				Ball5.GetComponent<Image> ().sprite = Ball5Up;
			}
        }
    }
    public void Ball4DownMet()
    {
        if (isOpen4)
        {
			Ball4.GetComponent<Image>().sprite = Ball4Down;
        }
    }
    /// <summary>
    /// Ball 5 is unlocked only through PlayerPrefs key "isOpen5", read in Start. While it is
    /// locked, pressing it calls Dial.Appear(2).
    /// </summary>
    public void Ball5UpMet()
    {
        if (isOpen5)
        {
            ballIndex = 5;
			startChange = false;
			Ball.GetComponent<Animator> ().Play ("ball5idle");
			ADS.countADS++;
			Ball1.GetComponent<Image> ().sprite = Ball1Up;
			if (isOpen2) {
				Ball2.GetComponent<Image> ().sprite = Ball2Up;
			}
			if (isOpen3) {
				Ball3.GetComponent<Image> ().sprite = Ball3Up;
			}
			if (isOpen4) {
				Ball4.GetComponent<Image> ().sprite = Ball4Up;
			}
			if (isOpen5) {
				Ball5.GetComponent<Image> ().sprite = Ball5Select;
			}
        }
		else {
			Dial.GetComponent<Dial>().Appear(2);
		}
    }
    public void Ball5DownMet()
    {
        if (isOpen5)
        {
			Ball5.GetComponent<Image>().sprite = Ball5Down;
        }
    }
    public void SoundDownMet()
    {
        Sound.GetComponent<Image> ().sprite = SoundDown;
    }
    /// <summary>
    /// Cycles soundIndex 1, 2, 1, … and swaps aud.clip and the label to match.
    /// </summary>
    public void SoundUpMet()
    {
		ADS.countADS++;
		Sound.GetComponent<Image> ().sprite = SoundUp;
        soundIndex += 1;
        if (soundIndex > 2)
            soundIndex = 1;
        switch(soundIndex)
        {
		case 1:
			aud.clip = sound1;
			SoundText.GetComponent<Text>().text = Localizator.GetTextValue("sound") + soundIndex.ToString ();
            break;
        case 2:
			aud.clip = sound2;
			SoundText.GetComponent<Text>().text = Localizator.GetTextValue("sound") + soundIndex.ToString ();
            break;
        }
    }
    /// <summary>
    /// Switches panelShow and plays "Open" or "Close". Both branches turn the ball's collider off,
    /// and Update turns it back on in the next frame unless a "Windows"-tagged object exists.
    /// </summary>
    public void Side()
    {
        ADS.countADS++;
        if (panelShow)
        {
            BallControl.GetComponent<SphereCollider>().enabled = false;
            panelShow = false;
            SideBar.GetComponent<Animator>().Play("Close");

        }
        else
        {
            BallControl.GetComponent<SphereCollider>().enabled = false;
            panelShow = true;
            SideBar.GetComponent<Animator>().Play("Open");

        }
    }
    #endregion
    #region Control
    /// <summary>
    /// Returns true only when block is false and dzen ≥ dzenDec. With dzenDec 5 and dzen 4, it
    /// calls Dial.Appear(3) and returns false without changing anything.
    /// </summary>
    public bool Decrease()
    {
        bool spent = false;
		if (!block) {
			if (dzen >= dzenDec) {
				RatePanel.AddBallTap ();
				if (ballIndex == 5) {
					switch (fibeIndexer) {
					case 0:
						break;
					case 1:
						break;
					case 2:
						break;
					case 3:
						break;
					}
					// While ball 5 is selected, fibeIndexer cycles 0, 1, 2, 3, 0 on each spend.
					fibeIndexer++;
					if (fibeIndexer > 3) {
						fibeIndexer = 0;
					}
				}
				PlayerPrefs.SetInt ("played", 1);
				// The first spend from full starts the refill clock used for time-away credit.
				if (savedDate.Equals (string.Empty)) {
					savedDate = DateTime.Now.ToString ();
					PlayerPrefs.SetString ("LaunchDate2", savedDate);
				}
				// A press counts only while the selected ball is the highest unlocked one among
				// balls 1 to 4; ball 4 always counts.
				if (ballIndex == 1 && !isOpen2) {
					countPress++;
					PlayerPrefs.SetInt ("countPress", countPress);
				}
				if (ballIndex == 2 && !isOpen3) {
					countPress++;
					PlayerPrefs.SetInt ("countPress", countPress);
				}
				if (ballIndex == 3 && !isOpen4) {
					countPress++;
					PlayerPrefs.SetInt ("countPress", countPress);
				}
				if (ballIndex == 4) {
					countPress++;
					PlayerPrefs.SetInt ("countPress", countPress);
				}
				// Refreshes the unlock display before spending, so a press that reaches 5, 10 or
				// 15 unlocks the next ball right away.
				StartConditionsPress ();
				dzen -= dzenDec;
				PlayerPrefs.SetInt ("dzen", dzen);
				spent = true;
				BarControl (Bar, MaxDzen, dzen);
			} else {
				Dial.GetComponent<Dial>().Appear(3);
			}
		}
        return spent;
    }
    /// <summary>
    /// Modes 1, 2 and 3 give caps of 20, 30 and 40. Any other mode leaves MaxDzen unchanged.
    /// </summary>
    public void StartConditionsGameMode()
    {
        switch(gameMode)
        {
        case 1:
            MaxDzen = 20;
            break;
        case 2:
            MaxDzen = 30;
            break;
        case 3:
            MaxDzen = 40;
            break;
        default:
            break;
        }
    }
    /// <summary>
    /// Each ball covers a stage of five presses. Counts 1 to 4 within a stage set its button's
    /// alpha to 100, 125, 175 and 200, and the fifth sets 255 and unlocks it. At countPress 7, ball
    /// 2 is unlocked with BallBar2 showing 5/5 after clamping, and ball 3 has alpha 125 with 2/5.
    /// The ≥ checks apply again on every call, so calling this from Start restores unlocks from the
    /// saved count. A count of 0 changes nothing.
    /// </summary>
    public void StartConditionsPress()
    {
        if (countPress == 1)
        {
			Ball2.GetComponent<Image>().color = new Color32(255, 255, 255, 100);
			BarControl(BallBar2, 5, countPress );
        }
        if (countPress == 2)
        {
			Ball2.GetComponent<Image>().color = new Color32(255, 255, 255, 125);
			BarControl(BallBar2, 5, countPress);
        }
        if (countPress == 3)
        {
			Ball2.GetComponent<Image>().color = new Color32(255, 255, 255, 175);
			BarControl(BallBar2, 5, countPress);
        }
        if (countPress == 4)
        {
			Ball2.GetComponent<Image>().color = new Color32(255, 255, 255, 200);
			BarControl(BallBar2, 5, countPress);
        }
        if (countPress >= 5)
        {
            isOpen2 = true;
			Ball2.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
			BarControl(BallBar2, 5, countPress);
        }
        if (countPress == 6)
        {
			Ball3.GetComponent<Image>().color = new Color32(255, 255, 255, 100);
			BarControl(BallBar3, 5, countPress - 5);
        }
        if (countPress == 7)
        {
			Ball3.GetComponent<Image>().color = new Color32(255, 255, 255, 125);
			BarControl(BallBar3, 5, countPress - 5);
        }
        if (countPress == 8)
        {
			Ball3.GetComponent<Image>().color = new Color32(255, 255, 255, 175);
			BarControl(BallBar3, 5, countPress - 5);
        }
        if (countPress == 9)
        {
			Ball3.GetComponent<Image>().color = new Color32(255, 255, 255, 200);
			BarControl(BallBar3, 5, countPress - 5);
        }
        if (countPress >= 10)
        {
            isOpen3 = true;
			Ball3.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
			BarControl(BallBar3, 5, countPress - 5);
        }
        if (countPress == 11)
        {
			Ball4.GetComponent<Image>().color = new Color32(255, 255, 255, 100);
			BarControl(BallBar4, 5, countPress - 10);
        }
        if (countPress == 12)
        {
			Ball4.GetComponent<Image>().color = new Color32(255, 255, 255, 125);
			BarControl(BallBar4, 5, countPress - 10);
        }
        if (countPress == 13)
        {
			Ball4.GetComponent<Image>().color = new Color32(255, 255, 255, 175);
			BarControl(BallBar4, 5, countPress - 10);
        }
        if (countPress == 14)
        {
			Ball4.GetComponent<Image>().color = new Color32(255, 255, 255, 200);
			BarControl(BallBar4, 5, countPress - 10);
        }
        if (countPress >= 15)
        {
            isOpen4 = true;
			Ball4.GetComponent<Image>().color = new Color32(255, 255, 255, 255);
			BarControl(BallBar4, 5, countPress - 10);
        }
    }
    /// <summary>
    /// Clamps value to 0..max, then writes "value/max" to the child "Count" and value/max as the
    /// fill of the child "Scale". For example, 3 of 20 gives "3/20" and a fill of 0.15, and 7 of 5
    /// gives "5/5" and a full fill.
    /// </summary>
    public void BarControl(GameObject bar, int max,int value)
    {
        if (value > max)
            value = max;
        if (value < 0)
            value = 0;
        if (bar != null)
        {
            GameObject countBar = bar.transform.Find("Count").gameObject;
            GameObject scaleBar = bar.transform.Find("Scale").gameObject;
            if (countBar != null)
            {
                countBar.GetComponent<Text>().text = (value + "/" + max);
            }
            if (scaleBar != null)
            {
                scaleBar.GetComponent<Image>().fillAmount = (float)value / max;
            }
        }
    }
    public Color generateRandomColor()
    {
        Color color = new Color ();
        // The integer overload excludes its upper bound, so rand is 0 to 6, each picking one of
        // color1 to color7.
        int rand = UnityEngine.Random.Range (0, 7);
        switch (rand) {
        case 0: 
            color = color1;
            break;
        case 1: 
            color = color2;
            break;
        case 2: 
            color = color3;
            break;
        case 3: 
            color = color4;
            break;
        case 4: 
            color = color5;
            break;
        case 5: 
            color = color6;
            break;
        case 6: 
            color = color7;
            break;
        }
        return color;
    }
    #endregion
    /// <summary>
    /// Saves only below the cap, since at the cap no refill clock should run. It also runs on
    /// pause, on Escape and from BackUpMet.
    /// </summary>
    private void OnApplicationQuit()
    {
        if (dzen < MaxDzen)
        {
            PlayerPrefs.SetInt("dzen", dzen);
            savedDate = DateTime.Now.ToString();
            Debug.Log("saved ener: " + savedDate);
            PlayerPrefs.SetString("LaunchDate2", savedDate);
        }
    }
    private void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            OnApplicationQuit();
        }
        else
        {
            // On resume, a missing clock is stamped now, so no time away is credited, for example
            // when it was full on pause.
            savedDate = PlayerPrefs.GetString("LaunchDate2", string.Empty);
            if (savedDate.Equals(string.Empty))
            {
                savedDate = DateTime.Now.ToString();
                PlayerPrefs.SetString("LaunchDate2", savedDate);
            }
            if (!DateTime.TryParse(savedDate, out launchDate) || launchDate > DateTime.Now)
                launchDate = DateTime.Now;
            Debug.Log("1 energ: " + launchDate);
            Debug.Log("2 energ: " + DateTime.Now);
            long secondsAway =
                (DateTime.Now - launchDate).Seconds +
                (DateTime.Now - launchDate).Minutes * 60 +
                (DateTime.Now - launchDate).Hours * 3600 +
                (DateTime.Now - launchDate).Days * 60 * 60 * 24;
            // Same credit and cap as in Start, then the bar is redrawn right away, since Start
            // does not run again.
            dzen = dzen + (int)(secondsAway / restoreTime);
            timer += (DateTime.Now - launchDate).Seconds;
            PlayerPrefs.SetFloat("timer2", timer);
            savedDate = DateTime.Now.ToString();
            PlayerPrefs.SetString("LaunchDate2", savedDate);
            if (dzen >= MaxDzen)
            {
                dzen = MaxDzen;
                PlayerPrefs.SetString("LaunchDate2", string.Empty);
                savedDate = string.Empty;
                timer = 0;
                PlayerPrefs.SetFloat("timer2", 0);
            }
            PlayerPrefs.SetInt("dzen", dzen);
            print("Secs since last launch energ:" + secondsAway);
            BarControl(Bar, MaxDzen, dzen);
        }
    }
}
