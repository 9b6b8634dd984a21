/*
 * Drives the player-one hero. Each frame Update reads the joystick, flips the sprite and picks one
 * of eight aim sectors from the stick angle. That sector sets the muzzle index vtdan, the static
 * direction huongdan, the animator flags, the body collider and the joystick speed. Fire runs on a
 * timer and spawns the current bullet prefab at the muzzle Update chose last. A hit clears
 * hoatdong and starts the death animation; Update then counts the static time down to revive the
 * hero, while die spends a life and either respawns or destroys the hero. Touching the goal while
 * alive moves the saved level in PlayerPrefs forward and loads the next scene.
 */
using System;
using UnityEngine;

public class ControlPlayer1 : MonoBehaviour
{
    /// <summary>
    /// Source of the stick vector read every frame; each aim sector also rewrites its speed.
    /// </summary>
    public EasyJoystick myJoystick;

    Animator anim;

    /// <summary>
    /// Bullet prefabs indexed by homdan, which is 0 until a pickup, 1 after homdan and 2 after
    /// homdan1, so at least three entries are needed.
    /// </summary>
    public GameObject[] bullet;

    public GameObject effect;

    /// <summary>
    /// Muzzle points indexed by vtdan: 0 level, 1 diagonal up, 2 diagonal down, 3 prone, 4 straight
    /// up, so five entries are needed.
    /// </summary>
    public Transform[] vt;

    /// <summary>
    /// Seconds left before a dead hero becomes active again; handleTimeChet counts it down and sets
    /// it back to 1.
    /// </summary>
    public static float time = 1;

    /// <summary>
    /// Aim direction in unit steps from the last frame, such as (1, -1, 0) for down-right; public
    /// static so it can be read without a reference to this component.
    /// </summary>
    public static Vector3 huongdan;

    /// <summary>
    /// Last horizontal facing, true for right; it keeps the facing when the stick is released.
    /// </summary>
    bool pos = true;

    /// <summary>
    /// Stick angle in degrees from Atan2, between -180 and 180, with 0 pointing right and 90
    /// pointing up.
    /// </summary>
    public static float angle;

    /// <summary>
    /// Index into vt for the current aim; it also places the effect object.
    /// </summary>
    int vtdan;

    /// <summary>
    /// Hero position copied every Update; die respawns relative to the last copied x.
    /// </summary>
    public static float x;

    public static float y;

    /// <summary>
    /// Index into bullet for the next shot; being static it keeps its value across scene loads
    /// until die sets it back to 0.
    /// </summary>
    public static int homdan;

    /// <summary>
    /// Lives left, set to 3 in Start; die removes the icon tagged mang3, mang2 or mang1 as the
    /// count drops to 2, 1 or 0.
    /// </summary>
    public static int somang;

    /// <summary>
    /// False while the hero is dead. Hits and the goal are ignored, and Fire shoots nothing, until
    /// handleTimeChet sets it back to true.
    /// </summary>
    public static bool hoatdong;

	public AudioClip fire;

	public AudioClip dan;

	/// <summary>
	/// Goal object; the camera stops following once the hero is within 4 units of it, and touching
	/// it loads the next level.
	/// </summary>
	public GameObject vedich;

	/// <summary>
	/// Handle to the running Android activity, fetched in Start and used for one call at the goal
	/// or on the last death.
	/// </summary>
	AndroidJavaClass jc;
	AndroidJavaObject jo;
	
	
	/// <summary>
	/// Makes sure showFullAdsNormal is called on the activity at most once per hero instance,
	/// whether the goal or the last death reaches it first.
	/// </summary>
	bool isload;

	/// <summary>
	/// Sets up state for a new scene: three lives, a forced 5:3 camera aspect, a rightward aim and
	/// the timed Fire loop. homdan is not set here, so a weapon picked up in an earlier scene
	/// carries over.
	/// </summary>
	void Start()
    {
        somang = 3;
        Camera.main.aspect = 5.0f / 3.0f;
        anim = GetComponent<Animator>();
        huongdan = new Vector3(1, 0, 0);
        // Fire runs every 0.3 s from the first frame and shoots only while hoatdong is true.
        InvokeRepeating("Fire", 0, 0.3f);
        vtdan = 0;
        hoatdong = true;
        isload = false;

		//ad
		jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		ExitGame.AddToScene();
    }

