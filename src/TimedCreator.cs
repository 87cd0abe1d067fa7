/*
 * Spawns the prefab every spawnInterval on the left side, the right side or both, each chosen with
 * one-in-three odds unless useOnlyLeft is set. The point on a side is either random or taken
 * round-robin, and the round-robin index for each side is kept across spawns.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TimedCreator : MonoBehaviour
{

    public Transform[] spawnPointsLeft;
    public Transform[] spawnPointsRight;
    public GameObject prefab;
    public float spawnInterval;
    public bool useRandomPoint;
    public bool useOnlyLeft;

    int nextPointLeft;
    int maxPointsLeft;
    int nextPointRight;
    int maxPointsRight;

    // Use this for initialization
    void Start()
    {
        nextPointLeft = 0;
        nextPointRight = 0;
        maxPointsLeft = spawnPointsLeft.Length;
        maxPointsRight = spawnPointsRight.Length;
        StartCoroutine(Spawn());
    }

    IEnumerator Spawn()
    {
        while (true)
        {
            // The integer Random.Range excludes its upper bound, so the result is 0, 1 or 2.
            int rnd = Random.Range(0, 3);

            //Left
            if (useOnlyLeft || rnd == 0)
            {
                nextPointLeft = CreatePrefab(spawnPointsLeft, maxPointsLeft, nextPointLeft);
            }
            //Right
            else if (rnd == 1)
            {
                nextPointRight = CreatePrefab(spawnPointsRight, maxPointsRight, nextPointRight);
            }
            //p1 & p2
            else
            {
                nextPointLeft = CreatePrefab(spawnPointsLeft, maxPointsLeft, nextPointLeft);
                nextPointRight = CreatePrefab(spawnPointsRight, maxPointsRight, nextPointRight);
            }

            yield return new WaitForSeconds(spawnInterval);
        }
    }

    /// <summary>
    /// An empty spawn array cannot work here: the random branch indexes an empty array, and the
    /// round-robin branch takes a modulo by 0.
    /// </summary>
    int CreatePrefab(Transform[] spawnPoints, int maxPoints, int nextPoint)
    {
        Vector3 pos;
        if (useRandomPoint)
        {
            pos = spawnPoints[Random.Range(0, maxPoints)].position;
        }
        else
        {
            // The index advances before it is used, so three points starting from 0 spawn at 1, 2,
            // 0, 1 and so on.
            nextPoint = (nextPoint + 1) % maxPoints;
            pos = spawnPoints[nextPoint].position;
        }

        Instantiate(prefab, pos, Quaternion.identity);
        // The index is returned because the int is passed by value, and the caller stores the
        // result back into its per-side field.
        return nextPoint;
    }
}
