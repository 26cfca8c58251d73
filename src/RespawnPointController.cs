using UnityEngine;

public class RespawnPointController : MonoBehaviour
{
    private PlayerHealthManager player;        //player health manager script reference

    //Start function to intialise refernce variables
    private void Start()
    {
        player = FindObjectOfType<PlayerHealthManager>();       //finding player health manager
    }

    //on trigger enter 2d for setting the respwan position of player
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            player.SetPlayerRespawnPosition(transform.position);
        }
    }
}
