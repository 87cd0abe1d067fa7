/*
 * Spawns level chunks ahead of the player from three prefab pools. When a trigger tagged
 * CreateNext is touched, GetNextType picks a pool, a random prefab from it replaces the marker at
 * the marker's position, and the marker is destroyed. lastType carries the previous pick between
 * calls.
 */
using UnityEngine;
using System.Linq;

public class Creator : MonoBehaviour {
	public GameObject[] prefabs_t1;
	public GameObject[] prefabs_t2;
	public GameObject[] prefabs_t3;

	/// <summary>
	/// Sets the odds of type 3 in GetNextType; the other types split what is left.
	/// </summary>
	[Range(10, 90)]
	public int type3probability;

	int lastType = 3;
	// Use this for initialization
	void Start () {
		lastType = 3;
	}

	void OnTriggerEnter2D(Collider2D col){
		if (col.CompareTag ("CreateNext")) {

			int newtype = GetNextType ();
			GameObject[] GOarr;
			if (newtype == 1) {
				GOarr = prefabs_t1;
			} else if (newtype == 2) {
				GOarr = prefabs_t2;
			} else {
				GOarr = prefabs_t3;
			}
			// create different types
			Vector2 position = (Vector2) col.gameObject.transform.position ;

			Instantiate (GOarr [Random.Range (0, GOarr.Length)], position, Quaternion.identity);
			Destroy (col.gameObject);
		}
	}

	/// <summary>
	/// Types 1 and 2 never follow themselves. With type3probability 30, after a type 1, randomInt
	/// 31–99 gives 2 and 0–30 gives 3. After a type 3, 0–34 gives 1, 35–69 gives 2 and 70–99 gives
	/// 3.
	/// </summary>
	int GetNextType(){
		int type;
		int randomInt = Random.Range (0, 100);
		if (lastType == 1) {
			type = randomInt > type3probability ? 2 : 3;
		}
		else if (lastType == 2) {
			type = randomInt > type3probability ? 1 : 3;
		} else {
			if (randomInt < (100 - type3probability) / 2f) {
				type = 1;
			} else if (randomInt < 100 - type3probability) {
				type = 2;
			} else {
				type = 3;
			}
		}
		lastType = type;

		return type;
	}

	/// <summary>
	/// Draws 1000 types and logs each type's share, most frequent first; each draw also advances
	/// lastType.
	/// </summary>
	void test(){

		var l = new System.Collections.Generic.List<int>();
		int i;
		const int N = 1000;
		for (i = 0; i < N; i++) {
			l.Add (GetNextType());
		}

		var result =
			from x in l
			group x by x
			into g
			let count = g.Count()
			orderby count descending
			select new { Value = g.Key, Count = count };
		foreach (var x in result)
		{
			Debug.Log ("Type: " + x.Value + " p: " + x.Count / (N * 1f));

		}

	}

}
