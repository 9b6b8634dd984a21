using UnityEngine;

/// <summary>
/// The objects that a stage's scene would hold, made from the game's classes: the camera, the hero
/// with its muzzles and life icons, the joystick and the jump button, the goal, the ground, one
/// enemy, one pickup, and the shot and explosion prefabs.
/// </summary>
public class Stage
{
    public readonly GameObject hero, effect, goal, ground, enemy, pickup;
    public readonly ControlPlayer1 player;
    public readonly EasyJoystick joystick;
    public readonly EasyButton jumpButton;

    public Stage()
    {
        Make("Main Camera", 0, 1).AddComponent<Camera>().gameObject.tag = "MainCamera";
        joystick = Make("joystick", 0, 0).AddComponent<EasyJoystick>();
        joystick.speed = new Vector2(2, 0);
        hero = Body("hero", 0, 0);
        joystick.XAxisTransform = hero.transform;
        effect = Make("effect", 0, 0);
        goal = Solid("vedich", 30, 0);
        ground = Solid("map4", 0, -1);
        ground.layer = LayerMask.NameToLayer("background");
        ground.GetComponent<BoxCollider2D>().size = new Vector2(100, 1);
        enemy = Solid("dich3", 6, 0);
        enemy.AddComponent<Dichdi>();
        pickup = Solid("homdan1", 3, 0);
        for (int i = 1; i <= 3; i++)
            Make("life", i - 4, 4).tag = "mang" + i;
        player = hero.AddComponent<ControlPlayer1>();
        player.myJoystick = joystick;
        player.bullet = Shots();
        player.effect = effect;
        player.vt = Muzzles(hero);
        player.fire = new AudioClip { name = "fire" };
        player.dan = new AudioClip { name = "dan" };
        player.vedich = goal;
        hero.AddComponent<JumpPlay>().jumpPlay = new AudioClip { name = "jump" };
        jumpButton = Make("jump button", 0, 0).AddComponent<EasyButton>();
        jumpButton.buttonName = "btn_jump";
        jumpButton.receiverGameObject = hero;
    }

    public static GameObject Make(string name, float x, float y)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    public static GameObject Solid(string name, float x, float y)
    {
        var go = Make(name, x, y);
        go.AddComponent<BoxCollider2D>();
        return go;
    }

    /// <summary>A hero without its controller: Animator, AudioSource, Rigidbody2D and a child hitbox.</summary>
    public static GameObject Body(string name, float x, float y)
    {
        var body = Make(name, x, y);
        body.layer = LayerMask.NameToLayer("play");
        body.AddComponent<Animator>();
        body.AddComponent<AudioSource>();
        body.AddComponent<Rigidbody2D>();
        Solid("hitbox", x, y).transform.parent = body.transform;
        return body;
    }

    /// <summary>The five muzzles: ahead, up ahead, down ahead, crouching and straight up.</summary>
    public static Transform[] Muzzles(GameObject body)
    {
        var offsets = new[] { new Vector3(0.5f, 0.1f, 0), new Vector3(0.4f, 0.5f, 0), new Vector3(0.4f, -0.3f, 0), new Vector3(0.5f, -0.35f, 0), new Vector3(0.1f, 0.7f, 0) };
        var muzzles = new Transform[offsets.Length];
        for (int i = 0; i < offsets.Length; i++)
        {
            var at = body.transform.position + offsets[i];
            muzzles[i] = Make("vt" + i, at.x, at.y).transform;
            muzzles[i].parent = body.transform;
        }
        return muzzles;
    }

    /// <summary>The shot prefabs: two standard shots, then the spread shot with its three children.</summary>
    public static GameObject[] Shots()
    {
        var explosion = Make("die", 0, 0);
        Engine.Prefab(explosion);
        var shots = new GameObject[3];
        for (int i = 0; i < 2; i++)
        {
            shots[i] = Solid(i == 0 ? "bullet" : "bullet1", 0, 0);
            shots[i].AddComponent<AudioSource>();
            var bullet = shots[i].AddComponent<Bullet>();
            bullet.no = new AudioClip { name = "no" };
            bullet.die = explosion;
        }
        shots[2] = Make("bullets3toa", 0, 0);
        var spread = shots[2].AddComponent<Bullets3Toa>();
        var parts = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            parts[i] = Solid("bullet3", 0, 0.15f * (1 - i));
            parts[i].AddComponent<Bullet1>();
            parts[i].transform.parent = shots[2].transform;
        }
        spread.bull1 = parts[0];
        spread.bull2 = parts[1];
        spread.bull3 = parts[2];
        foreach (var shot in shots)
            Engine.Prefab(shot);
        return shots;
    }
}
