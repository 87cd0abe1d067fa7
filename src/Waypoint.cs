using UnityEngine;

/// <summary>
/// Heads to points[startPoint], then cycles through points in order, wrapping back to 0.
/// </summary>
public class Waypoint : MonoBehaviour
{
    public int startPoint;
    public float speed;
    public Transform[] points;

    int nextPointNum;
    int maxPoints;

    float epsPos = 0.1f;

    // Use this for initialization
    void Start()
    {
        nextPointNum = startPoint;
        maxPoints = points.Length;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 nextPos = points[nextPointNum].position;
        Vector3 currentPos = transform.position;

        var distance = Vector3.Distance(nextPos, currentPos);
        // Arrival means within epsPos; a step never goes past the point, so a long one lands on it.
        if (distance > epsPos)
        {
            Vector3 direction = (nextPos - currentPos).normalized;
            transform.position = currentPos + direction * Mathf.Min(Time.deltaTime * speed, distance);
        }
        else
        {
            nextPointNum = (nextPointNum + 1) % maxPoints;
        }
    }
}
