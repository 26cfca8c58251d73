// Does Unity's part of loading a scene: makes each scene's objects in code, with the game's
// classes wired through their serialized fields as a scene file wires them. Art is blank
// placeholder sprites; sounds are silent clips with a name and a length.
using System;
using System.Collections.Generic;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each scene method starts from Kit or LevelButtons, which reset the shared fields below. Levels,
/// Info and the level code that read those fields must therefore be called after that step within
/// the same scene.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Layer index of the ground. The masks built from it are 1 &lt;&lt; 8 = 256, so only objects
    /// on layer 8 count as ground.
    /// </summary>
    private const int GroundLayer = 8;

    // Shared by the parts of the scene being built.
    private static GameObject canvas;
    /// <summary>
    /// Set by Kit and read by Info, so every question pickup is wired to the current scene's
    /// question panel.
    /// </summary>
    private static GameObject questionPanel;
    private static GameObject helpPanel;
    /// <summary>
    /// Set by LevelButtons and read by Levels, which takes the slider and the two texts from this
    /// object's children.
    /// </summary>
    private static GameObject loadScreen;
    private static Camera mainCamera;
    /// <summary>
    /// Kept from Kit so that Level2 can give the same joystick to the robot.
    /// </summary>
    private static Joystick joystick;

    /// <summary>
    /// The list's order gives each scene its place: Home first, then the three levels in order.
    /// Filling only an empty list keeps a second call from adding them twice.
    /// </summary>
    public static void Register()
    {
        if (Engine.Scenes.Count == 0)
        {
            Engine.Scenes.AddRange(new Action[] { Home, Level1, Level2, Level3 });
        }
    }

    /// <summary>
    /// The parent is set with worldPositionStays false and the position is then set as local, so x
    /// and y are relative to the parent. With no parent, the object sits at the root and x and y
    /// are world coordinates.
    /// </summary>
    private static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged")
    {
        GameObject g = new GameObject(name) { tag = tag };
        g.transform.SetParent(parent?.transform, false);
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }

    /// <summary>
    /// Can be called twice on one object to give it both a solid box and a larger trigger box, as
    /// the robot and the suspended ball have.
    /// </summary>
    private static GameObject Box(GameObject g, float width, float height, bool trigger = false)
    {
        BoxCollider2D box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return g;
    }

    /// <summary>
    /// A root object with only a trigger box, 1 by 1 unless sized.
    /// </summary>
    private static GameObject Trigger(string name, float x, float y, float width = 1, float height = 1, string tag = "Untagged") =>
        Box(Make(name, x, y, tag: tag), width, height, true);

    private static Sprite Art(string name) => new Sprite(name);

    /// <summary>
    /// Every sound is 0.3 s long.
    /// </summary>
    private static AudioClip Clip(string name) => new AudioClip(name, 0.3f);

    private static Text Label(string name, GameObject parent)
    {
        return Make(name, parent: parent).AddComponent<Text>();
    }

    private static Button Button(string name, GameObject parent, Action<Button> onClick)
    {
        GameObject g = Make(name, parent: parent);
        g.AddComponent<Image>();
        Button button = g.AddComponent<Button>();
        // The listener passes the button itself, so one handler, such as the answer check on the
        // four options, can tell which button was pressed.
        button.onClick.AddListener(() => onClick(button));
        return button;
    }

    // A hidden panel that fades in.
    private static GameObject Panel(string name, GameObject parent)
    {
        GameObject panel = Make(name, parent: parent);
        // Starts with alpha 0 and inactive, so the panel is invisible until code shows it and
        // raises its alpha.
        panel.AddComponent<CanvasGroup>().alpha = 0;
        panel.SetActive(false);
        return panel;
    }

    /// <summary>
    /// Each Set wires one serialized field by name and returns the component, so calls chain. The
    /// solenoids and the repel pod take these same three fields.
    /// </summary>
    private static T Switched<T>(T solenoidOrPod, GameObject switchObject) where T : Component =>
        solenoidOrPod.Set("switchOnImage", Art("switchOn")).Set("switchOffImage", Art("switchOff")).Set("switchObject", switchObject);

    private static LevelsManager Levels(GameObject g)
    {
        // Reads the load screen's children by position: 0 is the slider, 1 the percentage text, 2
        // the level number. This matches the order in which LevelButtons creates them, so
        // reordering those lines would wire the wrong objects.
        return g.AddComponent<LevelsManager>()
            .Set("loadScreen", loadScreen)
            .Set("slider", loadScreen.transform.GetChild(0).GetComponent<Slider>())
            .Set("fillPercentage", loadScreen.transform.GetChild(1).GetComponent<Text>())
            .Set("levelNum", loadScreen.transform.GetChild(2).GetComponent<Text>());
    }

    private static LevelsManager LevelButtons()
    {
        // Each scene gets a new canvas, and its panels, labels and buttons are made under it.
        canvas = Make("Canvas");
        loadScreen = Make("LoadScreen", parent: canvas);
        Make("Slider", parent: loadScreen).AddComponent<Slider>();
        Label("Percentage", loadScreen);
        Label("LevelNum", loadScreen);
        loadScreen.SetActive(false);
        LevelsManager levels = Levels(Make("LevelsManager"));
        Button("reload", canvas, _ => levels.ReloadScene());
        Button("next", canvas, _ => levels.LoadNextLevel());
        Button("home", canvas, _ => levels.QuitToHome());
        Button("pause", canvas, _ => levels.ShowLevelPanel(false, ""));
        return levels;
    }

    private static GameObject BulletPrefab(string tag, float speed, float damage)
    {
        // A small trigger with no gravity, so the bullet keeps a straight line and its hits are
        // reported without physical contact.
        GameObject bullet = Box(Make("Bullet", tag: tag), 0.2f, 0.2f, true);
        bullet.AddComponent<Rigidbody2D>().gravityScale = 0;
        bullet.AddComponent<ParticleSystem>();
        bullet.AddComponent<Bullet>().Set("bulletSpeed", speed).Set("destroyDistance", 20f).damageAmt = damage;
        return Engine.Prefab(bullet);
    }

    private static Gun Armed(Gun gun, GameObject bullet)
    {
        // Each gun gets its own AudioSource on its own object for the shot sound.
        return gun.Set("bulletPrefab", bullet).Set("audioPlayer", gun.gameObject.AddComponent<AudioSource>()).Set("audioClip", Clip("shot"));
    }

    private static MCQINfoManager Info(GameObject g, int number, bool isQuestion)
    {
        // The number sets both qnNum and the id: number 2 gives qnNum 2 and winningInfoId
        // "info_2".
        return g.AddComponent<MCQINfoManager>().Set("qnObject", questionPanel).Set("HelpObject", helpPanel).Set("qnNum", number)
            .Set("isQuestion", isQuestion).Set("winningInfoId", "info_" + number).Set("winInfoImage", Art("info"));
    }

    private static GameObject Pole(string name, float x, float y, float width, float height)
    {
        GameObject pole = Box(Make(name, x, y), width, height);
        // The base sits at the bottom edge: a pole 12 high gets its base 6 below its centre.
        Make("PoleBase", 0, -height / 2, pole);
        return pole;
    }

    private static void Home()
    {
        LevelsManager levels = LevelButtons();
        for (int i = 1; i <= 3; i++)
        {
            // The loop variable is copied because the lambdas would otherwise share i, which is 4
            // after the loop, and every button would load index 4.
            int index = i;
            Button("level" + i, canvas, _ => levels.LoadLevelWithBuildIndex(index));
        }
        // These two fields carry the phone and digit validators that Play's type command writes
        // into.
        Make("phone", parent: canvas).AddComponent<TMP_InputField>().inputValidator = new TMP_PhoneNumberValidator();
        Make("digits", parent: canvas).AddComponent<TMP_InputField>().inputValidator = new TMP_DigitValidator();
    }

    // The player, his UI and what every level has beside him.
    private static GameObject Kit(float groundFrom, float groundTo)
    {
        // The canvas and load screen come first, since the rest of the kit is placed on that
        // canvas.
        LevelButtons();
        // The ground is centred between the two ends, as wide as the gap, with its top at y 0.
        // Level1's Kit(-30, 80) gives a ground 110 wide centred at x 25.
        Box(Make("Ground", (groundFrom + groundTo) / 2, -0.5f), groundTo - groundFrom, 1).layer = GroundLayer;
        // A wall at each end, off the Ground layer, too tall to jump or be lifted over.
        Box(Make("LeftWall", groundFrom - 0.5f, 19), 1, 40);
        // Centre 19 and height 40 make both walls span y -1 to 39, each just outside one end of
        // the ground.
        Box(Make("RightWall", groundTo + 0.5f, 19), 1, 40);

        GameObject cameraObject = Make("Main Camera", 0, 3, tag: "MainCamera");
        mainCamera = cameraObject.AddComponent<Camera>();
        CinemachineVirtualCamera zoomIn = Make("ZoomIn", parent: cameraObject).AddComponent<CinemachineVirtualCamera>();
        CinemachineVirtualCamera zoomOut = Make("ZoomOut", parent: cameraObject).AddComponent<CinemachineVirtualCamera>();
        // Cinemachine lets the higher-priority camera lead, so the zoomed-in view starts active.
        // PrintScreen reports these priorities whenever they change.
        zoomIn.Priority = 1;
        zoomOut.Priority = 0;
        cameraObject.AddComponent<CameraViewController>().Set("vCamZoomIn", zoomIn).Set("vCamZoomOut", zoomOut);
        // Placed at (150, 150) on the canvas; Play.Stick drags it from there.
        joystick = Make("Joystick", 150, 150, canvas).AddComponent<Joystick>();

        GameObject sound = Make("Sound");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundManager>().Set("clips", new List<AudioClip> { Clip("pickup"), Clip("selectAns"), Clip("popTyping") });

        Text lives = Label("Lives", canvas);
        Text bullets = Label("Bullets", canvas);
        GameObject hud = Make("HUDPanel", parent: canvas);
        hud.SetActive(false);
        GameObject jacketCanvas = Make("JacketCanvas", parent: canvas);
        GameObject jacketFill = Make("JacketFill", parent: jacketCanvas);
        jacketFill.AddComponent<Image>();
        Text jacketCount = Label("JacketCount", jacketCanvas);
        // The first battery of the game shows the jacket's canvas; later levels show it from the start.
        jacketCanvas.SetActive(SceneManager.GetActiveScene().buildIndex > 1);

        GameObject player = Make("Player", 0, 1, tag: "Player");
        player.AddComponent<Rigidbody2D>();
        // The capsule is 2 high and the player starts at y 1, so his feet rest at y 0, the
        // ground's top. The ground check at local -1 sits at the same height.
        player.AddComponent<CapsuleCollider2D>().size = new Vector2(1, 2);
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>();
        player.AddComponent<SpriteRenderer>().sprite = Art("player");
        GameObject jacket = Make("Jacket", parent: player);
        jacket.AddComponent<MagnetJacketBehaviour>().Set("magnetismValImage", jacketFill).Set("magnetJacketVal", jacketCount);
        GameObject groundCheck = Make("GroundCheck", 0, -1, player);
        PlayerGun gun = Make("Gun", 0.6f, 0, player).AddComponent<PlayerGun>().Set("bulletCountTxt", bullets);
        // "bullet" is the tag that Enemy.OnTriggerEnter2D reacts to.
        Armed(gun, BulletPrefab("bullet", 15, 0));
        GameObject healthCanvas = Make("HealthCanvas", 0, 1.5f, player);
        Image healthBar = Make("HealthBar", parent: healthCanvas).AddComponent<Image>();
        player.AddComponent<PlayerState>();
        // The mask 1 << 8 matches only layer 8, which the Ground and Level2's ledge are on and the
        // walls are not.
        player.AddComponent<PlayerMovements>().Set("playerMass", 1f).Set("magnetJacket", jacket).Set("healthCanvas", healthCanvas)
            .Set("groundCheck", groundCheck.transform).Set("checkRadius", 0.2f).Set("GroundMask", (LayerMask)(1 << GroundLayer))
            .Set("audios", new List<AudioClip> { Clip("footstep"), Clip("jump") });
        player.AddComponent<PlayerHealthManager>().Set("livesCount", lives).Set("playerHealthBar", healthBar.gameObject).Set("HUDPanel", hud);
        PlayerCollectablesControl collectables = player.AddComponent<PlayerCollectablesControl>()
            .Set("magnetJacket", jacket).Set("magnetJacketCanvas", jacketCanvas);
        Button("magnetise", canvas, _ => collectables.ClickToMagnetise());
        Button("shoot", canvas, _ => gun.Shoot());

        GameObject box = Make("MessageBox", parent: canvas);
        // An empty fill and fully transparent text make the message box start invisible.
        box.AddComponent<Image>().fillAmount = 0;
        Text message = Label("Message", box);
        message.color = new Color(1, 1, 1, 0);
        MessageBehaviour messages = Make("Messages").AddComponent<MessageBehaviour>();
        // The hide button is made before the message wiring because it is passed in as hideButton.
        Button hide = Button("hideMessage", canvas, _ => messages.HideMessage());
        messages.Set("MessageBox", box).Set("message", message).Set("typingSpeed", 0.05f).Set("hideButton", hide.gameObject);
        Button("story", canvas, _ => messages.ShowMessage());

        // The controller exists before the option buttons, which take its checkSelectedAns as
        // their handler.
        MCQController mcq = Make("MCQ").AddComponent<MCQController>();
        questionPanel = Panel("QuestionPanel", canvas);
        helpPanel = Panel("HelpPanel", canvas);
        GameObject options = Make("Options", parent: questionPanel);
        Text[] optionTexts = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            // Makes buttons opt1 to opt4 under Options in the question panel, each with a label
            // named opt1Text to opt4Text.
            optionTexts[i] = Label("opt" + (i + 1) + "Text", Button("opt" + (i + 1), options, mcq.checkSelectedAns).gameObject);
        }
        GameObject win1 = Panel("Win1Panel", canvas);
        GameObject win2 = Panel("Win2Panel", canvas);
        Label("InfoText", win2);
        Make("InfoImage", parent: win2).AddComponent<Image>();
        // Two questions and two help pages. opt_1 to opt_4 receive the option labels in button
        // order.
        mcq.Set("qnList", new List<Question> { new Question { image = Art("q1"), corOptIndex = 2 }, new Question { image = Art("q2"), corOptIndex = 1 } })
            .Set("helpList", new List<Help> { new Help { helpImage = Art("help1") }, new Help { helpImage = Art("help2") } })
            .Set("qnObject", questionPanel).Set("question", Make("Question", parent: questionPanel).AddComponent<TextMeshProUGUI>())
            .Set("optionsParent", options).Set("opt_1", optionTexts[0]).Set("opt_2", optionTexts[1]).Set("opt_3", optionTexts[2]).Set("opt_4", optionTexts[3])
            .Set("image", Make("QuestionImage", parent: questionPanel).AddComponent<Image>())
            .Set("helpObject", helpPanel).Set("helpTitle", Label("HelpTitle", helpPanel))
            .Set("helpImage", Make("HelpImage", parent: helpPanel).AddComponent<Image>())
            .Set("helpText", Make("HelpText", parent: helpPanel).AddComponent<TextMeshProUGUI>())
            .Set("win1Panel", win1).Set("win2Panel", win2);
        Button("closeQuestion", questionPanel, _ => mcq.CloseQuestion());
        Button("help", questionPanel, _ => mcq.LoadHelp());
        Button("closeHelp", helpPanel, _ => mcq.CloseHelp());
        // Both close buttons are named closeWin, one on each winning panel.
        Button("closeWin", win1, _ => mcq.CloseWinning());
        Button("closeWin", win2, _ => mcq.CloseWinning());
        return player;
    }

    private static void Level1()
    {
        // The ground runs from x -30 to 80, so the finish at x 75 lies on it.
        GameObject player = Kit(-30, 80);
        Trigger("RespawnPoint", 2, 1).AddComponent<RespawnPointController>();
        Trigger("MessageTrigger", 4, 1).AddComponent<MessageTrigger>().Set("messageId", "story2");
        Trigger("MagnetBattery", 6, 0.5f, tag: "MagnetBattery");
        Trigger("Nail", 8, 0.5f, tag: "Nail");
        // A solid box, not a trigger, tagged Respawn.
        Box(Make("GunPickup", 10, 0.5f, tag: "Respawn"), 1, 1);
        Info(Trigger("QuestionPickup", 14, 1), 1, true);
        // The help pickup's manager is kept so the helpAgain and info buttons can call it.
        MCQINfoManager help = Info(Trigger("HelpPickup", 18, 1), 2, false);
        Button("helpAgain", canvas, _ => help.LoadHelp());
        Button("info", canvas, _ => help.LoadInfo());
        Trigger("CameraSwitch", 22, 2, 1, 4, "cameraChangeTrigger").AddComponent<SwitchCamera>();
        Box(Make("Enemy", 30, 1, tag: "enemy"), 1, 2).AddComponent<Enemy>();
        Pole("HorizontalPole", 44, 4, 8, 0.5f).AddComponent<HorizontalPole>();
        GameObject enemyGun = Make("EnemyGun", 60, 1);
        // A half turn about y makes the gun face -x, toward the part of the level the player comes
        // from.
        enemyGun.transform.Rotate(0, 180, 0);
        // Enemy bullets fly at 8 against the player's 15 and carry 0.25 damage.
        Armed(enemyGun.AddComponent<EnemyGun>(), BulletPrefab("enemyBullet", 8, 0.25f))
            .Set("shootInterval", 2f).Set("shootDistance", 15f).Set("shootForwardOnly", true);
        Trigger("Finish", 75, 1, 1, 2, "Finish");
        // Height 12 centred at y 6, so the pole stands from 0 to 12 with its base at ground level.
        Pole("VerticalPole", -4, 6, 1, 12).AddComponent<VerticalPole>();

        GameObject writer = Make("DialogueWriter");
        writer.AddComponent<WriteDialogue>().Set("dialogueId", "dialogue_1").Set("message", Label("Dialogue", canvas)).Set("typingSpeed", 0.05f)
            .Set("audioSource", writer.AddComponent<AudioSource>()).Set("audioClip", Clip("typing"));
        Make("TestsOverlay").AddComponent<Tests_player>().Set("pm", player.GetComponent<PlayerMovements>()).Set("ps", player.GetComponent<PlayerState>())
            .Set("playerStateText", Label("GroundFlagText", canvas)).Set("playerInteractionText", Label("InteractionText", canvas));
        // A separate body at x -20, away from the player's start, driven by playerTests with its
        // own ground check on layer 8.
        GameObject body = Box(Make("TestBody", -20, 0.5f), 1, 1);
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<playerTests>().Set("moveSpeed", 4f).Set("jumpHeight", 6f).Set("groundCheck", Make("BodyGroundCheck", 0, -0.5f, body).transform)
            .Set("checkRadius", 0.2f).Set("GroundMask", (LayerMask)(1 << GroundLayer));
    }

    private static void Level2()
    {
        GameObject player = Kit(-30, 60);
        Box(Make("GunPickup", -4, 0.5f, tag: "Respawn"), 1, 1);
        Trigger("Nail", 3, 0.5f, tag: "Nail");
        // The robot gets a solid 2 by 1.5 box and a larger 2.6 by 2 trigger.
        GameObject robot = Box(Box(Make("Robot", -12, 0.75f), 2, 1.5f), 2.6f, 2, true);
        robot.AddComponent<Rigidbody2D>();
        robot.AddComponent<SpriteRenderer>().sprite = Art("robot");
        Make("FlameGun", 1, 0, robot).AddComponent<Animator>().gameObject.AddComponent<CarrierPlayer_gun>();
        // The seat is 1.5 above the robot's centre. The robot is wired to the player and to the
        // joystick Kit made.
        robot.AddComponent<PlayerCarrierBehaviour>().Set("playerSeat", Make("Seat", 0, 1.5f, robot)).Set("player", player)
            .Set("playerInSprite", Art("robotWithPlayer")).Set("joystick", joystick);

        // Past the ledge, which the robot can't jump, so the robot never leaves the pod with the player.
        GameObject podGroup = Make("RepelPod", 42, 0);
        // The pod's 10-high trigger spans y 0 to 10. The stopper, 0.5 high at 10.25, spans 10 to
        // 10.5, just over the pod's top.
        GameObject pod = Box(Make("Pod", 0, 5, podGroup, "RepelPod"), 3, 10, true);
        Box(Make("PodStopper", 0, 10.25f, podGroup, "repelPodStopper"), 3, 0.5f);
        GameObject podSwitch = Trigger("PodSwitch", 38, 0.5f);
        podSwitch.AddComponent<SpriteRenderer>();
        // Wired to the pod switch, a separate trigger at x 38, which in turn holds this pod base.
        RepelPodBase podBase = Switched(pod.AddComponent<RepelPodBase>(), podSwitch).Set("playerUpSpeed", 5f)
            .Set("magLines", Make("MagLines", 0, 0, pod)).Set("audioScource", pod.AddComponent<AudioSource>()).Set("audioClip", Clip("pod"));
        podSwitch.AddComponent<PodSwitchBehavior>().Set("repelPodBase", podBase);

        GameObject solenoid = Box(Make("SolenoidVertical", 25, 3), 3, 6, true);
        Make("SolenoidImage", parent: solenoid);
        // Local (5, 3.5) from the solenoid at (25, 3) puts the switch at world (30, 6.5), just
        // over the ledge's top at y 6.
        GameObject solenoidSwitch = Box(Make("SolenoidSwitch", 5, 3.5f, solenoid), 1, 1, true);
        solenoidSwitch.AddComponent<SpriteRenderer>();
        solenoidSwitch.AddComponent<SolenoidSwitch>().Set("solenoid", solenoid);
        Switched(solenoid.AddComponent<SolenoidVertical>(), solenoidSwitch);
        // The ledge spans x 26.5 to 35 and y 0 to 6, and sits on the ground layer, so the ground
        // checks count it as ground.
        Box(Make("Ledge", 30.75f, 3), 8.5f, 6).layer = GroundLayer;
        Info(Trigger("QuestionPickup", 15, 1), 2, true).Set("providesWinning1", true);

        PolarityInverer inverter = Make("PolarityInverter").AddComponent<PolarityInverer>();
        Button("invert", canvas, _ => inverter.InvertPolarity());
        Trigger("Finish", 50, 1, 1, 2, "Finish");
    }

    private static void Level3()
    {
        // The ground runs from x -20 to 125, so the level end at x 120 lies on it.
        Kit(-20, 125);
        Trigger("Nail", -2, 0.5f, tag: "Nail");
        Box(Make("GunPickup", -4, 0.5f, tag: "Respawn"), 1, 1);
        // Pushed left for its first 3 s, then it falls; shot while the final enemy is under it, it
        // falls on him as his killer. Left alone, it lands past his patrol.
        GameObject suspended = Box(Box(Make("SuspendedBall", -12, 3, tag: "enemyKiller"), 1, 1), 1.2f, 1.2f, true);
        // With no gravity, the ball hangs at y 3 until its own script moves it.
        suspended.AddComponent<Rigidbody2D>().gravityScale = 0;
        Make("Rope", 0, 1, suspended);
        Make("Ball", parent: suspended);
        suspended.AddComponent<SuspendedBall>().Set("ballMoveSpeed", 1f);
        GameObject finalEnemy = Box(Make("FinalEnemy", -10, 1, tag: "enemy"), 1, 2);
        // With no gravity, the enemy keeps to y 1, the height of both waypoints. These lie at x
        // -13.5 and -7.5, on either side of the ball's start at x -12.
        finalEnemy.AddComponent<Rigidbody2D>().gravityScale = 0;
        finalEnemy.AddComponent<FinalEnemy>().Set("wayPoints", new[] { Make("FinalWaypoint1", -13.5f, 1), Make("FinalWaypoint2", -7.5f, 1) })
            .Set("speed", 2f).Set("patrolRadius", 0.2f).Set("hitDamageAmt", 1f);
        // The names Charger and Magnet match the names of the parts and slots built below.
        Trigger("Charger", 4, 0.5f).AddComponent<CollectItem>();
        Trigger("Magnet", 7, 0.5f).AddComponent<CollectItem>();
        GameObject breaker = Box(Make("BreakMagnet", 10, 0.5f), 1, 1);
        breaker.AddComponent<Animator>().enabled = false;
        // The help is a plain object, not a pickup, wired as help number 1.
        breaker.AddComponent<BreakMagnet>().Set("help", Info(Make("BreakMagnetHelp"), 1, false));

        GameObject solenoid = Box(Make("SolenoidHorizontal", 27, 2), 16, 4, true);
        // Local (-10, -1.5) from (27, 2) puts the switch at world (17, 0.5), left of the
        // solenoid's edge at x 19.
        GameObject solenoidSwitch = Box(Make("SolenoidSwitch", -10, -1.5f, solenoid), 1, 1, true);
        solenoidSwitch.AddComponent<SpriteRenderer>();
        solenoidSwitch.AddComponent<SolenoidSwitch>().Set("solenoid", solenoid).Set("isHorizontalSolenoid", true);
        Make("SolenoidImage", parent: solenoid);
        Switched(solenoid.AddComponent<SolenoidHorizontal>(), solenoidSwitch).Set("batteryMover", Make("BatteryMover", 20, 1));
        // Deactivating the solenoid also hides its switch, which is its child.
        // CollectedItemsManager receives the solenoid as solenoidInScene.
        solenoid.SetActive(false);

        GameObject collected = Make("CollectedUI", parent: canvas);
        GameObject panel = Make("MakeSolenoidPanel", parent: canvas);
        Label("Title", panel);
        GameObject slots = Make("Slots", parent: panel);
        GameObject parts = Make("Parts", parent: panel);
        // Each name gives a collected icon, a draggable part at y 200 and a slot at y 600 above
        // it, at x 100, 250 and 400 in turn.
        string[] names = { "Charger", "Magnet", "Magnet1" };
        for (int i = 0; i < 3; i++)
        {
            Make(names[i] + "Icon", parent: collected).SetActive(false);
            GameObject part = Make(names[i], 100 + 150 * i, 200, parts);
            part.AddComponent<DragHandler>().returnToOrigPos = true;
            part.SetActive(false);
            GameObject slot = Make(names[i], 100 + 150 * i, 600, slots);
            slot.AddComponent<DropHandler>();
            // Each slot holds a hidden Placed child.
            Make("Placed", parent: slot).SetActive(false);
        }
        // The icons and parts are made under these parents before the parents are hidden.
        collected.SetActive(false);
        panel.SetActive(false);
        GameObject congrats = Make("CongratsPanel", parent: canvas);
        congrats.SetActive(false);
        CollectedItemsManager items = Make("CollectedItems").AddComponent<CollectedItemsManager>().Set("solenoidInScene", solenoid)
            .Set("makeSolenoidPanel", panel).Set("congratPanel", congrats).Set("CollectedUI", collected);
        Trigger("MakeSolenoid", 14, 2, 1, 4).AddComponent<MakeSolenoid>().Set("makeSolenoid", panel);
        Button("showSolenoidPanel", canvas, _ => items.ShowMakeSolenoidPanel());
        Button("hideSolenoidPanel", canvas, _ => items.HideMakeSolenoidPanel());

        GameObject killerBall = Make("KillerBall", tag: "Terminator");
        killerBall.AddComponent<CircleCollider2D>().isTrigger = true;
        killerBall.AddComponent<Rigidbody2D>();
        // The killer ball becomes a prefab for the spawner at (42, 8).
        Make("KillerballSpawner", 42, 8).AddComponent<KillerballController>().Set("killerBall", Engine.Prefab(killerBall));
        Make("FlameAttack", 50, 1).AddComponent<Animator>().gameObject.AddComponent<FlameAttack>().Set("lifeTime", 2f);
        GameObject carrier = Make("FlameCarrier", 55, 1);
        // The carrier moves between two waypoints straight up, from (55, 1) to (55, 5).
        carrier.AddComponent<WaypointsMovement>().Set("wayPoints", new[] { Make("Waypoint1", 55, 1), Make("Waypoint2", 55, 5) })
            .Set("speed", 2f).Set("radius", 0.1f).Set("flame", Make("Flame", 0, 0.5f, carrier).AddComponent<Animator>().gameObject);
        GameObject laser = Make("Laser", parent: Make("LaserBase", 70, 1.5f));
        // The fire point sits 0.5 left of the laser at (70, 1.5), and cam is the main camera that
        // Kit set.
        laser.AddComponent<LaserController>().Set("cam", mainCamera).Set("lineR", laser.AddComponent<LineRenderer>())
            .Set("firePoint", Make("FirePoint", -0.5f, 0, laser).transform).Set("shootDistance", 10f);

        Trigger("Fire", 82, 1, 4, 2, "Fire");
        // The enemy stands at x 82, inside the 4 by 2 Fire trigger.
        GameObject inFire = Box(Make("Level3Enemy", 82, 1, tag: "enemy"), 1, 2);
        inFire.AddComponent<Rigidbody2D>();
        inFire.AddComponent<Level3Enemy>().Set("hitDamageAmt", 0.001f);
        // The level end gets its own LevelsManager with loadOnCollision set, wired to this scene's
        // load screen.
        Levels(Trigger("LevelEnd", 120, 2, 1, 4)).Set("loadOnCollision", true);
    }
}
