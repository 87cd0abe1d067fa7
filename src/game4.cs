using UnityEngine;

/// <summary>
/// Resets the body's velocity to a fixed value every physics step, which overrides gravity and
/// collisions.
/// </summary>
public class AddVelocity: MonoBehaviour {
	private Rigidbody2D rb2;

	public float speedx;
	public float speedy;

	Vector2 speed;


	void Start () {
		speed = new Vector2 (speedx, speedy);
		rb2 = GetComponent<Rigidbody2D> ();
	}
	

	void FixedUpdate () {
		rb2.velocity = speed;
	}
}



public class CameraFollow : MonoBehaviour {
	public float y_corr=0.0f;

	private float curpos;

	private Transform player;
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").transform;
	}
	
	void LateUpdate () {
		// Searches for the player again when the reference is lost, e.g. after the dot is
		// destroyed and recreated. Throws if no object is tagged Player.
		if (player == null) {
			player = GameObject.FindGameObjectWithTag ("Player").transform;
		}

		curpos = transform.position.y;

		// Only y follows the player. x stays at 0 and z at -4.75.
		transform.position = new Vector3 (0, player.transform.position.y + y_corr ,-4.75f);

	}
}