    /// <summary>
    /// Spawns bullet[homdan] at muzzle vt[vtdan] with no rotation, so each shot follows the aim
    /// from the latest Update.
    /// </summary>
    void Fire()
    {
        if (hoatdong == false)
            return;
		audio.PlayOneShot(fire);
        Instantiate(bullet[homdan], vt[vtdan].transform.position, Quaternion.identity);
    }

    void Update()
    {
        // While dead, the revive timer ticks here, but the rest of Update still runs, so aim,
        // facing and camera keep changing.
        if (hoatdong == false)
        {
            handleTimeChet();
        }
        x = gameObject.transform.position.x;
        y = gameObject.transform.position.y;
        // huong dan
        effect.transform.position = vt[vtdan].transform.position;
        // di chuyen map
        if ((vedich.transform.position.x - x) <= 4)
        {
        }
        else
        if (gameObject.transform.position.x >= 0)
        {
            Camera.main.transform.position = new Vector3(transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z);
        }
        // A zero x leaves facing and pos as they were, so pushing straight up or down keeps the
        // last facing.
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
        // The sectors are tested from the top down, and each one sets muzzle, direction, one
        // animator flag, collider and joystick speed. For stick (0, 1) the angle is 90, so the
        // angle > 60 branch aims straight up with vtdan 4 and zero speed.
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
            myJoystick.GetComponent<EasyJoystick>().speed = new Vector2(2, 0);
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
            myJoystick.GetComponent<EasyJoystick>().speed = new Vector2(2, 0);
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
            myJoystick.GetComponent<EasyJoystick>().speed = new Vector2(0, 0);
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
            myJoystick.GetComponent<EasyJoystick>().speed = new Vector2(2, 0);
        }
        else if (angle > -30 && angle <= 30)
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
            myJoystick.GetComponent<EasyJoystick>().speed = new Vector2(2, 0);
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
            myJoystick.GetComponent<EasyJoystick>().speed = new Vector2(2, 0);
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
            myJoystick.GetComponent<EasyJoystick>().speed = new Vector2(0, 0);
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
            myJoystick.GetComponent<EasyJoystick>().speed = new Vector2(0, 0);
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
            myJoystick.GetComponent<EasyJoystick>().speed = new Vector2(2, 0);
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
            myJoystick.GetComponent<EasyJoystick>().speed = new Vector2(2, 0);
        }

        // Runs after the sector chain, so a released stick ends in a standing pose facing the last
        // direction, not in the walking pose the chain chose for angle 0.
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
                myJoystick.GetComponent<EasyJoystick>().speed = new Vector2(2, 0);
            }
        }

    }
    /// <summary>
    /// Faces left by forcing scale.x to -1. FaceRight forces +1, so repeated calls never toggle the
    /// facing.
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
    /// Enemy bullets are matched by the name Unity gives instantiated clones. A hit while active
    /// starts the death animation, deactivates the hero and removes the bullet; hits while already
    /// dead are ignored and the bullet stays.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col2)
    {
        if (hoatdong == true)
            if (col2.gameObject.name == "bulletdich(Clone)")
            {
                anim.SetBool("chet", true);
                hoatdong = false;
                Destroy(col2.gameObject);
            }
    }
    /// <summary>
    /// Pickups are checked first, so they work even while the hero is dead; every other contact
    /// counts only while hoatdong is true.
    /// </summary>
    void OnCollisionEnter2D(Collision2D col1)
    {
        if (col1.gameObject.name == "homdan")
        {
			audio.PlayOneShot(dan);
            homdan = 1;
            Destroy(col1.gameObject);
        }
        else
            if (col1.gameObject.name == "homdan1")
        {
			audio.PlayOneShot(dan);
            homdan = 2;
            Destroy(col1.gameObject);
        }
        else
        {
            if (hoatdong == true)
            {
                if(col1.gameObject.name == "vedich")
                {
					// The one-time activity call happens before any scene load, guarded by isload.
					if(isload==false)
					{ 
						jo.Call("showFullAdsNormal");
						isload = true;
					}
                    // Level progress is keyed on the saved tenman. From Man_N the code stores N in
                    // molevel, saves Man_N+1 and loads that scene; for example, Man_3 gives
                    // molevel 3 and loads Man_4. From Man_10 it loads Menu without touching the
                    // keys, and a name that matches none loads nothing.
                    if (PlayerPrefs.GetString("tenman").Equals("Man_1"))
                    {
                        PlayerPrefs.SetInt("molevel", 1);
                        PlayerPrefs.SetString("tenman", "Man_2");
                        Application.LoadLevel("Man_2");
                    }
                    else
                        if (PlayerPrefs.GetString("tenman").Equals("Man_2"))
                    {
                        PlayerPrefs.SetInt("molevel", 2);
                        PlayerPrefs.SetString("tenman", "Man_3");
                        Application.LoadLevel("Man_3");
                    }
                    else
                        if (PlayerPrefs.GetString("tenman").Equals("Man_3"))
                    {
                        PlayerPrefs.SetInt("molevel",3);
                        PlayerPrefs.SetString("tenman", "Man_4");
                        Application.LoadLevel("Man_4");
                    }
                    else
                        if (PlayerPrefs.GetString("tenman").Equals("Man_4"))
                    {
                        PlayerPrefs.SetInt("molevel", 4);
                        PlayerPrefs.SetString("tenman", "Man_5");
                        Application.LoadLevel("Man_5");
                    }
                    else
                        if (PlayerPrefs.GetString("tenman").Equals("Man_5"))
                    {
                        PlayerPrefs.SetInt("molevel", 5);
                        Application.LoadLevel("Man_6");
                        PlayerPrefs.SetString("tenman", "Man_6");
                    }
                    else
                        if (PlayerPrefs.GetString("tenman").Equals("Man_6"))
                    {
                        PlayerPrefs.SetInt("molevel", 6);
                        Application.LoadLevel("Man_7");
                        PlayerPrefs.SetString("tenman", "Man_7");
                    }
                    else
                        if (PlayerPrefs.GetString("tenman").Equals("Man_7"))
                    {
                        PlayerPrefs.SetInt("molevel", 7);
                        Application.LoadLevel("Man_8");
                        PlayerPrefs.SetString("tenman", "Man_8");
                    }
                    else
                        if (PlayerPrefs.GetString("tenman").Equals("Man_8"))
                    {
                        PlayerPrefs.SetInt("molevel", 8);
                        Application.LoadLevel("Man_9");
                        PlayerPrefs.SetString("tenman", "Man_9");
                    }
                    else
                        if (PlayerPrefs.GetString("tenman").Equals("Man_9"))
                    {
                        PlayerPrefs.SetInt("molevel", 9);
                        Application.LoadLevel("Man_10");
                        PlayerPrefs.SetString("tenman", "Man_10");
                    }
                    else
                        if (PlayerPrefs.GetString("tenman").Equals("Man_10"))
                    {
                        Application.LoadLevel("Menu");
                    }
                }
                else
                {
                    // Any other contact except the object named map4 kills the hero the same way
                    // an enemy bullet does, and the other object is not removed.
                    if (col1.gameObject.name != "map4")
                    {
                        anim.SetBool("chet", true);
                        hoatdong = false;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Spends a life and either respawns or removes the hero, with the weapon reset to bullet 0.
    /// With lives left it clears chet and places the hero 1.5 units behind the last recorded x at
    /// height 3, so x 20 gives (18.5, 3, 0). On the last life it destroys the hero and makes the
    /// activity call if it was not made yet.
    /// </summary>
    void die()
    {
        homdan = 0;
        somang--;
        // Only the counts 2, 1 and 0 remove an icon; a count below 0 matches none of them.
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
            gameObject.transform.position = new Vector3(x - 1.5f, 3, 0);
        }
        else
        {
            Destroy(this.gameObject);
			if(isload==false)
			{ 
				jo.Call("showFullAdsNormal");
				isload = true;
			}
        }
    }
    /// <summary>
    /// Called every frame while dead. time drops by the frame time until it is no longer positive,
    /// then the next frame reactivates the hero and sets time back to 1, so the hero stays inactive
    /// for a little over one second. time is static, so all instances share this countdown.
    /// </summary>
    void handleTimeChet()
    {
        if(time>0)
        {
            time -= Time.deltaTime;
        }
        else
        {
            hoatdong = true;
            time = 1;
        }
        
    }
}
