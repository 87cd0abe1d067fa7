/*
 * Turns on the Light2D of its own GameObject as soon as that object awakes.
 */
using UnityEngine;

public class LightEnabler : MonoBehaviour 
{
    Light2D light2d;

    void Awake()
    {
        light2d = GetComponent<Light2D>();
        light2d.enabled = true;
    }
}
