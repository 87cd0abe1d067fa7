/*
 * Each frame after all Update calls, puts the camera at x 0, fixed z -4.75 and the tagged Player's
 * height plus y_corr, finding the player again when the reference is lost.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	public float y_corr=0.0f;

	private float curpos;

	private Transform player;
	// Use this for initialization
	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player").transform;
	}
	
	void LateUpdate () {
		if (player == null) {
			player = GameObject.FindGameObjectWithTag ("Player").transform;
		}

		curpos = transform.position.y;

		transform.position = new Vector3 (0, player.transform.position.y + y_corr ,-4.75f);

	}
}
