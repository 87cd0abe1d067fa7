/*
 * Runs a horizontal scroll view that snaps a chosen child to the viewport centre. A coroutine
 * waits, pads the layout group so the first and last children can reach the centre, records each
 * child's centre in content space, and then enables the ScrollRect. Snapping only sets a target
 * content position, _lerpTo, and LateUpdate eases the content toward it. Arrow keys step the
 * index, and the end of a drag picks the nearest centre. Starting a drag cancels the easing.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;

[RequireComponent(typeof(ScrollRect))]
public class AnotherScrollSnap : MonoBehaviour, IBeginDragHandler, IEndDragHandler, IDragHandler
{

    [SerializeField] Vector3[] _childCenterPositions;
    [SerializeField] Vector3 _lerpTo;
    [SerializeField] bool _isLerping;

    [Range(1, 25)] [SerializeField] float _snapSpeed = 10;

    ScrollRect _scrollRect;
    RectTransform _scrollContent;

    Vector3 _scrollContentCenter;

    HorizontalLayoutGroup _horizontalLayoutGroup;

    bool _isReady;

    int _currentIndex;
    int _previousIndex;

    void Awake()
    {
        _isReady = false;
        _scrollRect = GetComponent<ScrollRect>();
        // The ScrollRect stays disabled until the centres are measured, so the content cannot be
        // dragged before then.
        _scrollRect.enabled = _isReady;
        _scrollContent = _scrollRect.content;
        _horizontalLayoutGroup = GetComponentInChildren<HorizontalLayoutGroup>();
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(ConfigScrollSnap());
    }

    IEnumerator ConfigScrollSnap()
    {
        // Sizes are read only after a one-second wait, so they reflect the layout after the first
        // frames rather than at Start.
        yield return new WaitForSeconds(1f);
        int childCount = _scrollContent.childCount;
        float contentWidth = _scrollContent.rect.width;
        float spacingBetweenChild = _horizontalLayoutGroup.spacing;

        RectTransform scrollRectTransform = _scrollRect.transform as RectTransform;
        float scrollRectWidth = scrollRectTransform.rect.width;

        // Gives the viewport centre in the content's parent space: content at x 0 with a viewport
        // 800 wide gives x 400.
        _scrollContentCenter = _scrollContent.localPosition + new Vector3(scrollRectWidth * 0.5f, 0, 0);

        // Half the viewport plus one spacing on each side lets the end children be centred: width
        // 800 and spacing 10 give 410.
        _horizontalLayoutGroup.padding.left = Mathf.FloorToInt(scrollRectWidth * 0.5f + spacingBetweenChild);
        _horizontalLayoutGroup.padding.right = Mathf.FloorToInt(scrollRectWidth * 0.5f + spacingBetweenChild);
        Debug.Log("Updated padding left and right.");

        _horizontalLayoutGroup.childForceExpandWidth = true;
        _horizontalLayoutGroup.childForceExpandWidth = false;
        yield return new WaitForSeconds(1f);
        // Uses the width measured before padding changed: contentWidth 1000, spacing 10 and 3
        // children give (1000 - 20) / 3 ≈ 326.7.
        float childWidth = (contentWidth - (spacingBetweenChild * (childCount - 1))) / childCount;

        Vector3 childCenter = new Vector3(childWidth * 0.5f, 0, 0);

        _childCenterPositions = new Vector3[_scrollContent.childCount];
        for (int i = 0; i < _childCenterPositions.Length; i++)
        {
            // Centres are stored in content-local space, as each child's local position plus half
            // the computed child width.
            _childCenterPositions[i] = childCenter + _scrollContent.GetChild(i).localPosition;
        }

        _isReady = true;
        _scrollRect.enabled = _isReady;

        // Snaps to the page that curMode holds. With no children the index is left as is and
        // nothing snaps.
        if (_childCenterPositions.Length > 0)
        {
            SnapToIndex(_currentIndex);
        }
    }

    /// <summary>
    /// The current page index. Set before the snap is configured, it is the page that it opens on.
    /// </summary>
    public int curMode
    {
        get { return _currentIndex; }
        set { _currentIndex = value; }
    }

    public void ScrollToPane(int index)
    {
        _currentIndex = index;
        SnapToIndex(_currentIndex);
    }

    void Update()
    {
        // Keys do nothing until configuration has finished or when there are no pages.
        if (!_isReady || _childCenterPositions.Length == 0)
            return;

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            _currentIndex--;
            if (_currentIndex < 0)
            {
                // Left stops at the first page and right stops at the last, so SnapToIndex always
                // gets a valid index.
                _currentIndex = 0;
            }
            SnapToIndex(_currentIndex);
        }

        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            _currentIndex++;
            if (_currentIndex > _childCenterPositions.Length - 1)
            {
                _currentIndex = _childCenterPositions.Length - 1;
            }
            SnapToIndex(_currentIndex);
        }
    }

    void LateUpdate()
    {
        if (!_isReady)
            return;

        if (!_isLerping)
            return;

        // Each frame moves a fraction _snapSpeed × deltaTime of the remaining gap, about 1/6 at
        // speed 10 and 60 fps. Easing stops once the content is within 0.01 units of the target.
        _scrollContent.localPosition = Vector3.Lerp(_scrollContent.localPosition, _lerpTo, _snapSpeed * Time.deltaTime);
        if (Vector3.Distance(_scrollContent.localPosition, _lerpTo) < 0.01f)
        {
            _isLerping = false;
        }
    }

    /// <summary>
    /// Returns -1 when no centres exist. Because the comparison is strict, a tie keeps the lower
    /// index.
    /// </summary>
    public int FindClosestIndex(Vector3 toPosition)
    {
        float distance = float.MaxValue;

        int closestIndex = -1;
        for (int i = 0; i < _childCenterPositions.Length; i++)
        {
            Vector3 childCenterPosition = _childCenterPositions[i];
            float distanceFromContent = Vector3.Distance(toPosition, childCenterPosition);
            if (distanceFromContent < distance)
            {
                distance = distanceFromContent;
                closestIndex = i;
            }
        }
        return closestIndex;
    }

    /// <summary>
    /// The index must lie within _childCenterPositions, or the array access throws.
    /// </summary>
    public void SnapToIndex(int index)
    {
        Vector3 childCenter = _childCenterPositions[index];

        // We need to find make childCenter.x to _scrollContentCenter.x equal to 0, what should be new contentcenter.x?
        // newScrollContentCenter.x = scrollContentCenter.x - childCenter.x

        _lerpTo = new Vector3(_scrollContentCenter.x - childCenter.x, 0, 0);
        // With a viewport centre of 400 and a child centre of 1050, the content moves to -650,
        // which puts that child under the centre. The y and z values are set to 0.
        _isLerping = true;
        // Notifies any OnSelectionChanged method on this GameObject's components. When none
        // exists, nothing fails.
        SendMessage("OnSelectionChanged", index, SendMessageOptions.DontRequireReceiver);
    }

    public void OnBeginDrag(PointerEventData data)
    {
        // Stops the easing so that LateUpdate does not fight the user's drag.
        _isLerping = false;
    }

    public void OnDrag(PointerEventData data)
    {

    }


    // Use this method to change the scrollrect's drag start or end event
    public void OnEndDrag(PointerEventData data)
    {
        // Before configuration, ending a drag leaves the content where it was.
        if (_isReady)
        {
            // The page centre under the viewport centre, the inverse of the position SnapToIndex sets
            Vector3 scrollContentCenter = _scrollContentCenter - _scrollContent.localPosition;
            int closestIndex = FindClosestIndex(scrollContentCenter);
            _currentIndex = closestIndex;
            SnapToIndex(_currentIndex);
        }
    }
}
