/*
 * Drives the game's scripts through the shared harness. Each fact builds a scene with the Stage
 * helpers, then feeds input through the joystick, the buttons, Hit, Touch or SendMessage. It
 * advances frames with Play and checks positions, animator flags, the static fields of
 * ControlPlayer1 and ControlPlayer5, PlayerPrefs, the loaded level name and the recorded ad calls.
 * Assertions made straight after Touch or SendMessage, with no Play, show reactions that happen at
 * once. Spawns, destroys and timed effects only show after a frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test a job of the game's scripts, run through the frame loop and SendMessage as the engine runs them.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void StickAimsMovesAndFacesTheHeroAndTheCameraFollows()
    {
        var stage = new Stage();
        var hero = stage.hero.transform;
        var anim = stage.hero.GetComponent<Animator>();
        // With the stick fully right, four frames take the hero from x 0 to x 1, a quarter unit
        // per frame. The camera's x is then checked to equal the hero's.
        stage.joystick.On_Manual(new Vector2(1, 0));
        Play(4);
        Assert.Equal(1f, hero.position.x, 4);
        Assert.Equal(1f, hero.localScale.x);
        Assert.True(anim.GetBool("di"));
        Assert.Equal(new Vector3(1, 0, 0), ControlPlayer1.huongdan);
        // For a straight right aim, the effect sits on vt[0].
        Assert.Equal(stage.player.vt[0].position, stage.effect.transform.position);
        Assert.Equal(hero.position.x, Camera.main.transform.position.x);

        stage.joystick.On_Manual(new Vector2(-1, 0));
        Play();
        Assert.Equal(-1f, hero.localScale.x);
        // Releasing the stick clears "di" but keeps the last facing (-1) and the last aim
        // (-1,0,0), so the hero still aims the way it last looked.
        stage.joystick.On_Manual(new Vector2(0, 0));
        Play();
        Assert.False(anim.GetBool("di"));
        Assert.Equal(-1f, hero.localScale.x);
        Assert.Equal(new Vector3(-1, 0, 0), ControlPlayer1.huongdan);
    }

    [Fact]
    public void HeroFiresTheCurrentWeaponFromTheMuzzleEvery03Seconds()
    {
        var stage = new Stage();
        // The first frame already fires: one clone named "bullet(Clone)" at vt[0], plus one "fire"
        // sound.
        Play();
        var shot = Object.FindObjectsOfType<Bullet>().Single();
        Assert.Equal("bullet(Clone)", shot.gameObject.name);
        Assert.Equal(stage.player.vt[0].position, shot.transform.position);
        Assert.Equal("fire", stage.hero.GetComponent<AudioSource>().played.Single().name);
        // Two more frames add no bullet and the third adds one, so shots come three frames apart.
        Play(2);
        Assert.Single(Object.FindObjectsOfType<Bullet>());
        Play();
        Assert.Equal(2, Object.FindObjectsOfType<Bullet>().Length);
    }

    [Fact]
    public void StandardShotFliesOneSecondAndKillsDich3OnTheThirdHit()
    {
        var prefab = Stage.Shots()[0];
        // The aim is set before Spawn and changed after two frames, yet the shot reaches (2,2,0)
        // after four. So it keeps the aim it was spawned with and moves 0.5 per frame on each
        // axis.
        ControlPlayer1.huongdan = new Vector3(1, 1, 0);
        var shot = Spawn(prefab);
        Play(2);
        ControlPlayer1.huongdan = new Vector3(-1, 0, 0);
        Play(2);
        Assert.Equal(new Vector3(2, 2, 0), shot.transform.position);
        Play(5);
        // Assert.False on an engine object relies on Unity's bool conversion, which turns false
        // once the object is destroyed. Here the shot is gone after nine frames in all.
        Assert.False(shot);

        var enemy = Stage.Solid("dich3", 5, 1);
        // Each of the first two hits destroys its shot and leaves dich3 alive with the score still
        // 0.
        for (int i = 0; i < 2; i++)
        {
            var miss = Spawn(prefab);
            Hit(miss, enemy);
            Play();
            Assert.False(miss);
        }
        Assert.True(enemy);
        Assert.Equal(0, PlayerPrefs.GetInt("score"));
        // The killing shot also hits a dich1 in the same frame. The dich1 survives, though one
        // standard hit kills it elsewhere, so a shot stops counting targets once it has killed.
        // The dich3 kill scores 200.
        var kill = Spawn(prefab);
        Hit(kill, enemy);
        var next = Stage.Solid("dich1", 5.5f, 1);
        Hit(kill, next);
        Play();
        Assert.False(enemy);
        Assert.True(next);
        Assert.Equal(200, PlayerPrefs.GetInt("score"));
        Assert.Equal("no", kill.GetComponent<AudioSource>().played.Single().name);
        // The explosion clone appears at the enemy's position (5,1,0) and is gone four frames
        // later.
        var explosion = Object.FindObjectsOfType<Transform>().Single(t => t.gameObject.name == "die(Clone)").gameObject;
        Assert.Equal(new Vector3(5, 1, 0), explosion.transform.position);
        Play(4);
        Assert.False(explosion);
    }

    [Fact]
    public void PickupsChangeTheWeaponEvenWhileTheHeroIsDead()
    {
        var stage = new Stage();
        Play();
        // With hoatdong false the pickup still works: homdan becomes 2, the pickup is destroyed
        // and "dan" plays.
        ControlPlayer1.hoatdong = false;
        Touch(stage.hero, stage.pickup);
        Play();
        Assert.Equal(2, ControlPlayer1.homdan);
        Assert.False(stage.pickup);
        Assert.Equal("dan", stage.hero.GetComponent<AudioSource>().played.Last().name);
        // Touching an object named homdan sets homdan to 1 at once, without a frame. So the value
        // follows the pickup touched rather than adding up.
        Touch(stage.hero, Stage.Solid("homdan", 1, 0));
        Assert.Equal(1, ControlPlayer1.homdan);
    }

    [Fact]
    public void SpreadShotFansItsThreeShotsAlongTheAimAndLastsOneSecond()
    {
        // With aim (1,0,0) and angle 0, one frame puts the three bullets at x 0.5, spread 0.3
        // above and below the middle one.
        ControlPlayer1.huongdan = new Vector3(1, 0, 0);
        ControlPlayer1.angle = 0;
        var group = Spawn(Stage.Shots()[2]).GetComponent<Bullets3Toa>();
        Play();
        Assert.Equal(new Vector3(0.5f, 0.3f, 0), group.bull1.transform.position);
        Assert.Equal(new Vector3(0.5f, 0, 0), group.bull2.transform.position);
        Assert.Equal(new Vector3(0.5f, -0.3f, 0), group.bull3.transform.position);

        // A spread bullet kills a dich1 but scores nothing and leaves no explosion. Only the
        // bullet that hit is destroyed, and the other two fly on.
        var enemy = Stage.Solid("dich1", 1, 0);
        Hit(group.bull1, enemy);
        Play();
        Assert.False(group.bull1);
        Assert.False(enemy);
        Assert.True(group.bull2);
        Assert.Equal(0, PlayerPrefs.GetInt("score"));
        Assert.DoesNotContain(Object.FindObjectsOfType<Transform>(), t => t.gameObject.name == "die(Clone)");
        // Seven more frames, eight in all, remove the group object and its remaining bullets.
        Play(7);
        Assert.False(group);
        Assert.False(group.bull2);
    }

    [Fact]
    public void EnemyShotFliesLeftAndLocksTheHeroForAboutOneSecond()
    {
        var stage = new Stage();
        var anim = stage.hero.GetComponent<Animator>();
        // A plain solid gets BulletDich and is registered with Engine.Prefab so that Spawn can
        // clone it.
        var prefab = Stage.Solid("bulletdich", 0, 0);
        prefab.AddComponent<BulletDich>();
        Engine.Prefab(prefab);
        Play();
        // Spawned at x 5, the shot is at x 4 after two frames, moving left half a unit per frame.
        var shot = Spawn(prefab, 5);
        Play(2);
        Assert.Equal(4f, shot.transform.position.x);
        Hit(stage.hero, shot);
        Play();
        Assert.True(anim.GetBool("chet"));
        Assert.False(ControlPlayer1.hoatdong);
        Assert.False(shot);

        // While the hero is locked, a second enemy shot is not consumed and touching the goal
        // loads no level.
        var ignored = Spawn(prefab, 5);
        Hit(stage.hero, ignored);
        Touch(stage.hero, stage.goal);
        Play();
        Assert.True(ignored);
        Assert.Equal("", Application.loadedLevelName);
        // Counting from the hit, hoatdong is still false after eight frames and true after nine.
        Play(6);
        Assert.False(ControlPlayer1.hoatdong);
        Play();
        Assert.True(ControlPlayer1.hoatdong);
        Play();
        Assert.False(ignored);
    }

    [Fact]
    public void DeathsTakeTheLivesOneByOneAndTheLastRemovesTheHeroWithOneAd()
    {
        var stage = new Stage();
        var anim = stage.hero.GetComponent<Animator>();
        Play();
        // Touching the ground does not kill. Touching the enemy sets "chet" and clears hoatdong at
        // once.
        Touch(stage.hero, stage.ground);
        Assert.False(anim.GetBool("chet"));
        Touch(stage.hero, stage.enemy);
        Assert.True(anim.GetBool("chet"));
        Assert.False(ControlPlayer1.hoatdong);

        // With homdan 2 and the hero at x 5, a "die" plus one frame takes a life. homdan drops to
        // 0, somang to 2 and "chet" clears. The hero reappears at (3.5,3,0), 1.5 back and 3 up,
        // and the icon tagged mang3 is removed.
        ControlPlayer1.homdan = 2;
        stage.hero.transform.position = new Vector3(5, 0, 0);
        Play();
        stage.hero.SendMessage("die");
        Play();
        Assert.Equal(0, ControlPlayer1.homdan);
        Assert.Equal(2, ControlPlayer1.somang);
        Assert.False(anim.GetBool("chet"));
        Assert.Equal(new Vector3(3.5f, 3, 0), stage.hero.transform.position);
        Assert.Null(GameObject.FindGameObjectWithTag("mang3"));
        Assert.NotNull(GameObject.FindGameObjectWithTag("mang2"));

        // Ads are counted from here. The next two deaths remove mang2, then mang1 and the hero,
        // and record exactly one call, showFullAdsNormal.
        int ads = Activity.calls.Count;
        stage.hero.SendMessage("die");
        Play();
        Assert.Null(GameObject.FindGameObjectWithTag("mang2"));
        Assert.True(stage.hero);
        stage.hero.SendMessage("die");
        Play();
        Assert.Null(GameObject.FindGameObjectWithTag("mang1"));
        Assert.False(stage.hero);
        Assert.Equal(new[] { "showFullAdsNormal" }, Activity.calls.Skip(ads));
    }

    [Fact]
    public void GoalSavesTheStageAndLoadsTheNextWithOneAdAStage()
    {
        var stage = new Stage();
        // From Man_1 the goal writes molevel 1, advances tenman to Man_2 and loads it without a
        // frame. A second goal touch loads Man_3, but over both touches only one ad call is
        // recorded.
        PlayerPrefs.SetString("tenman", "Man_1");
        Play();
        int ads = Activity.calls.Count;
        Touch(stage.hero, stage.goal);
        Assert.Equal(1, PlayerPrefs.GetInt("molevel"));
        Assert.Equal("Man_2", PlayerPrefs.GetString("tenman"));
        Assert.Equal("Man_2", Application.loadedLevelName);
        Touch(stage.hero, stage.goal);
        Assert.Equal("Man_3", Application.loadedLevelName);
        Assert.Equal(ads + 1, Activity.calls.Count);
    }

    [Fact]
    public void EnemiesWalkLeftWithinFourUnitsAndFlyersFallWithinTwo()
    {
        // With ControlPlayer1.x at 0, the walker at x 5 stays put. The flyer at x 3 moves 0.125
        // left with gravityScale 1.
        ControlPlayer1.x = 0;
        var walker = Stage.Make("dich1", 5, 0);
        walker.AddComponent<Dichdi>().speed = 2;
        var flyer = Stage.Make("dich2", 3, 2);
        flyer.AddComponent<Rigidbody2D>();
        flyer.AddComponent<DichBay>();
        Play();
        Assert.Equal(5f, walker.transform.position.x);
        Assert.Equal(2.875f, flyer.transform.position.x);
        Assert.Equal(1f, flyer.GetComponent<Rigidbody2D>().gravityScale);
        // At x 1.5 the walker is 3.5 away and moves 0.25 left. The flyer is 1.375 away and its
        // gravityScale becomes 2.
        ControlPlayer1.x = 1.5f;
        Play();
        Assert.Equal(4.75f, walker.transform.position.x);
        Assert.Equal(2f, flyer.GetComponent<Rigidbody2D>().gravityScale);
    }

    [Fact]
    public void JumpButtonJumpsOnlyWhileStandingOnMap4AndNotCrouching()
    {
        var stage = new Stage();
        var anim = stage.hero.GetComponent<Animator>();
        var body = stage.hero.GetComponent<Rigidbody2D>();
        var sounds = stage.hero.GetComponent<AudioSource>().played;
        Play();
        // Off the ground the press plays "jump" but sets no "nhay", so the sound plays whether or
        // not the jump happens.
        stage.jumpButton.Press();
        Assert.Equal("jump", sounds.Last().name);
        Assert.False(anim.GetBool("nhay"));

        // Standing on the ground, the press sets "nhay" and a y velocity of 7. StopJump clears
        // "nhay".
        Touch(stage.hero, stage.ground);
        stage.jumpButton.Press();
        Assert.True(anim.GetBool("nhay"));
        Assert.Equal(7f, body.velocity.y);
        stage.hero.SendMessage("StopJump");
        Assert.False(anim.GetBool("nhay"));

        // Stick (0.2,-1) lies in the crouch band, and a press there does not jump.
        stage.joystick.On_Manual(new Vector2(0.2f, -1));
        Play();
        stage.jumpButton.Press();
        Assert.False(anim.GetBool("nhay"));
        // Leaving contact with the pickup does not end standing, since the next press jumps.
        // Leaving the ground does end it.
        stage.hero.SendMessage("OnCollisionExit2D", new Collision2D(stage.pickup));
        stage.joystick.On_Manual(new Vector2(0, 0));
        Play();
        stage.jumpButton.Press();
        Assert.True(anim.GetBool("nhay"));
        stage.hero.SendMessage("StopJump");
        stage.hero.SendMessage("OnCollisionExit2D", new Collision2D(stage.ground));
        stage.jumpButton.Press();
        Assert.False(anim.GetBool("nhay"));

        int played = sounds.Count;
        // A fire button-down plays no sound on this hero.
        stage.hero.SendMessage("On_ButtonDown", "btn_fire");
        Assert.Equal(played, sounds.Count);
    }

    [Fact]
    public void JumpWithGroundCheckPassesThroughTheBackgroundWhileAirborne()
    {
        int play = LayerMask.NameToLayer("play"), background = LayerMask.NameToLayer("background");
        var hero = Stage.Body("hero", 0, 0);
        var feet = Stage.Make("groundCheck", 0, -0.5f);
        feet.transform.parent = hero.transform;
        var jump = hero.AddComponent<JumpPlay5>();
        jump.groundCheck = feet.transform;
        // Only the background layer counts as walkable for the ground check under the hero's feet.
        jump.walkableLayerMask = 1 << background;
        var ground = Stage.Solid("map4", 0, -1);
        ground.layer = background;
        var anim = hero.GetComponent<Animator>();
        var body = hero.GetComponent<Rigidbody2D>();
        Play();
        Assert.False(Physics2D.GetIgnoreLayerCollision(play, background));

        // The jump sets velocity (0,8) at once. After one frame, collisions between the play and
        // background layers are ignored.
        hero.SendMessage("On_ButtonDown", "btn_jump");
        Assert.True(anim.GetBool("nhay"));
        Assert.Equal(new Vector2(0, 8), body.velocity);
        Play();
        Assert.True(Physics2D.GetIgnoreLayerCollision(play, background));

        // At y 3 with zero velocity the layers stay apart. Back at y 0, with the feet over map4,
        // the ignore is cleared.
        body.velocity = new Vector2(0, 0);
        hero.transform.position = new Vector3(0, 3, 0);
        Play();
        Assert.True(Physics2D.GetIgnoreLayerCollision(play, background));

        hero.transform.position = new Vector3(0, 0, 0);
        Play();
        Assert.False(Physics2D.GetIgnoreLayerCollision(play, background));
        // From a crouch ("nam") with ControlPlayer1.y at 2, the button leaves the hero at y 1.6
        // with "nam" cleared and zero velocity, instead of jumping.
        anim.SetBool("nam", true);
        ControlPlayer1.y = 2;
        hero.SendMessage("On_ButtonDown", "btn_jump");
        Assert.Equal(1.6f, hero.transform.position.y, 4);
        Assert.False(anim.GetBool("nam"));
        Assert.Equal(new Vector2(0, 0), body.velocity);
    }

    [Fact]
    public void SecondHeroAimsFiresDiesAndRespawnsByItsOwnRules()
    {
        // The second hero gets its own camera, a joystick with speed (2,0) and three life icons
        // tagged mang1 to mang3.
        Stage.Make("Main Camera", 0, 1).AddComponent<Camera>().gameObject.tag = "MainCamera";
        var joystick = Stage.Make("joystick", 0, 0).AddComponent<EasyJoystick>();
        joystick.speed = new Vector2(2, 0);
        var hero = SecondHero(joystick).gameObject;
        var anim = hero.GetComponent<Animator>();
        for (int i = 1; i <= 3; i++)
            Stage.Make("life", i, 4).tag = "mang" + i;
        // homdan 1 is back to 0 after the first frame, which fires one bullet and plays no sound.
        ControlPlayer5.homdan = 1;
        int ads = Activity.calls.Count;
        Play();
        Assert.Equal(0, ControlPlayer5.homdan);
        Assert.Single(Object.FindObjectsOfType<Bullet>());
        Assert.Empty(hero.GetComponent<AudioSource>().played);
        // Three more frames add no bullet and the fourth does, so this hero fires four frames
        // apart.
        Play(3);
        Assert.Single(Object.FindObjectsOfType<Bullet>());
        Play();
        Assert.Equal(2, Object.FindObjectsOfType<Bullet>().Length);

        // Aiming up sets "bantren" but leaves the joystick speed at (2,0).
        joystick.On_Manual(new Vector2(0, 1));
        Play();
        Assert.True(anim.GetBool("bantren"));
        Assert.Equal(new Vector2(2, 0), joystick.speed);
        // The camera follows the hero to x 10, but stays at 10 when the hero jumps to x 80.
        hero.transform.position = new Vector3(10, 0, 0);
        Play();
        Assert.Equal(10f, Camera.main.transform.position.x);
        hero.transform.position = new Vector3(80, 0, 0);
        Play();
        Assert.Equal(10f, Camera.main.transform.position.x);

        // The shot is a plain solid recognised by the name "bulletdich(Clone)". The hit kills the
        // hero and destroys the shot.
        var shot = Stage.Solid("bulletdich(Clone)", 80, 0);
        Hit(hero, shot);
        Play();
        Assert.True(anim.GetBool("chet"));
        Assert.False(shot);
        // A homdan pickup while dead sets homdan to 1, and "die" keeps it at 1. "die" also clears
        // "chet" without a frame and respawns the hero at (78,3,0), two units back.
        Touch(hero, Stage.Solid("homdan", 80, 0));
        Assert.Equal(1, ControlPlayer5.homdan);
        hero.SendMessage("die");
        Assert.Equal(1, ControlPlayer5.homdan);
        Assert.False(anim.GetBool("chet"));
        Assert.Equal(new Vector3(78, 3, 0), hero.transform.position);
        Touch(hero, Stage.Solid("map4", 0, 0));
        Assert.False(anim.GetBool("chet"));
        Touch(hero, Stage.Solid("dich1", 0, 0));
        Assert.True(anim.GetBool("chet"));
        // Two more deaths and a frame remove the hero, and no ad call is recorded for this hero at
        // all.
        hero.SendMessage("die");
        hero.SendMessage("die");
        Play();
        Assert.False(hero);
        Assert.Equal(ads, Activity.calls.Count);
    }

    [Fact]
    public void KeyboardAxesDriveTheAssignedJoystick()
    {
        var joystick = Stage.Make("joystick", 0, 0).AddComponent<EasyJoystick>();
        // A second ManualControl with no joystick assigned stays in the scene while the frame
        // runs. The axes (-1,0.5) reach only the assigned joystick.
        Stage.Make("keys", 0, 0).AddComponent<ManualControl>().Joystick = joystick;
        Stage.Make("no joystick", 0, 0).AddComponent<ManualControl>();
        Input.axes["Horizontal"] = -1;
        Input.axes["Vertical"] = 0.5f;
        Play();
        Assert.Equal(new Vector2(-1, 0.5f), joystick.JoystickAxis);
    }

    [Fact]
    public void ExitButtonLoadsStartMenuOnAnyReleaseWhileEnabled()
    {
        var exit = Stage.Make("exit", 0, 0).AddComponent<ExitButton>();
        var button = Stage.Make("button", 0, 0).AddComponent<EasyButton>();
        button.buttonName = "btn_jump";
        // The released button is btn_jump, yet StartMenu loads, so any button name counts.
        button.Release();
        Assert.Equal("StartMenu", Application.loadedLevelName);

        Application.loadedLevelName = "";
        // A disabled ExitButton ignores the release. So does one destroyed during the frame before
        // it.
        exit.enabled = false;
        button.Release();
        Assert.Equal("", Application.loadedLevelName);
        exit.enabled = true;
        Object.Destroy(exit.gameObject);
        Play();
        button.Release();
        Assert.Equal("", Application.loadedLevelName);
    }

    [Fact]
    public void GuiLayerScalesToTheScreenAndItsButtonLoadsStartMenu()
    {
        // At 2048x1536, a click at (500,720) hits nothing and a click at (1024,1450) hits the Main
        // menu button.
        Screen.width = 2048;
        Screen.height = 1536;
        Stage.Make("gui", 0, 0).AddComponent<GuiLayer>();
        GUI.click = new Vector2(500, 720);
        Play();
        Assert.Equal(new[] { "Box ", "Label Multi layers/camera example and reserved area", "Button Main menu" }, GUI.drawn);
        Assert.Equal("", Application.loadedLevelName);
        GUI.click = new Vector2(1024, 1450);
        Play();
        Assert.Equal("StartMenu", Application.loadedLevelName);
        // Screen is static and shared with other tests, so its size is put back.
        Screen.width = 1024;
        Screen.height = 768;
    }

    [Fact]
    public void EachStagePutsOneExitGameThatQuitsOnTheBackKey()
    {
        new Stage();
        // After two frames a stage holds one ExitGame, and AddToScene does not add a second. Quit
        // is called only once Escape is down.
        Play(2);
        Assert.Single(Object.FindObjectsOfType<ExitGame>());
        ExitGame.AddToScene();
        Assert.Single(Object.FindObjectsOfType<ExitGame>());
        Play();
        Assert.False(Application.quitCalled);
        Input.keysDown.Add(KeyCode.Escape);
        Play();
        Assert.True(Application.quitCalled);
    }
}
