using UnityEngine;

public class PlayerCarrierBehaviour : MonoBehaviour
{
    [SerializeField]
    private GameObject playerSeat;              //position reference to place the player while on robot
    [SerializeField]
    private GameObject player;                  //player object reference
    [SerializeField]
    private Sprite playerInSprite;              //image to change after placing the player
    [SerializeField]
    private Joystick joystick;                  //reference to joystick script
    private PlayerMovements playerMovements;    //reference to player controller
    private PlayerState playerStates;           //reference to player state script
    private Rigidbody2D rb;                     //refernece to robot rigid body
    private float robotSpeed;                   //movement speed of robot
    private float verticalMovement;             //vertical movement of robot
    private CapsuleCollider2D playerCapCollider;//player's capsule collider reference

    //Start function to intialise the referenvce variables
    private void Start()
    {
        playerMovements = player.GetComponentInChildren<PlayerMovements>();                         //finding player movement cs
        playerStates = player.GetComponentInChildren<PlayerState>();                                //finding player state
        rb = GetComponent<Rigidbody2D>();                                                           //storing rigic body
        playerCapCollider = playerMovements.transform.GetComponent<CapsuleCollider2D>();            //finding player's capsule collider
    }

    //update function checking which all code can be eseen or active base don player state
    private void Update()
    {
        robotSpeed = joystick.Horizontal;           //storing horizontal movement of joystick to move robot
        verticalMovement = joystick.Vertical;       //storing vertical movement of joystick

        //if player is on roboot then it's place in position pointed by player seat object
        //also player movement is only done by the robot now
        if (playerStates.PlayerInteractionState == PlayerState.playerInteractionStates.playerOnRobot)
        {
            playerCapCollider.enabled = false;
            playerMovements.transform.position = playerSeat.transform.position;
            if (Mathf.Abs(robotSpeed) > 0)
            {
                rb.velocity = new Vector2(robotSpeed * 10, rb.velocity.y);
            }
            if (verticalMovement > 0.1f)
            {
                rb.velocity = new Vector2(rb.velocity.x, 8);
            }
        }
    }

    //on trigger enter 2d for placing the player on robot
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            playerStates.PlayerInteractionState = PlayerState.playerInteractionStates.playerOnRobot;
            transform.GetComponent<SpriteRenderer>().sprite = playerInSprite;
        }
    }
}
