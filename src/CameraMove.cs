using UnityEngine;

public class CameraMove: MonoBehaviour {
	public float minVelocity;
	public float followZone;
	public float dumpFactor;

	private GameObject dot;
	private float currentVelocity;
	private Rigidbody2D rb2d;


	void Start () {
		dot = GameObject.FindGameObjectWithTag ("Player");
		rb2d = GetComponent<Rigidbody2D> ();
	}

	/// <summary>
	/// Speeds up by dumpFactor per step while the dot rises faster than the camera. Otherwise it
	/// eases back down and clamps at minVelocity.
	/// </summary>
	void FixedUpdate () {
		// Searches for the dot again when the reference is lost: a rewarded continue destroys the
		// dead dot and creates a new one.
		if (dot == null) {
			dot = GameObject.FindGameObjectWithTag ("Player");
		}
		float dotvel = dot.GetComponent<Rigidbody2D> ().velocity.y;

		if (dotvel > currentVelocity) {
			currentVelocity += dumpFactor;

		} else if (currentVelocity > minVelocity) {
			currentVelocity -= dumpFactor;

		} else {
			currentVelocity = minVelocity;
		}

		rb2d.velocity = new Vector2 (0f, currentVelocity);
	}
}
