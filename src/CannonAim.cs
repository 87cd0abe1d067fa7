using UnityEngine;

/// <summary>
/// The line a cannon fires along, from the cannon to its target.
/// </summary>
public class CannonAim : MonoBehaviour {
	public Transform target;

	/// <summary>
	/// n points evenly spaced from the cannon's position to the target's, both ends included.
	/// </summary>
	public Vector3[] GetPoints(int n) {
		Vector3[] points = new Vector3[n];
		for (int i = 0; i < n; i++) {
			points[i] = Vector3.Lerp(transform.position, target.position, i / (float)(n - 1));
		}
		return points;
	}
}
