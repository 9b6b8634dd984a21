using UnityEngine;

public class Dichdi : MonoBehaviour {
	public float speed=1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Also true once past the player, so it keeps walking left.
        if ((transform.position.x - ControlPlayer1.x) <= 4)
        {
            transform.Translate(Vector3.left * speed * Time.deltaTime);
        }

	}
}
