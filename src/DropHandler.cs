/*
 * A drop target that accepts a dragged piece only when the piece's GameObject name equals its own.
 * It then disables the piece, stops it from snapping back, reports the placement to
 * CollectedItemsManager and shows its own first child as the placed marker.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DropHandler : MonoBehaviour, IDropHandler
{
    private CollectedItemsManager collectedItemsManager;

    private void Start()
    {
        collectedItemsManager = FindObjectOfType<CollectedItemsManager>();
    }


    public void OnDrop(PointerEventData eventData)
    {

        string droppedName = eventData.pointerDrag.name;
        if (transform.name == droppedName)
        {
            eventData.pointerDrag.GetComponent<DragHandler>().returnToOrigPos = false;
            eventData.pointerDrag.gameObject.SetActive(false);

            collectedItemsManager.HandleItemPlaced(droppedName);

            transform.GetChild(0).gameObject.SetActive(true);

        }
    }
}
