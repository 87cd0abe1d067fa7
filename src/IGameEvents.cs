using UnityEngine;

/// <summary>
/// Lets a subclass receive both GameManager events while enabled; subscriptions are removed on
/// disable, because the static events outlive the object.
/// </summary>
public abstract class IGameEvents : MonoBehaviour
{

    private void OnEnable()
    {
        GameManager.gameEndEvent += OnGameEnd;
        GameManager.gameStartEvent += OnGameStart;
    }

    private void OnDisable()
    {
        GameManager.gameEndEvent -= OnGameEnd;
        GameManager.gameStartEvent -= OnGameStart;
    }


    protected abstract void OnGameEnd();
    protected abstract void OnGameStart();

}
