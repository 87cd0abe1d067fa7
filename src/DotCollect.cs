/*
 * Hides a collectible and plays its burst: Collect turns off collision and the sprite and emits
 * 100 particles, leaving the object alive for the particles. Start must have run first.
 */
using UnityEngine;

public class DotCollect : MonoBehaviour {
    ParticleSystem particle;

    SpriteRenderer sprite;
    Collider2D collider2d;
    // Use this for initialization
    void Start () {
        particle = GetComponent<ParticleSystem>();
        collider2d = GetComponent<Collider2D>();
        sprite = GetComponent<SpriteRenderer>();
    }

    public void Collect()
    {
        collider2d.enabled = false;
        sprite.enabled = false;
        particle.Emit(100);
    }
	
}
