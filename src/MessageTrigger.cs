/*
 * One-shot trigger: on player contact it asks the scene's MessageBehaviour to show this message
 * id, then destroys its own object.
 */
using UnityEngine;

public class MessageTrigger : MonoBehaviour
{
    [SerializeField]
    private string messageId;

    MessageBehaviour message;
    // Start is called before the first frame update
    void Start()
    {
        message = FindObjectOfType<MessageBehaviour>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Player")
        {
            message.ShowMessageWithId(messageId);
            Destroy(transform.gameObject);
        }
    }
}
