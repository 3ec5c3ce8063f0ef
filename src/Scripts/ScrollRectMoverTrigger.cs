/*
 * Fires a configurable UnityEvent when a 2D trigger contact comes from a collider whose GameObject
 * name matches the configured string.
 */
using UnityEngine;
using UnityEngine.Events;

public class ScrollRectMoverTrigger : MonoBehaviour
{
    [Space]
    [SerializeField]
    private string onTriggerEnterColliderName;

    //----------------------------

    [SerializeField]
    private UnityEvent onTriggerEnterEvent;

    //----------------------------

    public string OnTriggerEnterColliderName
    {
        get { return onTriggerEnterColliderName; }
        set { onTriggerEnterColliderName = value; }
    }

    public UnityEvent OnTriggerEnterEvent
    {
        get { return onTriggerEnterEvent; }
        set { onTriggerEnterEvent = value; }
    }

    //----------------------------

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The name comparison is exact and case-sensitive, so any other collider that enters is
        // ignored.
        if (collision.name == OnTriggerEnterColliderName)
        {
            OnTriggerEnterEvent.Invoke();
        }
    }
}
