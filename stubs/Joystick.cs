// Stand-in for the on-screen Joystick asset: Horizontal and Vertical, each in -1..1, are the
// dragged pointer's offset from the joystick's centre over its radius, and go back to 0 when
// the drag ends.
using UnityEngine;
using UnityEngine.EventSystems;

public class Joystick : MonoBehaviour, IDragHandler, IEndDragHandler
{
    public float radius = 50f;
    private Vector2 input;

    public float Horizontal => input.x;
    public float Vertical => input.y;

    public void OnDrag(PointerEventData eventData)
    {
        input = (eventData.position - (Vector2)transform.position) / radius;
        input = input.magnitude > 1 ? input.normalized : input;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        input = Vector2.zero;
    }
}
