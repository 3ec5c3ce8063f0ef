/*
 * Drives a ScrollRect and a Scrollbar. It records where the content starts, jumps or glides the
 * content toward targets, and keeps the two controls in sync through two change handlers.
 * Positions are clamped to plus or minus the starting x read in Awake, so Awake must run before
 * any move.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Scroll : MonoBehaviour
{
    [Space]
    [SerializeField]
    private ScrollRect scrollRect;

    [Space]
    [SerializeField]
    private Scrollbar scrollbar;

    [Space]
    [SerializeField]
    private Vector3 offset;

    //----------------------------

    [HideInInspector]
    private float scrollRectBaseLenght;

    [HideInInspector]
    private Vector3 scrollRectBasePosition;

    //----------------------------

    public ScrollRect ScrollRect
    {
        get { return scrollRect; }
        set { scrollRect = value; }
    }

    public Scrollbar Scrollbar
    {
        get { return scrollbar; }
        set { scrollbar = value; }
    }

    public Vector3 Offset
    {
        get { return offset; }
        set { offset = value; }
    }

    public float ScrollRectBaseLenght
    {
        get { return scrollRectBaseLenght; }
        set { scrollRectBaseLenght = value; }
    }

    public Vector3 ScrollRectBasePosition
    {
        get { return scrollRectBasePosition; }
        set { scrollRectBasePosition = value; }
    }

    //----------------------------

    private void Awake()
    {
        ScrollRectBasePosition = scrollRect.content.transform.localPosition;
        // The starting x serves as the clamp bound for both ScrollTo(Vector3) and MoveToTarget.
        ScrollRectBaseLenght = scrollRect.content.transform.localPosition.x;
    }

    public void ScrollToBase()
    {
        ScrollRect.content.transform.localPosition = ScrollRectBasePosition;
    }

    public void ScrollTo(RectTransform targetTransform)
    {
        if (ScrollRect.horizontal)
        {
            // Divides the target's local position by half the content size plus the offset. With a
            // content width of 2000 and an offset of 0, x = 500 gives 0.5, and a negative x clamps
            // to 0.
            ScrollRect.horizontalNormalizedPosition = Mathf.Clamp(targetTransform.localPosition.x / (ScrollRect.content.sizeDelta.x / 2 + Offset.x), 0, 1);
        }

        if (ScrollRect.vertical)
        {
            ScrollRect.verticalNormalizedPosition = Mathf.Clamp(targetTransform.localPosition.y / (ScrollRect.content.sizeDelta.y / 2 + Offset.y), 0, 1);
        }
    }

    public void ScrollTo(Vector3 targetPosition)
    {
        // Moves on y only; x is set to 0.
        ScrollRect.content.transform.localPosition = new Vector2(0, Mathf.Clamp(targetPosition.y, -ScrollRectBaseLenght, ScrollRectBaseLenght));
    }

    //----------------------------

    public void MoveTo(RectTransform targetTransform)
    {
        // Stopping running coroutines first lets only one glide run at a time.
        StopAllCoroutines();
        StartCoroutine(MoveToTarget(ScrollRect.content.transform.InverseTransformPoint(targetTransform.position)));
    }

    public void MoveTo(Vector3 targetPosition)
    {
        StopAllCoroutines();
        StartCoroutine(MoveToTarget(targetPosition));
    }

    private IEnumerator MoveToTarget(Vector3 targetPosition)
    {
        Vector3 tempBasePosition = ScrollRect.content.transform.localPosition;
        // Only x is kept; y and z go to 0.
        Vector3 tempTargetPosition = new Vector2(Mathf.Clamp(targetPosition.x, -ScrollRectBaseLenght, ScrollRectBaseLenght), 0);

        //----------------------------

        float tempTime = 0;

        while (ScrollRect.content.transform.localPosition != tempTargetPosition)
        {
            ScrollRect.content.transform.localPosition = Vector3.Lerp(tempBasePosition, tempTargetPosition, tempTime);
            // t grows by 5 per second, so a glide takes about 0.2 seconds. Lerp clamps t at 1, so
            // the content reaches the target and Unity's approximate vector equality ends the
            // loop.
            tempTime += Time.deltaTime * 5;
            yield return null;
        }
    }

    //----------------------------

    public void OnScrollRectValueChanged(Vector2 value)
    {
        if (Scrollbar != null)
        {
            if (ScrollRect.horizontal)
            {
                Scrollbar.value = value.x;
            }

            // When both directions are enabled, the vertical value is written last and wins.
            if (ScrollRect.vertical)
            {
                Scrollbar.value = value.y;
            }
        }
    }

    public void OnScrollbarValueChanged(float value)
    {
        if (ScrollRect != null)
        {
            // Always sets the vertical position, whatever the ScrollRect's direction.
            ScrollRect.verticalNormalizedPosition = value;
        }
    }
}
