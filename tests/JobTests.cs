/*
 * End-to-end xUnit tests that each load a scene through Game, play it with command strings, moves
 * and waits, and then check what the scripts left behind. The checks cover the player's position,
 * body and state, UI texts and colours, animator parameters, camera priorities, the active build
 * index, Time.timeScale and the names in AudioSource.Played. The tests share static state, such as
 * the player loop's scene, the sound log, EventBroker's events and static fields of the scripts.
 * For that reason the assembly runs them one at a time, and a test clears or resets what it checks
 * before acting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Interaction = PlayerState.playerInteractionStates;
using Magnetic = PlayerState.playerMagStates;

// One test a job of shared/JOBS.md, played as a player would.
public class JobTests
{
    /// <summary>
    /// Holding right takes the player to between 2.3 and 2.5. A short press left must turn the
    /// player round while the health canvas keeps facing right, and a jump must lift the player
    /// above height 2.
    /// </summary>
    [Fact]
    public void Job01_WalkJumpAndTurnWithTheJoystick()
    {
        Game.Load(1);
        // The sound log is static and survives loads, so it is emptied before the moves whose
        // sounds are checked.
        AudioSource.Played.Clear();
        Game.Do("right 30");
        Assert.InRange(Game.Position.x, 2.3f, 2.5f);
        Assert.Equal(1, Game.Player.GetComponent<Animator>().GetFloat("canWalk"));
        Assert.Contains("footstep", AudioSource.Played);
        Game.Do("left 3");
        Assert.True(Game.Player.transform.right.x < 0);
        Assert.True(Game.Find("HealthCanvas").transform.right.x > 0);
        Game.Do("up 2", "wait 10");
        Assert.Contains("jump", AudioSource.Played);
        Assert.True(Game.Position.y > 2);
    }

    [Fact]
    public void Job02_ALongFallCostsJacketMagnetism()
    {
        Game.Load(1);
        // Starting from a full jacket lets the value after the fall read directly as its cost: a
        // two-second fall from height 12 leaves about half.
        Game.Jacket.JacketMagnetisationValue = 1;
        Game.MoveTo(2, 12);
        Game.Do("wait 120");
        Assert.InRange(Game.Jacket.JacketMagnetisationValue, 0.49f, 0.5f);
        // Magnetise sets the value back to 1, so the second range again measures a fall from
        // height 12, this time from the pole after the press that lets go.
        Game.Magnetise(2);
        Game.MoveTo(-3, 12);
        Assert.Equal(Interaction.attachedToPole, Game.State.PlayerInteractionState);
        Game.Do("press magnetise", "wait 120");
        Assert.True(Game.Player.GetComponent<PlayerMovements>().isOnGround);
        Assert.InRange(Game.Jacket.JacketMagnetisationValue, 0.49f, 0.5f);
    }

    [Fact]
    public void Job03_MagnetiseByTapping()
    {
        Game.Load(1);
        // The material's float property is the visible sign of magnetism: 0 when off, including
        // when a press is made with no jackets, and 0.99 when on.
        Material shader = Game.Player.GetComponent<SpriteRenderer>().material;
        Game.Jacket.JacketCount = 0;
        Game.Do("press magnetise", "wait 1");
        Assert.Equal(0f, shader.GetFloat("Vector1_30C914BD"));
        Game.Magnetise(1);
        Game.Do("wait 60");
        Assert.Equal(Magnetic.magnetised, Game.State.PlayerMagneticstate);
        Assert.Equal(0.99f, shader.GetFloat("Vector1_30C914BD"));
        // About a second magnetised from a full jacket leaves the value between 0.955 and 0.965.
        // The same range after turning off and waiting another 60 shows that it does not drain
        // while off.
        Assert.InRange(Game.Jacket.JacketMagnetisationValue, 0.955f, 0.965f);
        Game.Do("press magnetise", "wait 60");
        Assert.Equal(Magnetic.notMagnetised, Game.State.PlayerMagneticstate);
        Assert.Equal(0f, shader.GetFloat("Vector1_30C914BD"));
        Assert.InRange(Game.Jacket.JacketMagnetisationValue, 0.955f, 0.965f);
    }

    [Fact]
    public void Job04_PickUpsAndTheLevelsEnd()
    {
        // A new game: the first battery of the game shows the jacket's canvas.
        typeof(PlayerCollectablesControl).GetField("isFirstJacket", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, true);
        Game.Load(1);
        Game.Jacket.JacketCount = 1;
        AudioSource.Played.Clear();
        Game.MoveTo(6);
        // The battery at x 6 opens the jacket canvas, is removed, and adds a jacket, taking the
        // count from 1 to 2.
        Assert.True(Game.Find("JacketCanvas"));
        Assert.Null(Game.Find("MagnetBattery"));
        Assert.Equal(2, Game.Jacket.JacketCount);
        Game.MoveTo(8);
        // This is read after the ammunition at x 8. Reloading and picking it up again then gives
        // this count plus 30, so bullets are kept across the reload.
        int bullets = Game.Bullets;
        // Two pickup sounds, one for the battery and one for the ammunition.
        Assert.Equal(2, AudioSource.Played.Count(n => n == "pickup"));
        Game.Load(1);
        Game.MoveTo(8);
        Assert.Equal(bullets + 30, Game.Bullets);
        // x 75 is the level's end; a few frames later the active scene is build index 2.
        Game.MoveTo(75);
        Game.Do("wait 5");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void Job05_GetTheGunAndShoot()
    {
        Game.Load(1);
        Game.MoveTo(8);
        int bullets = Game.Bullets;
        // Before the gun is picked up, shooting spends no bullet.
        Game.Do("press shoot");
        Assert.Equal(bullets, Game.Bullets);
        // Walking right passes over the gun pickup, which removes it and sets canShoot.
        Game.Do("right 30");
        Assert.Null(Game.Find("GunPickup"));
        Assert.True(Game.Player.GetComponent<Animator>().GetBool("canShoot"));
        Game.MoveTo(36);
        AudioSource.Played.Clear();
        Game.Do("press shoot");
        Assert.Equal(bullets - 1, Game.Bullets);
        Assert.Contains("shot", AudioSource.Played);
        GameObject bullet = PlayerBullet();
        Game.Seconds(1);
        // Fired at x 36, the bullet is between 50 and 52 a second later and gone half a second
        // after that.
        Assert.InRange(bullet.transform.position.x, 50, 52);
        Game.Seconds(0.5f);
        Assert.False(bullet);
        // Turned left, the next shot is read after half a second. The range is where it ended,
        // since the following line shows it is already gone.
        Game.Do("left 3", "press shoot");
        bullet = PlayerBullet();
        Game.Seconds(0.5f);
        Assert.InRange(bullet.transform.position.x, 30.4f, 31);
        Assert.False(bullet);
    }

    /// <summary>
    /// The player's shots are told apart from other Bullet scripts by the tag "bullet"; the result
    /// is null when none is live.
    /// </summary>
    private static GameObject PlayerBullet() => Object.FindObjectsOfType<Bullet>().FirstOrDefault(b => b.tag == "bullet")?.gameObject;

    [Fact]
    public void Job06_EnemyGunsFireAtThePlayerInRange()
    {
        Game.Load(1);
        // A second and a half at x 50, within reach of the enemy guns, takes exactly a quarter off
        // the health bar.
        Game.MoveTo(50);
        Game.Seconds(1.5f);
        Assert.Equal(0.75f, Game.HealthBar);
    }

    [Fact]
    public void Job07_HealthLivesCheckpointsGameOver()
    {
        Game.Load(1);
        // The lives text is an X followed by the count.
        Assert.Equal("X" + Game.Health.PlayerLifeCount, Game.Text("Lives"));
        Game.Health.PlayerLifeCount = 3;
        Game.MoveTo(29);
        Game.Seconds(2);
        Game.MoveTo(27);
        Assert.InRange(Game.HealthBar, 0.89f, 0.91f);
        // Having passed x 2 before standing under fire at x 50, the player comes back near x 2
        // when the bar runs out, with one life fewer and a full bar.
        Game.MoveTo(2);
        Game.MoveTo(50);
        Game.Seconds(7.5f);
        Assert.Equal(2, Game.Health.PlayerLifeCount);
        Assert.Equal("X2", Game.Text("Lives"));
        Assert.Equal(1, Game.HealthBar);
        Assert.InRange(Game.Position.x, 1.9f, 2.1f);
    }

    [Fact]
    public void Job08_EnemiesAreHurtAndDie()
    {
        Game.Load(1);
        // Arm(1) collects the ammunition and the gun. At x 26, three shots with a wait of 20 after
        // each leave the enemy alive, and a fourth kills it.
        Game.Arm(1);
        Game.MoveTo(26);
        Game.Do("press shoot", "wait 20", "press shoot", "wait 20", "press shoot", "wait 20");
        Assert.True(Game.Find("Enemy"));
        Game.Do("press shoot", "wait 20");
        Assert.Null(Game.Find("Enemy"));
    }

    [Fact]
    public void Job09_MagneticPoles()
    {
        Game.Load(1);
        Game.Magnetise(2);
        // At x -3 the magnetised player clings to the pole with gravity scale 0, so the body does
        // not fall.
        Game.MoveTo(-3);
        Game.Do("wait 2");
        Assert.Equal(Interaction.attachedToPole, Game.State.PlayerInteractionState);
        Assert.Equal(0, Game.Body.gravityScale);
        // Holding up climbs to about height 6, and the player then stays at that height to two
        // decimal places while idle. A longer climb stops between 12 and 13.
        Game.Do("up 30", "wait 5");
        Assert.InRange(Game.Position.y, 5.5f, 6.5f);
        float y = Game.Position.y;
        Game.Do("wait 30");
        Assert.Equal(y, Game.Position.y, 2);
        Game.Do("up 80", "wait 150");
        Assert.InRange(Game.Position.y, 12, 13);
        // A pole at height 2.75 near x 42 can be walked along: x reaches 44 to 45, the height
        // stays 2.75 and the walk animation plays. Walking off its end drops the player to height
        // 1 with gravity restored.
        Game.MoveTo(42, 2.75f);
        Game.Do("right 30");
        Assert.Equal(Interaction.attachedToPole, Game.State.PlayerInteractionState);
        Assert.InRange(Game.Position.x, 44, 45);
        Assert.Equal(2.75f, Game.Position.y, 2);
        Assert.Equal(1, Game.Player.GetComponent<Animator>().GetFloat("canWalk"));
        Game.Do("right 60", "wait 60");
        Assert.Equal(Interaction.noInteraction, Game.State.PlayerInteractionState);
        Assert.Equal(1, Game.Body.gravityScale);
        Assert.Equal(1, Game.Position.y, 1);
        // Reaching the pole before magnetising, after a reload, still attaches the player once
        // magnetised.
        Game.Load(1);
        Game.MoveTo(-3);
        Game.Magnetise(2);
        Game.Do("wait 2");
        Assert.Equal(0, Game.Body.gravityScale);
    }

    [Fact]
    public void Job10_RepelPods()
    {
        Game.Load(2);
        // Without magnetism the pod at x 42 leaves the player on the ground.
        Game.MoveTo(42);
        Game.Seconds(1);
        Assert.Equal(1, Game.Position.y, 1);
        // At x 38 the pod switch turns on, showing its on sprite and the magnetic lines.
        Game.MoveTo(38);
        Assert.Equal("switchOn", Game.Find("PodSwitch").GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Game.Find("MagLines"));
        Game.Magnetise(2);
        AudioSource.Played.Clear();
        // Magnetised, the player is lifted into the pod above height 4 with mass 0, and holding
        // right moves the player only a little. After 3 seconds the player is left at 11.5, out of
        // the pod and demagnetised, with the stopper made solid.
        Game.MoveTo(42);
        Game.Seconds(1);
        Assert.Equal(Interaction.playerInRepelPod, Game.State.PlayerInteractionState);
        Assert.True(Game.Position.y > 4);
        Assert.Equal(0, Game.Body.mass);
        Game.Do("right 10");
        Assert.InRange(Game.Position.x, 42.6f, 42.8f);
        Assert.Contains("pod", AudioSource.Played);
        Game.Seconds(3);
        Assert.Equal(11.5f, Game.Position.y, 1);
        Assert.Equal(Interaction.noInteraction, Game.State.PlayerInteractionState);
        Assert.Equal(Magnetic.notMagnetised, Game.State.PlayerMagneticstate);
        Assert.False(Game.Find("PodStopper").GetComponent<BoxCollider2D>().isTrigger);
        // A second more shows the jacket no longer drains once the pod has turned it off.
        float value = Game.Jacket.JacketMagnetisationValue;
        Game.Seconds(1);
        Assert.Equal(value, Game.Jacket.JacketMagnetisationValue);
    }

    [Fact]
    public void Job11_Solenoids()
    {
        Game.Load(2);
        Game.MoveTo(25);
        // The vertical solenoid at x 25 drives the body up at 7.036. Left at (30, 7) and entered
        // again at height 3, it drives the body down at 8.036.
        Game.Seconds(0.3f);
        Assert.Equal(Interaction.playerInSolenoid, Game.State.PlayerInteractionState);
        Assert.Equal(7.036f, Game.Body.velocity.y, 2);
        Game.MoveTo(30, 7);
        Assert.Equal(Interaction.noInteraction, Game.State.PlayerInteractionState);
        Game.MoveTo(25, 3);
        Game.Seconds(0.2f);
        Assert.Equal(-8.036f, Game.Body.velocity.y, 2);

        // Once RuleTests.MakeTheSolenoid has run, the player steps to x 17 and then 20, so each
        // move to 20 begins a new contact.
        RuleTests.MakeTheSolenoid();
        Game.MoveTo(17);
        Game.MoveTo(20);
        Game.Seconds(0.5f);
        // Inside, the body moves at 6.086 with gravity off and BatteryMover 7 units behind. The
        // same entry a second time gives -6.086, and at x 40 the player is outside.
        Assert.Equal(6.086f, Game.Body.velocity.x, 2);
        Assert.Equal(0, Game.Body.gravityScale);
        Assert.Equal(Game.Position.x - 7, Game.Find("BatteryMover").transform.position.x, 2);
        Game.MoveTo(17);
        Game.MoveTo(20);
        Game.Seconds(0.2f);
        Assert.Equal(-6.086f, Game.Body.velocity.x, 2);
        Game.MoveTo(40);
        Assert.Equal(Interaction.noInteraction, Game.State.PlayerInteractionState);
    }

    [Fact]
    public void Job12_TheRobotCarrier()
    {
        Game.Load(2);
        Game.MoveTo(-3);
        // Stepping from x -3 to -10.5 seats the player on the robot and changes its sprite. While
        // riding, the player's capsule is off and the player's x follows the robot's.
        Game.MoveTo(-10.5f);
        GameObject robot = Game.Find("Robot");
        Assert.Equal(Interaction.playerOnRobot, Game.State.PlayerInteractionState);
        Assert.Equal("robotWithPlayer", robot.GetComponent<SpriteRenderer>().sprite.name);
        Game.Do("right 30");
        Assert.False(Game.Player.GetComponent<CapsuleCollider2D>().enabled);
        Assert.InRange(robot.transform.position.x, -8, -7);
        Assert.Equal(robot.transform.position.x, Game.Position.x, 2);
        // Let go, it slides to a stop; driven to the ledge and back, the player keeps his seat.
        Game.Do("wait 180");
        // While it rests on solid ground, the physics step's friction takes 0.4 × 9.81 = 3.924
        // units a second off its sliding speed each second at gravity scale 1. The step clamps at
        // zero, so velocity.x can reach exactly 0.
        Assert.Equal(0, robot.GetComponent<Rigidbody2D>().velocity.x);
        Assert.InRange(robot.transform.position.x, 5, 6);
        Game.Do("right 150", "left 30");
        Assert.Equal(Interaction.playerOnRobot, Game.State.PlayerInteractionState);
        Assert.InRange(robot.transform.position.x, 20, 21);
        Animator flame = Game.Find("FlameGun").GetComponent<Animator>();
        // Three of Space set flameOn on the flame gun, and one wait later it is off again.
        Game.Do("key Space 3");
        Assert.True(flame.GetBool("flameOn"));
        Game.Do("wait 1");
        Assert.False(flame.GetBool("flameOn"));
    }

    [Fact]
    public void Job13_TheQuiz()
    {
        Game.Load(1);
        // Two lives, no jackets and the current bullet count are the baseline for the rewards: one
        // more life, one jacket and 30 bullets.
        Game.Health.PlayerLifeCount = 2;
        Game.Jacket.JacketCount = 0;
        Game.MoveTo(8);
        int bullets = Game.Bullets;
        Game.MoveTo(14);
        // About a second at x 14 opens the question and stops scaled time.
        Game.Seconds(1.2f);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Which poles of two magnets attract each other?", Game.Find("Question").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("A north and a south pole", Game.Text("opt3Text"));
        // A wrong answer turns red and its button off. The right one turns green and turns opt2's
        // button off too.
        Game.Do("press opt1");
        Assert.Equal(Color.red, Game.Find("opt1").GetComponent<Image>().color);
        Assert.False(Game.Find("opt1").GetComponent<Button>().enabled);
        Game.Do("press opt3");
        Assert.Equal(Color.green, Game.Find("opt3").GetComponent<Image>().color);
        Assert.False(Game.Find("opt2").GetComponent<Button>().enabled);
        Assert.Equal(3, Game.Health.PlayerLifeCount);
        Assert.Equal(1, Game.Jacket.JacketCount);
        Assert.Equal(bullets + 30, Game.Bullets);
        Assert.Null(Game.Find("QuestionPickup"));
        Game.Seconds(1.2f);
        Assert.Equal("Won: a life, a jacket and 30 bullets.", Game.Text("InfoText"));
        Assert.Equal(0, Time.timeScale);
        // Closing the win panel removes both panels and gives time scale 1 back.
        Game.Do("press closeWin");
        Game.Seconds(1.2f);
        Assert.Null(Game.Find("QuestionPanel"));
        Assert.Null(Game.Find("Win2Panel"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Job14_HelpAndInformation()
    {
        Game.Load(1);
        Game.MoveTo(14);
        // With the question open, help opens and closes with time still stopped; closing the
        // question brings it back.
        Game.Do("wait 70", "press help", "wait 70");
        Assert.Equal("Opposite poles attract, like poles repel.", Game.Find("HelpText").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal(0, Time.timeScale);
        Game.Do("press closeHelp", "wait 70");
        Assert.Null(Game.Find("HelpPanel"));
        Assert.Equal(0, Time.timeScale);
        Game.Do("press closeQuestion", "wait 70");
        Assert.Equal(1, Time.timeScale);
        // The help at x 18 shows its own text and the help2 picture. Info and helpAgain each
        // reopen the help panel.
        Game.MoveTo(18);
        Game.Seconds(1.2f);
        Assert.StartsWith("A solenoid's field", Game.Find("HelpText").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal("help2", Game.Find("HelpImage").GetComponent<Image>().sprite.name);
        Assert.Equal(0, Time.timeScale);
        Game.Do("press closeHelp", "wait 70", "press info");
        Assert.True(Game.Find("HelpPanel"));
        Game.Do("press closeHelp", "wait 70", "press helpAgain", "wait 70");
        Assert.True(Game.Find("HelpPanel"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void Job15_BuildASolenoid()
    {
        // RuleTests.CollectTheParts leaves the three part icons shown and BreakMagnet's animator
        // on. The message and the help follow 2.3 seconds later, and x 14 then stops scaled time.
        RuleTests.CollectTheParts();
        Assert.True(Game.Find("MagnetIcon") && Game.Find("ChargerIcon") && Game.Find("Magnet1Icon"));
        Assert.True(Game.Find("BreakMagnet").GetComponent<Animator>().enabled);
        Game.Seconds(2.3f);
        Assert.StartsWith(" Break", Game.Text("Message"));
        Assert.Equal("Opposite poles attract, like poles repel.", Game.Find("HelpText").GetComponent<TextMeshProUGUI>().text);
        Game.Do("press closeHelp", "wait 70");
        Game.MoveTo(14);
        Assert.Equal(0, Time.timeScale);
        Game.Do("wait 1");
        DragHandler charger = Object.FindObjectsOfType<DragHandler>().First(d => d.name == "Charger");
        Vector3 start = charger.transform.position;
        // The dragged object follows the pointer, so its x becomes the pointer's 300.
        Engine.Drag(charger.gameObject, new Vector2(300, 300));
        Assert.Equal(300, charger.transform.position.x);
        // Dragged onto Magnet, the charger returns to where it started. A part dragged onto the
        // object of its own name is accepted, and the charger is then hidden.
        Game.Do("drag Charger Magnet");
        Assert.Equal(start.x, charger.transform.position.x);
        Game.Do("drag Charger Charger", "drag Magnet Magnet");
        Assert.False(charger.gameObject.activeSelf);
        Assert.Null(Game.Find("CongratsPanel"));
        // Only once the third part is placed does the congratulations panel appear, the horizontal
        // solenoid exist and three objects named Placed remain, with the build UI gone.
        Game.Do("drag Magnet1 Magnet1");
        Assert.True(Game.Find("CongratsPanel"));
        Assert.True(Game.Find("SolenoidHorizontal"));
        Assert.Null(Game.Find("MakeSolenoid"));
        Assert.Null(Game.Find("CollectedUI"));
        Assert.Equal(3, Object.FindObjectsOfType<Transform>().Count(t => t.name == "Placed"));
        Game.Do("press hideSolenoidPanel");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void Job16_StoryMessages()
    {
        Game.Load(1);
        AudioSource.Played.Clear();
        // The trigger at x 4 is used up at once. Its message is typed out within about 3 seconds
        // with the typing sound, and cleared 6 seconds later along with its hide button.
        Game.MoveTo(4);
        Assert.Null(Game.Find("MessageTrigger"));
        Game.Seconds(3.2f);
        Assert.Equal(" Like poles repel, unlike poles attract.", Game.Text("Message"));
        Assert.True(Game.Find("hideMessage"));
        Assert.Contains("popTyping", AudioSource.Played);
        Game.Seconds(6);
        Assert.Equal("", Game.Text("Message"));
        Assert.Null(Game.Find("hideMessage"));
        // The story button types a longer message. hideMessage clears it at once, and the dialogue
        // line stays.
        Game.Do("press story");
        Game.Seconds(7);
        Assert.EndsWith("Tap to magnetise, and watch its charge.", Game.Text("Message"));
        Game.Do("press hideMessage");
        Assert.Equal("", Game.Text("Message"));
        Assert.Equal("The Earth is a giant magnet, its magnetic south pole lies near the geographic north.", Game.Text("Dialogue"));
    }

    [Fact]
    public void Job17_CameraZoom()
    {
        Game.Load(1);
        CinemachineVirtualCamera zoomIn = Game.Find("ZoomIn").GetComponent<CinemachineVirtualCamera>();
        CinemachineVirtualCamera zoomOut = Game.Find("ZoomOut").GetComponent<CinemachineVirtualCamera>();
        // The camera with the higher priority is live. The first arrival at x 22 leaves ZoomOut
        // live, and stepping back to 20 and returning swaps the two.
        Game.MoveTo(22);
        Assert.Equal((0, 1), (zoomIn.Priority, zoomOut.Priority));
        Game.MoveTo(20);
        Game.MoveTo(22);
        Assert.Equal((1, 0), (zoomIn.Priority, zoomOut.Priority));
    }

    [Fact]
    public void Job18_Levels()
    {
        Game.Load(1);
        // Each wait of 1 moves the loading screen on by a third: 0 %, 33 %, 66 %, and then scene 2
        // is active.
        Game.Do("press next");
        Assert.Equal("LEVEL : 2", Game.Text("LevelNum"));
        Assert.Equal("0 % ", Game.Text("Percentage"));
        Game.Do("wait 1");
        Assert.Equal("33 % ", Game.Text("Percentage"));
        Assert.Equal(1 / 3f, Game.Find("Slider").GetComponent<Slider>().value, 3);
        Game.Do("wait 1");
        Assert.Equal("66 % ", Game.Text("Percentage"));
        Game.Do("wait 1");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        // Reloading from the pause menu keeps scene 2 and gives time scale 1 back; next in level 3
        // loads nothing further.
        Game.Do("wait 1", "press pause");
        Assert.Equal(0, Time.timeScale);
        Game.Do("press reload", "wait 4");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, Time.timeScale);
        Game.Do("press home", "wait 4");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Game.Do("press level3", "wait 4");
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Game.Do("press next", "wait 4");
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        LevelsManager levelEnd = Game.Find("LevelEnd").GetComponent<LevelsManager>();
        // With loadOnCollision off, reaching x 120 stays in level 3. With it on, the step back to
        // 118 makes the move to 120 a new contact, and the level end then goes to scene 0.
        levelEnd.Set("loadOnCollision", false);
        Game.MoveTo(120);
        Game.Do("wait 4");
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        levelEnd.Set("loadOnCollision", true);
        Game.MoveTo(118);
        Game.MoveTo(120);
        Game.Do("wait 4");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void Job19_Hazards()
    {
        Game.Load(3);
        // The checks fall 0.5, 1.5, 2.5 and 3.5 seconds after arrival at x 60. First the flames
        // and laser are on; then the laser is off; then the flames are off, with the ball held at
        // about (-14.5, 3) and no killerball; last, one killerball has spawned and the ball is
        // falling.
        Game.MoveTo(60);
        Transform spawner = Game.Find("KillerballSpawner").transform;
        Animator flameAttack = Game.Find("FlameAttack").GetComponent<Animator>();
        Animator carriedFlame = Game.Find("Flame").GetComponent<Animator>();
        LineRenderer laser = Game.Find("Laser").GetComponent<LineRenderer>();
        Transform ball = Game.Find("SuspendedBall").transform;
        Game.Seconds(0.5f);
        Assert.True(flameAttack.GetBool("AttackOn"));
        Assert.True(carriedFlame.GetBool("AttackOn"));
        Assert.InRange(Game.Find("FlameCarrier").transform.position.y, 1.5f, 2.5f);
        Assert.True(laser.enabled);
        Assert.Equal(60.5f, laser.GetPosition(1).x, 2);
        Game.Seconds(1);
        Assert.False(laser.enabled);
        Game.Seconds(1);
        Assert.False(flameAttack.GetBool("AttackOn"));
        Assert.False(carriedFlame.GetBool("AttackOn"));
        Assert.Equal(0, spawner.childCount);
        Assert.InRange(ball.position.x, -14.6f, -14.4f);
        Assert.Equal(3, ball.position.y, 2);
        Game.Seconds(1);
        Assert.Equal(1, spawner.childCount);
        Assert.True(ball.position.y < 2.5f);
    }

    [Fact]
    public void Job20_ThePolarityInverter()
    {
        Game.Load(2);
        List<int> states = new List<int>();
        Action<int> listen = states.Add;
        // The listener is removed before the assert, so a failing assert leaves nothing on the
        // static event. Two presses report 1 then 0.
        EventBroker.OnInvertPolarity += listen;
        Game.Do("press invert", "press invert");
        EventBroker.OnInvertPolarity -= listen;
        Assert.Equal(new[] { 1, 0 }, states);
    }

    [Fact]
    public void Job21_SoundEffectsByName()
    {
        // With the scene loaded twice, a sound played by name and the battery pickup must each
        // still be heard only once.
        Game.Load(1);
        Game.Load(1);
        AudioSource.Played.Clear();
        EventBroker.playSound("selectAns");
        Game.MoveTo(6);
        Assert.Equal(1, AudioSource.Played.Count(n => n == "selectAns"));
        Assert.Equal(1, AudioSource.Played.Count(n => n == "pickup"));
    }

    [Fact]
    public void Job22_InputValidators()
    {
        Game.Load(0);
        // Each typed character passes through the field's validator. The digits field drops the x.
        // The phone field adds the bracket and space after three digits, drops the letter and
        // refuses digits past ten.
        Game.Do("type digits 4x2");
        Assert.Equal("42", Game.Find("digits").GetComponent<TMP_InputField>().text);
        TMP_InputField phone = Game.Find("phone").GetComponent<TMP_InputField>();
        Game.Do("type phone 123");
        Assert.Equal("(123) ", phone.text);
        Game.Do("type phone 4a5-67890");
        Assert.Equal("(123) 456-7890", phone.text);
        Game.Do("type phone 55");
        Assert.Equal("(123) 456-7890", phone.text);
    }

    [Fact]
    public void Job23_DebugAids()
    {
        Game.Load(1);
        Assert.Equal("PlayerOnGroundFlag : True", Game.Text("GroundFlagText"));
        Assert.Equal("Interacting with : noInteraction", Game.Text("InteractionText"));
        // TestBody answers the arrow keys. It covers about 2 more units in the 60 after the key,
        // so it keeps moving once the key is let go.
        GameObject body = Game.Find("TestBody");
        Game.Do("key RightArrow 30");
        Assert.InRange(body.transform.position.x, -18.2f, -17.9f);
        Game.Do("wait 60");
        Assert.InRange(body.transform.position.x, -16.1f, -15.8f);
        // Two presses of up, 10 apart, leave an upward speed of 5 to 6; a third press 5 later
        // leaves it below 5.
        Game.Do("key UpArrow 1", "wait 10", "key UpArrow 1", "wait 5");
        Assert.InRange(body.GetComponent<Rigidbody2D>().velocity.y, 5, 6);
        Game.Do("key UpArrow 1", "wait 5");
        Assert.True(body.GetComponent<Rigidbody2D>().velocity.y < 5);
    }
}
