using UnityEngine;

/// <summary>
/// Moves the dot by impulses and is where it dies. Endless dots wait kinematic until the game starts.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class CharacterMove : IGameStart {

	public float moveForceX;
	public float moveForceY;
	public float minVelocity;
	public bool constantMove;

	private Rigidbody2D rb2d;

	private void Awake() {
		rb2d = GetComponent<Rigidbody2D>();
	}

	/// <summary>
	/// With constantMove, a moving dot never goes slower than minVelocity.
	/// </summary>
	private void FixedUpdate() {
		float speed = rb2d.velocity.magnitude;
		if (constantMove && speed > 0f && speed < minVelocity) {
			rb2d.velocity = rb2d.velocity.normalized * minVelocity;
		}
	}

	public void Up() {
		MoveY(true);
	}

	public void Down() {
		MoveY(false);
	}

	public void Right() {
		MoveX(true);
	}

	public void Left() {
		MoveX(false);
	}

	public void MoveX(bool isRight) {
		rb2d.AddForce(new Vector2(isRight ? moveForceX : -moveForceX, 0f), ForceMode2D.Impulse);
	}

	public void MoveY(bool isUp) {
		rb2d.AddForce(new Vector2(0f, isUp ? moveForceY : -moveForceY), ForceMode2D.Impulse);
	}

	protected override void OnGameStart() {
		rb2d.isKinematic = false;
	}

	private void OnTriggerEnter2D(Collider2D col) {
		if (col.CompareTag("Enemy")) {
			Die();
			return;
		}
		DotCollect collect = col.GetComponent<DotCollect>();
		if (collect != null) {
			collect.Collect();
		}
		if (col.CompareTag("Finish")) {
			LevelManger.Instance.EndLevel();
		}
	}

	private void OnCollisionEnter2D(Collision2D col) {
		if (col.gameObject.CompareTag("Enemy")) {
			Die();
		}
	}

	/// <summary>
	/// The dead dot stays hidden where it died, so that its EndlessRespawn keeps the respawn point.
	/// </summary>
	private void Die() {
		GetComponent<KakahEmitter>().Emit(rb2d.velocity);
		GameManager.Instance.PlayerDeath();

		rb2d.velocity = Vector2.zero;
		GetComponent<Collider2D>().enabled = false;
		GetComponent<SpriteRenderer>().enabled = false;
	}
}
