/*
 * Turns touch gestures into single moves on CharacterMove. The start position of each finger is
 * stored, and on each move the offset is compared with a threshold taken from DataStore. A move
 * fires at most once per gesture, and vertical wins over horizontal.
 */
using System.Collections.Generic;
using UnityEngine;

public class SwipeController : MonoBehaviour
{
    Dictionary<int, Vector2> startPos = new Dictionary<int, Vector2>();
    float dragThreshold;

    CharacterMove characterMove;
    private bool hasSwiped;

    // Use this for initialization
    void Start()
    {
        characterMove = GetComponent<CharacterMove>();
        hasSwiped = false;
        dragThreshold = DataStore.Instance.SwipeKoeff;
    }

    // Update is called once per frame
    void Update()
    {
        foreach (Touch touch in Input.touches)
        {
            ProcessTouch(touch);
        }
    }

    void ProcessTouch(Touch touch)
    {
        switch (touch.phase)
        {
            case TouchPhase.Began: BeginTouch(touch); break;
            case TouchPhase.Moved: DetectSwipe(touch); break;
            case TouchPhase.Canceled:
            case TouchPhase.Ended: EndTouch(touch); break;
        }
    }

    void BeginTouch(Touch touch)
    {
        // Dictionary.Add throws if this finger id is already stored. EndTouch removes ids when a
        // touch ends or is cancelled.
        startPos.Add(touch.fingerId, touch.position);
        // A single flag is shared by all fingers, so any new touch allows another swipe.
        hasSwiped = false;
    }

    void EndTouch(Touch touch)
    {
        if (startPos.ContainsKey(touch.fingerId))
            startPos.Remove(touch.fingerId);
    }

    void DetectSwipe(Touch touch)
    {
        if (!hasSwiped && startPos.ContainsKey(touch.fingerId))
        {
            float dx = touch.position.x - startPos[touch.fingerId].x;
            float dy = touch.position.y - startPos[touch.fingerId].y;
            bool isRight = Mathf.Sign(dx) > 0f;
            bool isUP = Mathf.Sign(dy) > 0f;
            bool horizontal = Mathf.Abs(dx) > dragThreshold;
            bool vertical = Mathf.Abs(dy) > dragThreshold;
            // With dx 80, dy 90 and a threshold of 50, both axes pass, but only MoveY(true) runs
            // because vertical is checked first.
            if (vertical)//verticalSwipe
            {
                hasSwiped = true;
                characterMove.MoveY(isUP);
            }
            else if (horizontal) //Horizontalswipe
            {
                hasSwiped = true;
                characterMove.MoveX(isRight);
            }
        }
    }
}
