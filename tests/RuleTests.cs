/*
 * Parameterised checks of the rules under the jobs: the stick's angle bands for both heroes, the
 * camera's bounds, the ten-stage chain and the hits per enemy and per shot type. Each case builds
 * a fresh Stage and reads results only after Play. Score and stage state are read back from
 * PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on: the aim bands, the stage chain and the hit counts.</summary>
public class RuleTests : GameTest
{
    /// <summary>
    /// These are the animator bools that must be exclusive: a case expects exactly its own pose
    /// set, or none for a null pose.
    /// </summary>
    static readonly string[] Poses = { "di", "bancheotren", "bantren", "bancheoduoi", "nam" };

    /// <summary>
    /// Each band of the stick's angle, for both heroes: muzzle, shot direction, the one pose, the
    /// hitbox, and for ControlPlayer1 the joystick speed and the spread shot's fan.
    /// </summary>
    [Theory]
    [InlineData(-1, 0.18f, 0, -1, 0, "di", false, false, 0, 0.3f)]
    [InlineData(-1, 1, 1, -1, 1, "bancheotren", false, false, 0.3f, 0.3f)]
    [InlineData(0, 1, 4, 0, 1, "bantren", false, true, -0.3f, 0)]
    [InlineData(1, 1, 1, 1, 1, "bancheotren", false, false, -0.3f, 0.3f)]
    [InlineData(1, 0, 0, 1, 0, "di", false, false, 0, 0.3f)]
    [InlineData(1, -1, 2, 1, -1, "bancheoduoi", false, false, 0.3f, 0.3f)]
    [InlineData(0.27f, -1, 3, 1, 0, "nam", true, true, 0, 0.3f)]
    [InlineData(-0.27f, -1, 3, -1, 0, "nam", true, true, 0, 0.3f)]
    [InlineData(-1, -1, 2, -1, -1, "bancheoduoi", false, false, -0.3f, 0.3f)]
    [InlineData(-1, -0.18f, 0, -1, 0, "di", false, false, 0, 0.3f)]
    [InlineData(0, 0, 0, 1, 0, null, false, false, 0, 0.3f)]
    public void AimBands(float stickX, float stickY, int muzzle, float aimX, float aimY, string pose, bool crouch, bool still, float fanX, float fanY)
    {
        var stage = new Stage();
        // The speed starts at (5,5), so the expected (2,0) or (0,0) proves the code wrote it.
        stage.joystick.speed = new Vector2(5, 5);
        // The second hero shares the joystick, so both heroes' aims and poses are checked against
        // the same stick.
        var second = SecondHero(stage.joystick);
        stage.joystick.On_Manual(new Vector2(stickX, stickY));
        Play(2);
        Assert.Equal(new Vector3(aimX, aimY, 0), ControlPlayer1.huongdan);
        Assert.Equal(new Vector3(aimX, aimY, 0), ControlPlayer5.huongdan);
        Assert.Equal(still ? new Vector2(0, 0) : new Vector2(2, 0), stage.joystick.speed);
        foreach (var (hero, vt, effect) in new[] { (stage.hero, stage.player.vt, stage.effect), (second.gameObject, second.vt, second.effect) })
        {
            Assert.Equal(vt[muzzle].position, effect.transform.position);
            var anim = hero.GetComponent<Animator>();
            // Poses.Where(anim.GetBool) lists every pose that is set, which is compared with the
            // expected one.
            Assert.Equal(Poses.Where(p => p == pose), Poses.Where(anim.GetBool));
            var hitbox = hero.GetComponentInChildren<BoxCollider2D>();
            Assert.Equal(crouch ? new Vector2(0.78f, 0.35f) : new Vector2(0.35f, 0.9f), hitbox.size);
            Assert.Equal(crouch ? new Vector2(-0.14f, -0.25f) : new Vector2(-0.14f, 0), hitbox.center);
        }
        var spread = Spawn(Stage.Shots()[2]).GetComponent<Bullets3Toa>();
        Play();
        // For stick (1,1) with fan (-0.3,0.3), bull1 is expected at
        // (0,0.15)+(0.5,0.5)+(-0.15,0.15) = (0.35,0.8) and bull3 at (0.65,0.2).
        var aim = new Vector3(aimX, aimY, 0) * 0.5f;
        var fan = new Vector3(fanX, fanY, 0) * 0.5f;
        AssertNear(new Vector3(0, 0.15f, 0) + aim + fan, spread.bull1.transform.position);
        AssertNear(aim, spread.bull2.transform.position);
        AssertNear(new Vector3(0, -0.15f, 0) + aim - fan, spread.bull3.transform.position);
    }

    /// <summary>
    /// Compares x and y to four decimal places and ignores z.
    /// </summary>
    static void AssertNear(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 4);
        Assert.Equal(expected.y, actual.y, 4);
    }

    [Fact]
    public void CameraStopsFollowingFourUnitsBeforeTheGoalAndLeftOfZero()
    {
        var stage = new Stage();
        // The camera stays at x 0 when the hero is at x -3, follows to x 20, and holds at 20 when
        // the hero is at x 26.5.
        foreach (var (heroX, cameraX) in new[] { (-3f, 0f), (20f, 20f), (26.5f, 20f) })
        {
            stage.hero.transform.position = new Vector3(heroX, 0, 0);
            Play();
            Assert.Equal(cameraX, Camera.main.transform.position.x);
        }
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    [InlineData(4)]
    [InlineData(5)]
    [InlineData(6)]
    [InlineData(7)]
    [InlineData(8)]
    [InlineData(9)]
    [InlineData(10)]
    public void StageChainRunsFromMan1ToMan10ThenMenu(int stage)
    {
        var scene = new Stage();
        PlayerPrefs.SetString("tenman", "Man_" + stage);
        Play();
        Touch(scene.hero, scene.goal);
        // Stages 1 to 9 load and store the next stage and write their own number to molevel. Stage
        // 10 loads Menu, keeps tenman at Man_10 and leaves molevel at 0.
        Assert.Equal(stage < 10 ? "Man_" + (stage + 1) : "Menu", Application.loadedLevelName);
        Assert.Equal(stage < 10 ? "Man_" + (stage + 1) : "Man_10", PlayerPrefs.GetString("tenman"));
        Assert.Equal(stage < 10 ? stage : 0, PlayerPrefs.GetInt("molevel"));
    }

    /// <summary>Hits that each enemy takes from either shot type, whatever another enemy took, and what a standard shot's kill scores.</summary>
    [Theory]
    [InlineData("dich1", 1, 100)]
    [InlineData("dich2", 1, 100)]
    [InlineData("dich7", 1, 100)]
    [InlineData("dich8_1", 1, 100)]
    [InlineData("dich8", 3, 100)]
    [InlineData("dich3", 3, 200)]
    [InlineData("dich4", 3, 200)]
    [InlineData("dich5", 5, 300)]
    [InlineData("dich6", 5, 300)]
    public void HitCountsPerEnemy(string name, int hits, int score)
    {
        var prefabs = Stage.Shots();
        foreach (bool spread in new[] { false, true })
        {
            // Each enemy is run with the standard shot, then with the middle bullet of a spread
            // group.
            GameObject Shot() => spread ? Spawn(prefabs[2]).GetComponent<Bullets3Toa>().bull2 : Spawn(prefabs[0]);
            // A second enemy of the same name takes one hit fewer than it needs, to show hits are
            // counted per object.
            var other = Stage.Solid(name, 3, 0);
            for (int i = 1; i < hits; i++)
                Hit(Shot(), other);
            var enemy = Stage.Solid(name, 2, 0);
            for (int i = 1; i <= hits; i++)
            {
                Assert.True(enemy);
                var shot = Shot();
                Hit(shot, enemy);
                Play();
                // A standard shot is destroyed on every hit except the killing one. A spread
                // bullet is destroyed on every hit.
                Assert.Equal(spread || i < hits, !shot);
            }
            Assert.False(enemy);
            Assert.True(other);
            // Spread kills add nothing, so the score read after the spread pass is still the
            // standard kill's.
            Assert.Equal(score, PlayerPrefs.GetInt("score"));
        }
    }

    [Fact]
    public void TheTwoShotTypesCountHitsApart()
    {
        var prefabs = Stage.Shots();
        var enemy = Stage.Solid("dich3", 2, 0);
        // Two standard hits and one spread hit leave dich3 alive, and a third standard hit kills
        // it, so the spread hit did not count toward the standard three.
        Hit(Spawn(prefabs[0]), enemy);
        Hit(Spawn(prefabs[0]), enemy);
        Hit(Spawn(prefabs[2]).GetComponent<Bullets3Toa>().bull1, enemy);
        Play();
        Assert.True(enemy);
        Hit(Spawn(prefabs[0]), enemy);
        Play();
        Assert.False(enemy);
    }
}
