/*
 * Lets a shot through only when fireRate allows: each shot moves the next allowed time 1/fireRate
 * seconds ahead, which is 0.5 s at the default of 2.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
    public float fireRate = 2f;

    float nextFireTime;

    public void FireCheck()
    {
        if (Time.time >= nextFireTime)
        {
            nextFireTime = Time.time + 1f / fireRate;
            Debug.Log(name + " fired");
        }
    }
}
