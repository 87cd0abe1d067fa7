/*
 * Holds the Rigidbody2D at one fixed velocity, read from speedx and speedy at Start.
 */
using UnityEngine;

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
