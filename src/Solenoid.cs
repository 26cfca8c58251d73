using UnityEngine;

public class Solenoid : MonoBehaviour
{
    [SerializeField]
    protected Sprite switchOnImage;                  //sprite to show when switch is on
    [SerializeField]
    protected Sprite switchOffImage;                 //sprite to show when swtich is off
    [SerializeField]
    protected GameObject switchObject;               //reference fot the swtich's game object

    protected SolenoidOrientationStates solState;    //state of the solenoid 

    //all refernce obects needed for the solenoid
    protected PlayerMovements player;               
    protected PlayerState playerStates;
    protected Rigidbody2D playerRb;
    protected bool isNormal = true;                   //state if the solenoid pole is intial or inverted
    protected bool isPlayerInRange;                   //whether the player is in this solenoid's range

    //Awake function to intialsie the necessary refernces
    private void Awake()
    {
        player = FindObjectOfType<PlayerMovements>();               //finding player controller script
        playerRb = player.GetComponent<Rigidbody2D>();              // finding player rigid body
        solState = SolenoidOrientationStates.normal;                //setting state to normal
    }

    //on trigger enter 2d to check player trigger
    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            isPlayerInRange = true;
            //changing state on player contact for deciding force action
            collision.transform.GetComponent<PlayerState>().PlayerInteractionState = PlayerState.playerInteractionStates.playerInSolenoid;
        }
    }

    //on trigger exit 2d to check player trigger
    protected virtual void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            isPlayerInRange = false;
            //reverting state on player contact for deciding no force action
            collision.transform.GetComponent<PlayerState>().PlayerInteractionState = PlayerState.playerInteractionStates.noInteraction;
        }
    }

    //enum of orienation state
    protected enum SolenoidOrientationStates
    {
        normal,
        inveretd
    }
}
