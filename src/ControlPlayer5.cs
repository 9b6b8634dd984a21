/*
 * Drives a hero variant with the same joystick aiming as ControlPlayer1. Update maps the stick
 * angle to one of eight sectors, setting the muzzle index vtdan, the static direction huongdan,
 * the animator flags and the body collider. Fire spawns bullet[homdan] at the chosen muzzle every
 * 0.5 s, and nothing here pauses it. Collisions only start the death animation. die spends one of
 * three lives and either respawns the hero two units behind the last x or destroys it. Its static
 * fields are separate from those of ControlPlayer1 despite the shared names.
 */
using UnityEngine;

public class ControlPlayer5 : MonoBehaviour
{
    public EasyJoystick myJoystick;

    Animator anim;

    /// <summary>
    /// Bullet prefabs indexed by homdan, which is 0 from Start and 1 after the homdan pickup.
    /// </summary>
    public GameObject[] bullet;

    public GameObject effect;

    /// <summary>
    /// Muzzle points indexed by vtdan: 0 level, 1 diagonal up, 2 diagonal down, 3 prone, 4 straight
    /// up.
    /// </summary>
    public Transform[] vt;

    /// <summary>
    /// Aim direction in unit steps, such as (-1, 1, 0) for up-left; public static so it can be read
    /// without a reference to this component.
    /// </summary>
    public static Vector3 huongdan;

    /// <summary>
    /// Last horizontal facing, true for right, restored when the stick is released.
    /// </summary>
    bool pos = true;

    public static float angle;

    int vtdan;

    /// <summary>
    /// Hero x copied each frame; die respawns from the last copied value.
    /// </summary>
    public static float x;

    public static int homdan;

    /// <summary>
    /// Lives left, starting at 3; die removes the icon tagged mang3, mang2 or mang1 as the count
    /// reaches 2, 1 or 0.
    /// </summary>
    public static int somang;

    /// <summary>
    /// Sets three lives, a 5:3 camera aspect and the default aim and weapon, then starts Fire at
    /// once, repeating every 0.5 s.
    /// </summary>
    void Start()
    {
        somang = 3;
        Camera.main.aspect = 5.0f / 3.0f;
        anim = GetComponent<Animator>();
        huongdan = new Vector3(1, 0, 0);
        InvokeRepeating("Fire", 0, 0.5f);
        vtdan = 0;
        homdan = 0;
    }

    /// <summary>
    /// Fires even during the death animation, because nothing in this class checks for it.
    /// </summary>
    void Fire()
    {
        Instantiate(bullet[homdan], vt[vtdan].transform.position, Quaternion.identity);
    }

