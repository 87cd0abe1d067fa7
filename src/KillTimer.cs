/*
 * Ends the object's life on a timer: three seconds after Start it fires the animator's "end"
 * trigger, and half a second later it destroys the GameObject.
 */
using UnityEngine;

public class KillTimer : MonoBehaviour {
	
	private Animator animator;

	// Use this for initialization
	private void Start () {
		animator = GetComponent<Animator>();
		Invoke("KillKakah", 3f);
	}
	
	private void KillKakah() {
		animator.SetTrigger("end");
		// The 0.5 s delay lets the end animation play before the object is removed.
		Invoke("DestroyKakah", 0.5f);
	}

	private void DestroyKakah() {
		Destroy(gameObject);
	}
}
