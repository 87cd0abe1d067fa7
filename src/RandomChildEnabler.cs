/*
 * Activates one randomly chosen child when the object starts; the integer Random.Range excludes
 * childCount, so any child can be picked.
 */
using UnityEngine;

public class RandomChildEnabler : MonoBehaviour {

	// Use this for initialization
	void Start () {
		int numchilds =  transform.childCount;
		if (numchilds>0) {
			int childnum = UnityEngine.Random.Range(0,numchilds);
			transform.GetChild (childnum).gameObject.SetActive (true);
		}
	}
}
