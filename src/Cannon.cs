/*
 * Fires a bullet every fireInterval for as long as the object lives. Each shot takes a 30-point
 * path from CannonAim, spawns the prefab at the first point and hands the path and speed to
 * BulletMove.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent (typeof (CannonAim))]
public class Cannon : MonoBehaviour
{

    public GameObject bulletPrefab;
    public float fireInterval;
    public float bulletSpeed;
    CannonAim aim;

    // Use this for initialization
    void Start()
    {
        aim = GetComponent<CannonAim>();
        StartCoroutine (StartFire ());
    }

    void Fire()
    {
        // The first point is the spawn position, and BulletMove starts by heading toward the
        // second point.
        Vector3[] points = aim.GetPoints(30);
        GameObject go = Instantiate(bulletPrefab, points[0], Quaternion.identity);

        BulletMove bulletScript = go.GetComponent<BulletMove>();
        bulletScript.Fire(points, bulletSpeed);
    }

    IEnumerator StartFire()
    {
        while(true)
        {
            Fire();
            yield return new WaitForSeconds(fireInterval);
        }
    }


    // Update is called once per frame
    void Update()
    {

    }
 
}
