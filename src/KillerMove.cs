/*
 * Drives the chasing killer upward once play starts. If it falls more than 6 units below the
 * camera, its speed grows by dumpFactor each physics step; otherwise it resets to minVelocity.
 * With min 1 and dump 0.1, ten steps behind gives 2.
 */
using UnityEngine;

public class KillerMove: IGameEvents {
	public float minVelocity;
	public float dumpFactor;
	public Transform CameraTrans;
	public Collider2D collider;
	
	private bool isGameStarted;

	private float currentVelocity;
	private Rigidbody2D rb2d;


	void Start () {
		
		rb2d = GetComponent<Rigidbody2D> ();
	}

	void FixedUpdate () {

		if (isGameStarted) {
			MoveKiller ();
		}

	}

	void MoveKiller(){
		var disstance_to_Camera = transform.position.y - CameraTrans.position.y;
		if (disstance_to_Camera < -6f) {
			currentVelocity += dumpFactor;
		} else {
			currentVelocity = minVelocity;
		}
		rb2d.velocity = new Vector2 (0f, currentVelocity);
	}


	protected override void OnGameStart(){
		isGameStarted = true;
		collider.enabled = true;
	}

	/// <summary>
	/// Disables the collider and stops the body so the killer stays still after the game ends.
	/// </summary>
	protected override void OnGameEnd(){
		collider.enabled = false;
		isGameStarted = false;
		rb2d.velocity = Vector2.zero;
	}

}
