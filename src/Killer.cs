/*
 * Destroys every object that enters this trigger.
 */
using UnityEngine;

public class Killer : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D col) {
		Destroy (col.gameObject);
		
	}

}
