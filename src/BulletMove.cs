/*
 * Moves a bullet along a polyline of waypoints by Rigidbody2D each physics step, advancing `speed`
 * segments per second, and destroys it after the last segment. Fire must run before Start, because
 * Start reads points.Length.
 */
using UnityEngine;

public class BulletMove : MonoBehaviour
{
    Vector3[] points;

    float speed;

    int nextPoint;
    int maxPoints;
    float percentToPoint;

    Rigidbody2D rb2d;

    // Use this for initialization
    void Start()
    {
        nextPoint = 1;
        percentToPoint = 0f;
        maxPoints = points.Length;
        rb2d = GetComponent<Rigidbody2D>();
    }

    void MoveBullet(float dt)
    {
        percentToPoint += speed * dt;
        if (percentToPoint >= 1)
        {
            // Crossing a point restarts progress at one step into the next segment, so any
            // overshoot is dropped.
            percentToPoint = speed * dt;
            nextPoint++;
            if (nextPoint >= maxPoints)
            {
                Destroy(gameObject);
                return;
            }
        }

        rb2d.MovePosition(Vector3.Lerp(points[nextPoint - 1], points[nextPoint], percentToPoint));
    }

    void FixedUpdate()
    {
        MoveBullet(Time.fixedDeltaTime);
    }

    public void Fire(Vector3[] wayPoints, float bulletSpeed)
    {
        points = wayPoints;
        speed = bulletSpeed;
    }
}
