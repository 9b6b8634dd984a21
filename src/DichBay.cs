using UnityEngine;

public class DichBay : MonoBehaviour {
    public float speed = 1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if ((transform.position.x - ControlPlayer1.x) <= 4)
        {
            transform.Translate(Vector3.left * speed * Time.deltaTime);
        }
        // Within 2 units the flyer starts to fall; nothing here resets gravityScale, so it keeps
        // falling.
        if ((transform.position.x - ControlPlayer1.x) <= 2)
        {
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 2;
        }

	}
}
