/*
 * Defines the enter, stay and exit light-event phases and a callback that receives the light and
 * the object inside it.
 */
using UnityEngine;

public enum LightEventListenerType
{
    OnEnter,
    OnStay,
    OnExit
}

public delegate void Light2DEvent(Light2D lightObject, GameObject objectInLight);
