/*
 * Makes a UI element follow the mouse while it is dragged. Unless DropHandler has cleared
 * returnToOrigPos after a correct drop, the element snaps back to the position it had at Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragHandler : MonoBehaviour, IDragHandler, IEndDragHandler
{

    private Vector2 startPos;
    public bool returnToOrigPos;

    private void Start()
    {
        startPos = transform.position;
    }
    public void OnDrag(PointerEventData eventData)
    {
        transform.position = Input.mousePosition;

    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (returnToOrigPos)
        {
            transform.position = startPos;
        }
    }
}
