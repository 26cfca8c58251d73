/*
 * Raises EventBroker's camera switch each time the player enters this trigger.
 */
using UnityEngine;

public class SwitchCamera : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Player")
        {
            EventBroker.switchCamera();
        }
    }

}
