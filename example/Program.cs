// The start: does the engine's part for stage Man_1. It builds the scene's objects from the game's
// classes (Stage), plays frames, delivers the contacts that the engine's physics would, and prints
// what the scripts computed after each step.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

// Each Engine.Play call is one frame of this many seconds. It becomes Time.deltaTime and is added
// to the clock, so with the stick at full right the joystick's own Update moves XAxisTransform by
// 1 × 2 × 0.1 = 0.2 per frame.
const float frame = 0.1f;
var stage = new Stage();
// Saved before the first Engine.Play, which is the frame that sends Start to each behaviour of the
// scene.
PlayerPrefs.SetString("tenman", "Man_1");
// The stub hands back its one shared activity, and Report prints the length of that activity's
// calls list.
var activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
var anim = stage.hero.GetComponent<Animator>();

void Report(string step)
{
    // Where keeps only the names whose bool is true; a name never set reads false.
    var pose = new[] { "di", "bantren", "bancheotren", "bancheoduoi", "nam", "nhay", "chet" }.Where(anim.GetBool);
    Console.WriteLine($"{step}: hero x {stage.hero.transform.position.x:F2}, pose [{string.Join(" ", pose)}], " +
        $"shots in flight {Object.FindObjectsOfType<Bullet>().Length} + spread {Object.FindObjectsOfType<Bullet1>().Length}, " +
        $"score {PlayerPrefs.GetInt("score")}, lives {ControlPlayer1.somang}, weapon {ControlPlayer1.homdan}, " +
        $"tenman {PlayerPrefs.GetString("tenman")}, molevel {PlayerPrefs.GetInt("molevel")}, " +
        $"level loaded \"{Application.loadedLevelName}\", ads asked {activity.calls.Count}");
}

Engine.Play(frame);
Report("first frame");

stage.joystick.On_Manual(new Vector2(1, 0));
var enemyBox = stage.enemy.GetComponent<BoxCollider2D>();
// HashSet.Add returns false for a shot already counted, so a shot that stays in range over several
// frames is delivered once.
var entered = new HashSet<Bullet>();
int hits = 0;
// Ends only once stage.enemy reads false, which the Object bool conversion gives after the engine
// has destroyed it at the end of a frame.
while (stage.enemy)
{
    Engine.Play(frame);
    foreach (var shot in Object.FindObjectsOfType<Bullet>())
    {
        // Without physics, a hit is any shot within 0.5 of the enemy along x, whatever its y.
        if (stage.enemy && Math.Abs(shot.transform.position.x - stage.enemy.transform.position.x) < 0.5f && entered.Add(shot))
        {
            // Goes to every behaviour on the shot, with the enemy's collider as the argument, as a
            // trigger contact would.
            shot.gameObject.SendMessage("OnTriggerEnter2D", enemyBox);
            Console.WriteLine($"  hit {++hits} on dich3 at x {stage.enemy.transform.position.x:F2}, score {PlayerPrefs.GetInt("score")}");
        }
    }
}
Report("stick right until dich3 dies");

stage.joystick.On_Manual(new Vector2(0, 0));
// The ground contact is delivered before the press, outside any frame, as when the hero has
// landed.
stage.hero.SendMessage("OnCollisionEnter2D", new Collision2D(stage.ground));
stage.jumpButton.Press();
Console.WriteLine($"  jump: velocity y {stage.hero.GetComponent<Rigidbody2D>().velocity.y:F2}");
Report("on map4, jump pressed");

// Delivered between frames, so the next Engine.Play is the first Update after the contact.
stage.hero.SendMessage("OnCollisionEnter2D", new Collision2D(stage.pickup));
Engine.Play(frame);
Report("touching homdan1");

for (int i = 0; i < 3; i++)
    Engine.Play(frame);
Report("spread shot");

// Reported with no further frame, so it shows only what the contact handlers did at once.
stage.hero.SendMessage("OnCollisionEnter2D", new Collision2D(stage.goal));
Report("touching vedich");