    void Update()
    {
        // Copied before any other step so die can use the latest position.
        x = gameObject.transform.position.x;
        // hieu ung huong dan
        effect.transform.position = vt[vtdan].transform.position;
        // di chuyen map
		if(gameObject.transform.position.x >=71.85f)
		{
				
		}
		else
        if (gameObject.transform.position.x >= 0)
        {
            Camera.main.transform.position = new Vector3(transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z);
        }
        // A zero x leaves the facing and pos as they were.
        if (myJoystick.JoystickAxis.x > 0)
        {
            FaceRight();
            pos = true;
        }
        else
            if (myJoystick.JoystickAxis.x < 0)
        {
            FaceLeft();
            pos = false;
        }
        // toa do cua joystick 
        angle = Mathf.Atan2(myJoystick.JoystickAxis.y, myJoystick.JoystickAxis.x) * Mathf.Rad2Deg;
        if (angle > 150)
        {
            vtdan = 0;
            huongdan = new Vector3(-1, 0, 0);
            anim.SetBool("bantren", false);
            anim.SetBool("di", true);
            anim.SetBool("bancheotren", false);
            anim.SetBool("bancheoduoi", false);
            anim.SetBool("nam", false);
            gameObject.GetComponentInChildren<BoxCollider2D>().size = new Vector2(0.35f, 0.9f);
            gameObject.GetComponentInChildren<BoxCollider2D>().center = new Vector2(-0.14f, 0);
        }
        else if (angle > 120)
        {
            vtdan = 1;
            huongdan = new Vector3(-1, 1, 0);
            anim.SetBool("bantren", false);
            anim.SetBool("di", false);
            anim.SetBool("bancheotren", true);
            anim.SetBool("bancheoduoi", false);
            anim.SetBool("nam", false);
            gameObject.GetComponentInChildren<BoxCollider2D>().size = new Vector2(0.35f, 0.9f);
            gameObject.GetComponentInChildren<BoxCollider2D>().center = new Vector2(-0.14f, 0);

        }
        else if (angle > 60)
        {
            vtdan = 4;
            huongdan = new Vector3(0, 1, 0);
            anim.SetBool("bantren", true);
            anim.SetBool("di", false);
            anim.SetBool("bancheotren", false);
            anim.SetBool("bancheoduoi", false);
            anim.SetBool("nam", false);
            gameObject.GetComponentInChildren<BoxCollider2D>().size = new Vector2(0.35f, 0.9f);
            gameObject.GetComponentInChildren<BoxCollider2D>().center = new Vector2(-0.14f, 0);

        }
        else if (angle > 30)
        {
            vtdan = 1;
            huongdan = new Vector3(1, 1, 0);
            anim.SetBool("bancheotren", true);
            anim.SetBool("di", false);
            anim.SetBool("bantren", false);
            anim.SetBool("bancheoduoi", false);
            anim.SetBool("nam", false);
            gameObject.GetComponentInChildren<BoxCollider2D>().size = new Vector2(0.35f, 0.9f);
            gameObject.GetComponentInChildren<BoxCollider2D>().center = new Vector2(-0.14f, 0);
        }
        else
            if (angle > -30 && angle <= 30)
        {
            vtdan = 0;
            huongdan = new Vector3(1, 0, 0);
            anim.SetBool("di", true);
            anim.SetBool("bantren", false);
            anim.SetBool("bancheotren", false);
            anim.SetBool("bancheoduoi", false);
            anim.SetBool("nam", false);
            gameObject.GetComponentInChildren<BoxCollider2D>().size = new Vector2(0.35f, 0.9f);
            gameObject.GetComponentInChildren<BoxCollider2D>().center = new Vector2(-0.14f, 0);
        }
        else if (angle > -60)
        {
            vtdan = 2;
            huongdan = new Vector3(1, -1, 0);
            anim.SetBool("bancheoduoi", true);
            anim.SetBool("di", false);
            anim.SetBool("bantren", false);
            anim.SetBool("bancheotren", false);
            anim.SetBool("nam", false);
            gameObject.GetComponentInChildren<BoxCollider2D>().size = new Vector2(0.35f, 0.9f);
            gameObject.GetComponentInChildren<BoxCollider2D>().center = new Vector2(-0.14f, 0);
        }
        else if (angle > -90)
        {
            vtdan = 3;
            huongdan = new Vector3(1, 0, 0);
            anim.SetBool("nam", true);
            anim.SetBool("di", false);
            anim.SetBool("bantren", false);
            anim.SetBool("bancheotren", false);
            anim.SetBool("bancheoduoi", false);
            gameObject.GetComponentInChildren<BoxCollider2D>().size = new Vector2(0.78f, 0.35f);
            gameObject.GetComponentInChildren<BoxCollider2D>().center = new Vector2(-0.14f, -0.25f);
        }
        else if (angle > -120)
        {
            vtdan = 3;
            huongdan = new Vector3(-1, 0, 0);
            anim.SetBool("nam", true);
            anim.SetBool("di", false);
            anim.SetBool("bantren", false);
            anim.SetBool("bancheotren", false);
            anim.SetBool("bancheoduoi", false);
            gameObject.GetComponentInChildren<BoxCollider2D>().size = new Vector2(0.78f, 0.35f);
            gameObject.GetComponentInChildren<BoxCollider2D>().center = new Vector2(-0.14f, -0.25f);

        }
        else if (angle > -150)
        {
            vtdan = 2;
            huongdan = new Vector3(-1, -1, 0);
            anim.SetBool("bantren", false);
            anim.SetBool("di", false);
            anim.SetBool("bancheotren", false);
            anim.SetBool("bancheoduoi", true);
            anim.SetBool("nam", false);
            gameObject.GetComponentInChildren<BoxCollider2D>().size = new Vector2(0.35f, 0.9f);
            gameObject.GetComponentInChildren<BoxCollider2D>().center = new Vector2(-0.14f, 0);

        }
        else if (angle > -180)
        {
            vtdan = 0;
            huongdan = new Vector3(-1, 0, 0);
            anim.SetBool("bantren", false);
            anim.SetBool("di", true);
            anim.SetBool("bancheotren", false);
            anim.SetBool("bancheoduoi", false);
            anim.SetBool("nam", false);
            gameObject.GetComponentInChildren<BoxCollider2D>().size = new Vector2(0.35f, 0.9f);
            gameObject.GetComponentInChildren<BoxCollider2D>().center = new Vector2(-0.14f, 0);

        }

        // Runs last, so a released stick ends in a standing pose facing the last direction with
        // the level muzzle.
        if (myJoystick.JoystickAxis.x == 0)
        {
            if (myJoystick.JoystickAxis.y == 0)
            {
                vtdan = 0;
                if (!pos)
                {
                    FaceLeft();
                    huongdan = new Vector3(-1, 0, 0);
                }
                else
                {
                    FaceRight();
                    huongdan = new Vector3(1, 0, 0);
                }
                anim.SetBool("di", false);
                anim.SetBool("bantren", false);
                anim.SetBool("bancheotren", false);
                anim.SetBool("bancheoduoi", false);
                anim.SetBool("nam", false);
                gameObject.GetComponentInChildren<BoxCollider2D>().size = new Vector2(0.35f, 0.9f);
                gameObject.GetComponentInChildren<BoxCollider2D>().center = new Vector2(-0.14f, 0);
            }
        }

    }
    /// <summary>
    /// Forces the facing to the left. FaceRight forces the right.
    /// </summary>
    void FaceLeft()
    {
        Vector3 thisScale = transform.localScale;
        thisScale.x = -1;
        transform.localScale = thisScale;
    }
    void FaceRight()
    {
        Vector3 thisScale = transform.localScale;
        thisScale.x = 1;
        transform.localScale = thisScale;
    }
    /// <summary>
    /// Clones made by Instantiate carry the (Clone) suffix, which is how enemy bullets are matched.
    /// Every hit starts the death animation and removes the bullet, even if the hero is already
    /// dying.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col2)
    {
        if (col2.gameObject.name == "bulletdich(Clone)")
        {
            anim.SetBool("chet", true);
            Destroy(col2.gameObject);
        }
    }
    /// <summary>
    /// The homdan pickup switches to bullet 1; any other contact except map4 starts the death
    /// animation, and the other object is left in place.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col1)
    {
        if (col1.gameObject.name == "homdan")
        {
            homdan = 1;
            Destroy(col1.gameObject);
        }
        else
        {
            if (col1.gameObject.name != "map4")
            {
                anim.SetBool("chet", true);
            }
        }
    }
    /// <summary>
    /// Drops one life and removes the matching icon. With lives left it clears chet and respawns at
    /// (x - 2, 3, 0), so x 30 gives (28, 3, 0); with none left it destroys the hero. homdan keeps
    /// its value across a respawn.
    /// </summary>
    void die()
    {
        somang--;
        if (somang == 2)
        {
            Destroy(GameObject.FindGameObjectWithTag("mang3"));
        }
        else
        if (somang == 1)
        {
            Destroy(GameObject.FindGameObjectWithTag("mang2"));
        }
        else
        if (somang == 0)
        {
            Destroy(GameObject.FindGameObjectWithTag("mang1"));
        }
        if (somang > 0)
        {
            anim.SetBool("chet", false);
            gameObject.transform.position = new Vector3(x - 2f, 3, 0);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }
}
