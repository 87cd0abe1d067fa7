// Stand-in for the 2D light asset's Light2D, a renderer: the light is not drawn, its radius is kept.
using UnityEngine;

public class Light2D : Behaviour
{
    public float LightRadius = 1f;
}
