using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test a job of the game's scripts, run through the frame loop and SendMessage as the engine runs them.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void Job01_StickAimsMovesAndFacesTheHeroAndTheCameraFollows()
    {
        var stage = new Stage();
        var hero = stage.hero.transform;
        var anim = stage.hero.GetComponent<Animator>();
        stage.joystick.On_Manual(new Vector2(1, 0));
        Play(4);
        Assert.Equal(1f, hero.position.x, 4);
        Assert.Equal(1f, hero.localScale.x);
        Assert.True(anim.GetBool("di"));
        Assert.Equal(new Vector3(1, 0, 0), ControlPlayer1.huongdan);
        Assert.Equal(stage.player.vt[0].position, stage.effect.transform.position);
        Assert.Equal(hero.position.x, Camera.main.transform.position.x);

        stage.joystick.On_Manual(new Vector2(-1, 0));
        Play();
        Assert.Equal(-1f, hero.localScale.x);
        stage.joystick.On_Manual(new Vector2(0, 0));
        Play();
        Assert.False(anim.GetBool("di"));
        Assert.Equal(-1f, hero.localScale.x);
        Assert.Equal(new Vector3(-1, 0, 0), ControlPlayer1.huongdan);
    }

    [Fact]
    public void Job02_HeroFiresTheCurrentWeaponFromTheMuzzleEvery03Seconds()
    {
        var stage = new Stage();
        Play();
        var shot = Object.FindObjectsOfType<Bullet>().Single();
        Assert.Equal("bullet(Clone)", shot.gameObject.name);
        Assert.Equal(stage.player.vt[0].position, shot.transform.position);
        Assert.Equal("fire", stage.hero.GetComponent<AudioSource>().played.Single().name);
        Play(2);
        Assert.Single(Object.FindObjectsOfType<Bullet>());
        Play();
        Assert.Equal(2, Object.FindObjectsOfType<Bullet>().Length);
    }

    [Fact]
    public void Job03_StandardShotFliesOneSecondAndKillsDich3OnTheThirdHit()
    {
        var prefab = Stage.Shots()[0];
        ControlPlayer1.huongdan = new Vector3(1, 1, 0);
        var shot = Spawn(prefab);
        Play(2);
        ControlPlayer1.huongdan = new Vector3(-1, 0, 0);
        Play(2);
        Assert.Equal(new Vector3(2, 2, 0), shot.transform.position);
        Play(5);
        Assert.False(shot);

        var enemy = Stage.Solid("dich3", 5, 1);
        for (int i = 0; i < 2; i++)
        {
            var miss = Spawn(prefab);
            Hit(miss, enemy);
            Play();
            Assert.False(miss);
        }
        Assert.True(enemy);
        Assert.Equal(0, PlayerPrefs.GetInt("score"));
        var kill = Spawn(prefab);
        Hit(kill, enemy);
        Play();
        Assert.False(enemy);
        Assert.Equal(200, PlayerPrefs.GetInt("score"));
        Assert.Equal("no", kill.GetComponent<AudioSource>().played.Single().name);
        var explosion = Object.FindObjectsOfType<Transform>().Single(t => t.gameObject.name == "die(Clone)").gameObject;
        Assert.Equal(new Vector3(5, 1, 0), explosion.transform.position);
        Play(4);
        Assert.False(explosion);
    }

    [Fact]
    public void Job16_EachStagePutsOneExitGameThatQuitsOnTheBackKey()
    {
        new Stage();
        Play(2);
        Assert.Single(Object.FindObjectsOfType<ExitGame>());
        ExitGame.a();
        Assert.Single(Object.FindObjectsOfType<ExitGame>());
        Play();
        Assert.False(Application.quitCalled);
        Input.keysDown.Add(KeyCode.Escape);
        Play();
        Assert.True(Application.quitCalled);
    }
}
