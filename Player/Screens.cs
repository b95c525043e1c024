// The screens that the engine's scene files would hold, built in code with the names, tags and wiring that the scripts look up.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Player
{
    /// <summary>
    /// Art(menu) comes before the Btn calls below, because they pass menu's sprite fields as button
    /// images.
    /// </summary>
    static void Startscreen()
    {
        GameObject canvas = Canvas();
        Obj("ADS", null).AddComponent<ADS>();
        MenuControl menu = Obj("Menu", null).AddComponent<MenuControl>();
        Art(menu);
        GameObject musicObject = Obj("MusicObject", null);
        // Two separate AudioSources on one object, one for menu_music and one for menu_ambience.
        musicObject.AddComponent<AudioSource>().clip = new AudioClip { name = "menu_music" };
        musicObject.AddComponent<AudioSource>().clip = new AudioClip { name = "menu_ambience" };
        GameObject sounds = Obj("Sounds", null);
        sounds.AddComponent<AudioSource>();
        Audio audio = sounds.AddComponent<Audio>();
        AudioClip click = new AudioClip { name = "click" };
        menu.canvas = canvas;
        menu.background = Obj("Background", canvas);
        menu.background.AddComponent<Image>();
        GameObject logo = Obj("Logo", canvas);
        logo.AddComponent<Image>();
        logo.AddComponent<LocalizedImage>().key = "logo";
        GameObject panel = Obj("Panel", canvas);
        LocalizedBack back = panel.AddComponent<LocalizedBack>();
        // The panel's own Image and the two sprites are handed to LocalizedBack's non-public
        // fields, in the order panel_eng, panel_ru.
        Set(back, "LocalizedImage", panel.AddComponent<Image>());
        Set(back, "Backs", new[] { new Sprite { name = "panel_eng" }, new Sprite { name = "panel_ru" } });
        menu.startText = Label("StartText", canvas);
        menu.startText.AddComponent<Animator>();
        // Pressing plays the click through the Audio component on Sounds, then calls Play1;
        // releasing calls Play2. Up and Down follow the same pattern.
        menu.btnStart = Btn("Start", canvas, menu.btnStart2, () => { audio.PlayClick1(click); menu.Play1(); }, menu.Play2);
        menu.btnUp = Btn("Up", canvas, menu.btnUp2, () => { audio.PlayClick1(click); menu.Up1(); }, menu.Up2);
        menu.btnDown = Btn("Down", canvas, menu.btnDown2, () => { audio.PlayClick1(click); menu.Down1(); }, menu.Down2);
        // Sound and VK have no image and act only on release.
        menu.soundBtn = Btn("Sound", canvas, null, null, menu.Sound);
        Btn("VK", canvas, null, null, menu.VK);
        // The rate window is built here as well and handed to the menu; it starts inactive.
        menu.RateWindow = RateWindow(canvas);
        PrivacyWindow(canvas);
    }

    /// <summary>
    /// Builds the privacy window, wires its labels and buttons into PrivacyPolicyApplyWindow by
    /// field name, then hides it.
    /// </summary>
    static void PrivacyWindow(GameObject canvas)
    {
        GameObject window = Obj("PrivacyWindow", canvas);
        PrivacyPolicyApplyWindow privacy = window.AddComponent<PrivacyPolicyApplyWindow>();
        PrivacyLabel("Title", window, "PrivacyPolicy.Title");
        GameObject view = Obj("PolicyView", window);
        GameObject content = Obj("Content", view);
        GameObject policyText = Obj("PolicyText", content);
        policyText.AddComponent<Text>();
        TextComponentResize resize = view.AddComponent<TextComponentResize>();
        Set(resize, "TextComponent", policyText.GetComponent<Text>());
        Set(resize, "Content", content.transform);
        // The policy view starts hidden; releasing PolicyButton activates it.
        view.SetActive(false);
        GameObject policyButton = Btn("PolicyButton", window, null, null, () => view.SetActive(true));
        policyButton.AddComponent<Text>();
        GameObject policy = Obj("Policy", window);
        // The agree label is a child of the Toggle button, which itself sits under Policy.
        PrivacyLabel("ToggleText", Btn("Toggle", policy, null, null, privacy.CheckBoxChanged), "PrivacyPolicy.Agree");
        GameObject apply = Btn("Apply", window, null, null, privacy.ApplyPolicy);
        PrivacyLabel("ApplyText", apply, "PrivacyPolicy.Apply");
        GameObject retry = Btn("Retry", window, null, null, privacy.CheckConnection);
        PrivacyLabel("RetryText", retry, "PrivacyPolicy.Retry");
        Set(privacy, "Apply", apply);
        Set(privacy, "Policy", policy);
        Set(privacy, "Check", retry);
        Set(privacy, "PolicyText", policyText.GetComponent<Text>());
        Set(privacy, "Window", window.transform);
        Set(privacy, "Content", content.transform);
        Set(privacy, "PolicyEnterText", policyButton.GetComponent<Text>());
        Set(privacy, "PolicyEnterTextButton", policyButton.GetComponent<Button>());
        Set(privacy, "ApplyButton", apply.GetComponent<Button>());
        // The window starts inactive. PrivacyControl is a separate root object that stays active
        // and holds a reference to the window.
        window.SetActive(false);
        Set(Obj("PrivacyControl", null).AddComponent<PrivacyWindowControl>(), "PrivacyWindow", window);
    }

    /// <summary>
    /// Easy starts with its open sprite, while Med and Hard start with their lock sprites. All
    /// three need Art(select) to have filled those fields first.
    /// </summary>
    static void Choice()
    {
        GameObject canvas = Canvas();
        Obj("ADS", null).AddComponent<ADS>();
        GameObject selectObject = Obj("Select", null);
        Select select = selectObject.AddComponent<Select>();
        Art(select);
        select.canvas = canvas;
        Label("Choose", canvas, "choose");
        select.Easy = Btn("Easy", canvas, select.Easy1, select.EasyDownMet, select.EasyUpMet);
        Label("EasyText", select.Easy, "calm");
        select.Med = Btn("Med", canvas, select.MedLock, select.MedDownMet, select.MedUpMet);
        Label("MedText", select.Med, "angry");
        select.Hard = Btn("Hard", canvas, select.HardLock, select.HardDownMet, select.HardUpMet);
        Label("HardText", select.Hard, "evil");
        select.TextOpen = Label("TextOpen", canvas, "open");
        select.TextTimer = Label("TextTimer", canvas);
        select.BackBtn = Btn("Back", canvas, select.BackUp, select.BackDownMet, select.BackUpMet);
        select.Next = Btn("Next", canvas, select.NextUp, select.NextDownMet, select.NextUpMet);
        // Next exists from the start but is inactive, so Click cannot find it until a script
        // activates it.
        select.Next.SetActive(false);
        // On this screen the dialog knows the Select object and has no game or ball.
        select.dialog = Dialog(canvas, selectObject, null, null);
    }

    /// <summary>
    /// The dialog is tagged "Windows" and starts inactive. Callers pass either a select object or a
    /// game and ball, leaving the others null.
    /// </summary>
    static GameObject Dialog(GameObject canvas, GameObject select, GameObject game, GameObject ball)
    {
        GameObject dialog = Obj("Dialog", canvas, "Windows");
        Dial dial = dialog.AddComponent<Dial>();
        Art(dial);
        dial.select = select;
        dial.game = game;
        dial.ball = ball;
        dial.text = Label("DialText", dialog);
        dial.YesBtn = Btn("DialYes", dialog, dial.Yes2, dial.YesDown, dial.YesUp);
        Label("YesText", dial.YesBtn, "yes");
        dial.NoBtn = Btn("DialNo", dialog, dial.No2, dial.NoDown, dial.NoUp);
        Label("NoText", dial.NoBtn, "no");
        dialog.SetActive(false);
        return dialog;
    }

    static void GameScreen()
    {
        GameObject canvas = Canvas();
        Obj("ADS", null).AddComponent<ADS>();
        // The ball's scripts come first, so that they read a press before Game.Update turns the ball's collider back on.
        GameObject ball = Obj("BallControl", null, "ball");
        ball.AddComponent<SphereCollider>();
        // The ball's Animator starts in ball1idle on each Restart.
        ball.AddComponent<Animator>().defaultState = "ball1idle";
        ball.AddComponent<AudioSource>();
        BallScript ballScript = ball.AddComponent<BallScript>();
        Art(ballScript);
        ballScript.Ball = ball;
        ballScript.minScale = 0.13f;
        ballScript.maxScale = 0.2f;

        GameObject squeeze = Obj("Squeeze", null);
        squeeze.AddComponent<AudioSource>();
        BallScript2 ballScript2 = squeeze.AddComponent<BallScript2>();
        Art(ballScript2);
        ballScript2.ballBody = Obj("ballBody", squeeze);
        ballScript2.ballBody.AddComponent<MeshRenderer>();
        ballScript2.ballGrid = Obj("ballGrid", squeeze);
        ballScript2.ballGrid.AddComponent<MeshRenderer>();
        // The squeeze scales from 1 down to 0.8 on each axis, while BallScript uses 0.13 to 0.2.
        ballScript2.scale = 1;
        ballScript2.maxScale = new Vector3(1, 1, 1);
        ballScript2.minScale = new Vector3(0.8f, 0.8f, 0.8f);
        // Seven mini spheres in front of the ball: one at the centre (screen pixel 360, 640) and six around it.
        GameObject spheres = Obj("Spheres", null);
        for (int i = 0; i < 7; i++)
        {
            // i = 1 to 6 step by 60 degrees around a circle of radius 0.15; i = 1 sits at (0.075,
            // 0.13). i = 0 is placed at the centre, so no point is repeated.
            float angle = i * Mathf.PI / 3;
            Vector3 position = i == 0 ? new Vector3(0, 0, -0.6f) : new Vector3(0.15f * Mathf.Cos(angle), 0.15f * Mathf.Sin(angle), -0.6f);
            // Each index makes two objects with the same name. One is tagged colliderSphere and
            // carries ballRaycastHit. The other is tagged miniSphere, with zero scale and its
            // renderer off, so Show prints it with scale=0.
            GameObject sphere = Obj("Sphere" + i, spheres, "colliderSphere");
            sphere.transform.localPosition = position;
            sphere.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            sphere.AddComponent<SphereCollider>();
            sphere.AddComponent<ballRaycastHit>();
            GameObject mesh = Obj("Sphere" + i, spheres, "miniSphere");
            mesh.transform.localPosition = position;
            mesh.transform.localScale = Vector3.zero;
            mesh.AddComponent<MeshRenderer>().enabled = false;
            mesh.AddComponent<SphereCollider>();
        }

        GameObject narval = Obj("narval", null);
        Animator narvalAnimator = narval.AddComponent<Animator>();
        narvalAnimator.defaultState = "side";
        // With no length set, each narval state lasts 1 second. An event at 0 fires on the first
        // step of its state, because the check keeps time 0 and includes the start.
        narvalAnimator.events.Add(("anim_6_space", 0f, "OnStartAnim"));
        narvalAnimator.events.Add(("anim_6_space 0", 1f, "OnFinishAnim"));
        narvalAnimator.events.Add(("anim_6_space_2 1", 1f, "Out"));
        narval.AddComponent<narvalScript>();
        ballScript2.narval = narval;
        ballScript2.narvalAnimator = narvalAnimator;
        ballScript2.rainbow = Obj("rainbow", null, "rainbow");
        // The rainbow and the spiral start fully transparent, so Show lists them with alpha=0.
        ballScript2.rainbow.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        ballScript2.candyRain = Obj("candyRain", null);
        ballScript2.candy1 = Obj("candy1", ballScript2.candyRain).AddComponent<ParticleSystem>();
        ballScript2.candy2 = Obj("candy2", ballScript2.candyRain).AddComponent<ParticleSystem>();
        ballScript2.rainbowSpiral = Obj("rainbowSpiral", null, "spiral");
        ballScript2.rainbowSpiral.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
        ballScript2.Space = Obj("Space", null);
        // The narval's "Out" event and the mask's MaskReverse "Out" event go to the objects that
        // carry out6 and out1; both are given the Space object.
        narval.AddComponent<out6>().space = ballScript2.Space;
        ballScript2.mask = Obj("mask", ballScript2.Space);
        ballScript2.mask.AddComponent<maskPos>();
        ballScript2.mask.AddComponent<out1>().space = ballScript2.Space;
        Animator maskAnimator = ballScript2.mask.AddComponent<Animator>();
        maskAnimator.defaultState = "Mask";
        // Mask lasts 0.5 s, so AnimContinue at normalized 0.5 fires about 0.25 s in and AnimEnd
        // about 0.5 s in. MaskReverse has no length and takes 1 s.
        maskAnimator.lengths["Mask"] = 0.5f;
        maskAnimator.events.Add(("Mask", 0f, "AnimStart"));
        maskAnimator.events.Add(("Mask", 0.5f, "AnimContinue"));
        maskAnimator.events.Add(("Mask", 1f, "AnimEnd"));
        maskAnimator.events.Add(("MaskReverse", 1f, "Out"));
        ballScript2.Xmas = Obj("Xmas", null);
        ballScript2.candyXmas1 = Obj("candyXmas1", ballScript2.Xmas).AddComponent<ParticleSystem>();
        ballScript2.candyXmas2 = Obj("candyXmas2", ballScript2.Xmas).AddComponent<ParticleSystem>();
        ballScript2.candyXmas3 = Obj("candyXmas3", ballScript2.Xmas).AddComponent<ParticleSystem>();
        ballScript2.music = Obj("Music", null);
        music musicScript = ballScript2.music.AddComponent<music>();
        Art(musicScript);
        musicScript.source = ballScript2.music.AddComponent<AudioSource>();

        GameObject gameObject = Obj("Game", null);
        Game game = gameObject.AddComponent<Game>();
        // Art(game) must run before the ball buttons read game's sprite fields.
        Art(game);
        ballScript.game = gameObject;
        ballScript2.game = gameObject;
        game.aud = gameObject.AddComponent<AudioSource>();
        game.canvas = canvas;
        game.Ball = ball;
        game.BallControl = ball;
        game.Bar = Bar("Bar", canvas);
        game.timerText = Label("timerText", canvas);
        AudioClip click = new AudioClip { name = "click" };
        // The up action runs first and the music switch second. A ball that its up action opens
        // therefore switches the music on the same click. Ball1 switches without any check.
        game.Ball1 = Btn("Ball1", canvas, game.Ball1Select, game.Ball1DownMet, () => { game.Ball1UpMet(); musicScript.switchMusic(1); }, click);
        game.Ball2 = Btn("Ball2", canvas, game.Ball2Up, game.Ball2DownMet, () => { game.Ball2UpMet(); if (game.isOpen2) musicScript.switchMusic(2); }, click);
        game.Ball3 = Btn("Ball3", canvas, game.Ball3Up, game.Ball3DownMet, () => { game.Ball3UpMet(); if (game.isOpen3) musicScript.switchMusic(3); }, click);
        game.Ball4 = Btn("Ball4", canvas, game.Ball4Up, game.Ball4DownMet, () => { game.Ball4UpMet(); if (game.isOpen4) musicScript.switchMusic(4); }, click);
        game.Ball5 = Btn("Ball5", canvas, game.Ball5Lock, game.Ball5DownMet, () => { game.Ball5UpMet(); if (game.isOpen5) musicScript.switchMusic(5); }, click);
        // 50 of 255 is about 0.2 alpha, so Show prints alpha=0.2 for Ball2 to Ball4. Ball5 is not
        // dimmed and uses its lock sprite instead.
        foreach (GameObject locked in new[] { game.Ball2, game.Ball3, game.Ball4 }) locked.GetComponent<Image>().color = new Color32(255, 255, 255, 50);
        game.BallBar2 = Bar("BallBar2", canvas);
        game.BallBar3 = Bar("BallBar3", canvas);
        game.BallBar4 = Bar("BallBar4", canvas);
        game.Back = Btn("Back", canvas, game.BackUp, game.BackDownMet, game.BackUpMet, click);
        game.SideBar = Obj("SideBar", canvas);
        Animator sideAnimator = game.SideBar.AddComponent<Animator>();
        sideAnimator.defaultState = "Closed";
        // Open and Close each last 0.5 s, firing Block on their first step and UnBlock when they
        // reach the end. Closed, the starting state, has no events.
        foreach (string state in new[] { "Open", "Close" })
        {
            sideAnimator.lengths[state] = 0.5f;
            sideAnimator.events.Add((state, 0f, "Block"));
            sideAnimator.events.Add((state, 1f, "UnBlock"));
        }
        game.SideBar.AddComponent<SideBarBlocker>().BallControl = ball;
        Btn("SideBtn", canvas, null, null, game.Side);
        game.Sound = Btn("Sound", game.SideBar, game.SoundUp, game.SoundDownMet, game.SoundUpMet);
        game.SoundText = Label("SoundText", game.SideBar);
        game.AdBtn = Btn("AdBtn", game.SideBar, game.AdUp, game.AdDownMet, game.AdUpMet);
        // Here the dialog gets the game and the ball and no select object.
        game.Dial = Dialog(canvas, null, gameObject, ball);
        game.Rate = RateWindow(canvas);
    }

    static GameObject RateWindow(GameObject canvas)
    {
        GameObject rate = Obj("Rate", canvas, "Windows");
        RatePanel panel = rate.AddComponent<RatePanel>();
        Label("RateTitle", rate, "rate2");
        Label("RateQuestion", rate, "rate3");
        GameObject[] stars = new GameObject[5];
        // All five stars are created before the loop below, so each higlightBtns receives the full
        // array.
        for (int i = 0; i < 5; i++) stars[i] = Btn("Star" + (i + 1), rate, null, null, null);
        for (int i = 0; i < 5; i++)
        {
            higlightBtns star = stars[i].AddComponent<higlightBtns>();
            Art(star);
            star.btnNumber = i + 1;
            star.stars = stars;
            // The image can only be set after Art has filled firstState.
            stars[i].GetComponent<Image>().sprite = star.firstState;
            // Replaces the null handlers that Btn registered, so a click on a star runs only
            // HiglightOn, on release.
            controls[stars[i]] = new Action[] { null, star.HiglightOn };
        }
        Label("NoText", Btn("RateNo", rate, null, null, panel.No), "no");
        Label("LaterText", Btn("RateLater", rate, null, null, panel.Later), "later");
        Label("YesText", Btn("RateYes", rate, null, null, panel.Yes), "yes");
        // CommitPanel is a child of the canvas rather than of Rate, so hiding Rate does not hide
        // it. It starts inactive and appears through the Comment button.
        GameObject commit = Obj("CommitPanel", canvas, "Windows");
        CommitPanel commitPanel = commit.AddComponent<CommitPanel>();
        commitPanel.inputField = Label("Input", commit, "сomment");
        Label("SendText", Btn("Send", commit, null, null, commitPanel.Commit), "send");
        commit.SetActive(false);
        Btn("Comment", rate, null, null, commitPanel.Appear);
        rate.SetActive(false);
        return rate;
    }

    static void SelectControlScreen()
    {
        GameObject canvas = Canvas();
        // No ADS object is created on this screen.
        SelectControl control = Obj("SelectControl", null).AddComponent<SelectControl>();
        Art(control);
        control.canvas = canvas;
        control.Bar = Bar("Bar", canvas);
        // Creature, Item and Phenomenon act only on release.
        control.Creature = Btn("Creature", canvas, control.Creature1, null, control.CreatureSelect);
        control.Item = Btn("Item", canvas, control.Item1, null, control.ItemSelect);
        control.Phenomenon = Btn("Phenomenon", canvas, control.Phenomenon1, null, control.PhenomenonSelect);
        control.Circle = Obj("Circle", canvas);
        control.Circle.AddComponent<Image>();
        Btn("Achieve", canvas, null, null, control.Achieve);
        Btn("Play", canvas, null, null, control.Play);
        Btn("Back", canvas, null, null, control.Back);
    }
}
