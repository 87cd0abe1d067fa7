using UnityEngine;

/// <summary>
/// Calls OnGameStart in subclasses when GameManager starts play, but only while they are enabled.
/// </summary>
public abstract class IGameStart : MonoBehaviour {
    private void OnEnable()
    {
        GameManager.gameStartEvent += OnGameStart;
    }

    private void OnDisable()
    {
        GameManager.gameStartEvent -= OnGameStart;
    }

    protected abstract void OnGameStart();

}
