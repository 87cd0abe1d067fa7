using UnityEngine;

/// <summary>
/// Calls OnGameEnd in subclasses whenever GameManager ends a game, but only while they are enabled.
/// </summary>
public abstract class IGameEnd : MonoBehaviour {
    private void OnEnable()
    {
        GameManager.gameEndEvent += OnGameEnd;
    }

    private void OnDisable()
    {
        // The event is static and outlives scenes, so unsubscribing keeps destroyed objects from
        // being called.
        GameManager.gameEndEvent -= OnGameEnd;
    }

    protected abstract void OnGameEnd();
}
