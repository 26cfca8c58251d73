using UnityEngine;

public class PodSwitchBehavior : MonoBehaviour
{
    [SerializeField]
    private RepelPodBase repelPodBase;       //refernece to repel pod script

    //on trigger enter 2d for checking player contact with swritch and changing it's status
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            repelPodBase.UpdatePodActiveStatus();
        }
    }
}
