/*
 * One second after Start, pushes the body toward the world origin with the direction rotated by a
 * random angle within ±startAngle. The force scales with distance and startForce. After that,
 * whenever the speed falls below minForce, the body gets a random-direction impulse of strength
 * maxForce. Leaving any trigger makes the body's own collider solid.
 */
using UnityEngine;

public class VelocityManager : MonoBehaviour
{
    public float startForce;
    public float maxForce;
    public float minForce;
    public float startAngle;
    Rigidbody2D rb2;

    bool hasStarted;


    // Use this for initialization
    void Start()
    {
        Invoke("SetStartVelosity", 1);
    }


    void SetStartVelosity()
    {
        rb2 = GetComponent<Rigidbody2D>();
        float randomAngle = Random.Range(-startAngle, startAngle);
        float radAngle = randomAngle * Mathf.Deg2Rad;
        Vector3 pos = -transform.position;
        // This is a standard 2D rotation of the vector to the origin: a body at (-3, 0) gives (3,
        // 0), which becomes (0, 3) when rotated by 90°.
        Vector2 forcedPos = new Vector2(pos.x * Mathf.Cos(radAngle) - pos.y * Mathf.Sin(radAngle), pos.x * Mathf.Sin(radAngle) + pos.y * Mathf.Cos(radAngle));
        rb2.AddForce(startForce * forcedPos);
        hasStarted = true;
    }


    void FixedUpdate()
    {
        if (hasStarted)
        {
            if (rb2.velocity.magnitude < minForce)
            {
                int deg = Random.Range(0, 360);
                // The sine and cosine of the same argument always form a vector of length 1.
                Vector2 direction = new Vector2(Mathf.Sin(deg), Mathf.Cos(deg));
                // Zeroing the velocity first makes the impulse set the new speed directly, as
                // maxForce divided by the mass.
                rb2.velocity = Vector2.zero;
                rb2.AddForce(maxForce * direction, ForceMode2D.Impulse);
            }
        }
    }

    void OnTriggerExit2D (Collider2D collider)
    {
        var box = GetComponent<Collider2D>();
        box.isTrigger = false;
    }
}
