/*
 * Makes a 2D light breathe and flare. Update swings its radius between the start radius and that
 * plus diviation. StartFlare pauses the swing and runs a coroutine that grows the radius to 12 and
 * back down, then lets the swing resume.
 */
using UnityEngine;
using System.Collections;

public class LightTickler : MonoBehaviour {

	private Light2D light;
	private float startRadius;
	/// <summary>
	/// +1 grows the radius and -1 shrinks it; Update flips it at either limit.
	/// </summary>
	private float dir;
	private bool pulseEnable = true;

	[Range(0f, 1f)] public float diviation;
	[Range(0f, 3f)] public float speed;
	[Range(0f, 3f)] public float flareDuration;

	// Use this for initialization
	private void Start () {
		light = GetComponent<Light2D>();
		startRadius = light.LightRadius;
		dir = 1;
	}
	
	// Update is called once per frame
	private void Update () {
	
		if (pulseEnable) {
			// speed is in radius units per second; the radius can overshoot a limit by one frame's
			// step before the direction flips.
			light.LightRadius += dir * speed * Time.deltaTime;
			if (light.LightRadius > startRadius + diviation) {
				dir = -1;
			} else if (light.LightRadius < startRadius) {
				dir = 1;
			}
		}
	}

	private IEnumerator Flare() {

		float radiusMax = 12f;
		float frameTime = 0.05f;
		// Example: flareDuration 1 gives 20 steps; from radius 2 each step adds (12 - 2) / 20 =
		// 0.5.
		int nsteps = Mathf.RoundToInt(flareDuration / frameTime);
		float lightDelta = (radiusMax - light.LightRadius) / nsteps;

		while (light.LightRadius < radiusMax) {
			light.LightRadius += lightDelta;
			yield return new WaitForSeconds(frameTime);
		}

		// The fall uses the same step as the rise, so it takes about as long; the radius may end
		// slightly below startRadius.
		while (light.LightRadius > startRadius) {
			light.LightRadius -= lightDelta;
			yield return new WaitForSeconds(frameTime);
		}
		pulseEnable = true;
	}

	public void StartFlare() {
		// Pausing the swing first stops Update from changing the radius while the coroutine drives
		// it.
		pulseEnable = false;
		StartCoroutine(Flare());
	}
}
