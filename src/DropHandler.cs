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

        string ar1 = transform.name;
        string ar2 = eventData.pointerDrag.name;
        if (ar1 == ar2)
        {
            eventData.pointerDrag.GetComponent<DragHandler>().returnToOrigPos = false;
            eventData.pointerDrag.gameObject.SetActive(false);

            collectedItemsManager.HandleItemPlaced(ar2);

            transform.GetChild(0).gameObject.SetActive(true);

        }
    }
}
