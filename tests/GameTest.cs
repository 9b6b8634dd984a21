using UnityEngine;
using Xunit;

// The game's state is static, as in the engine: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene, with no saved settings and no weapon carried over.</summary>
public abstract class GameTest
{
    protected const float Frame = 0.125f;

    protected GameTest()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        ControlPlayer1.homdan = 0;
        ControlPlayer1.time = 1;
    }

    protected static void Play(int frames = 1)
    {
        for (int i = 0; i < frames; i++)
            Engine.Play(Frame);
    }

    protected static AndroidJavaObject Activity =>
        new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");

    protected static void Touch(GameObject hero, GameObject other) => hero.SendMessage("OnCollisionEnter2D", new Collision2D(other));

    /// <summary>The trigger the engine sends when the receiver (a shot, or the hero) overlaps the other object's collider with its own enabled one.</summary>
    protected static void Hit(GameObject receiver, GameObject other)
    {
        if (receiver.GetComponentInChildren<Collider2D>().enabled)
            receiver.SendMessage("OnTriggerEnter2D", other.GetComponent<BoxCollider2D>());
    }

    protected static GameObject Spawn(GameObject prefab, float x = 0) => (GameObject)Object.Instantiate(prefab, new Vector3(x, 0, 0), Quaternion.identity);

    /// <summary>A second hero with ControlPlayer5 on the given joystick, as a scene of that controller holds it.</summary>
    protected static ControlPlayer5 SecondHero(EasyJoystick joystick)
    {
        var hero = Stage.Body("hero5", 0, 0).AddComponent<ControlPlayer5>();
        hero.myJoystick = joystick;
        hero.bullet = Stage.Shots();
        hero.effect = Stage.Make("effect5", 0, 0);
        hero.vt = Stage.Muzzles(hero.gameObject);
        return hero;
    }
}
