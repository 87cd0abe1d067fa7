/*
 * Spawns a burst of physics particles. The three public Emit overloads all feed the private Emit.
 * Only the Bounds overload scatters spawn points inside the box; the others spawn every particle
 * at the emitter's position. Each particle gets a random push whose range grows with the given
 * velocity.
 */
using UnityEngine;

public class KakahEmitter : MonoBehaviour {

	public GameObject deathParticle;
	public GameObject main;

	public int particleCount;
	public float forceMax;
	public float forcescale;

	// Use this for initialization
	private void Start () {
	}

	public void Emit() {

		// The default Bounds is never read here because randomizePosition is false.
		Emit(Vector2.zero, new Bounds(), false);
	}

	public void Emit(Vector2 velocity) {
		Emit(velocity, new Bounds(), false);
	}
	
	public void Emit(Vector2 velocity, Bounds bounds) {
		Emit(velocity, bounds, true);
	}

	private void Emit(Vector2 velocity, Bounds bounds, bool randomizePosition) {

		Vector3 pos = transform.position;
		Vector3 pos2 = pos;
		// Example: forceMax 100, velocity magnitude 5 and forcescale 10 give 150, so each
		// particle's x and y force falls in [-150, 150].
		float force = forceMax + velocity.magnitude * forcescale;
		
		for (int i = 0; i < particleCount; i++) {

			if (randomizePosition) {
				// A new point is drawn for each particle, so particles spread across the bounds
				// instead of stacking.
				pos2 = RandomizePosition(pos, bounds);
			}
			EmitParticle(force, pos2);
		}
	}

	/// <summary>
	/// Picks x and y uniformly between the bounds' min and max; when the result becomes a Vector3,
	/// z is 0.
	/// </summary>
	private Vector2 RandomizePosition(Vector2 center, Bounds bounds) {
		return new Vector2(
			Random.Range(bounds.min.x, bounds.max.x),
			Random.Range(bounds.min.y, bounds.max.y));
	}

	private GameObject EmitParticle(float force, Vector3 pos) {

		Vector2 vel = new Vector2(
			Random.Range(-force, force),
			Random.Range(-force, force));

		var part = Instantiate(deathParticle, pos, Quaternion.identity);
		if (main != null) {
			part.transform.parent = main.transform;
		}

		// The particle prefab must carry a Rigidbody2D, or this line throws.
		part.GetComponent<Rigidbody2D>().AddForce(vel);

		return part;
	}
}
