/*
 * A pickup that, on touching the player, records its own GameObject name as the item id in
 * CollectedItemsManager and then destroys itself; the Magnet pickup also broadcasts the
 * breakMagnet message.
 */
using UnityEngine;

public class CollectItem : MonoBehaviour
{

    private CollectedItemsManager collectedItemsManager;

    private void Start()
    {
        collectedItemsManager = FindObjectOfType<CollectedItemsManager>();

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            collectedItemsManager.PopulateItemList(transform.name);
            Destroy(transform.gameObject);
            // Destroy is deferred to the end of the frame, so the name can still be read here.
            if(transform.name == "Magnet")
            {
                EventBroker.ShowMessage("breakMagnet");
            }
        }
    }
}
