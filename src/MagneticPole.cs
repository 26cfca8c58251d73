using UnityEngine;

public class MagneticPole : MonoBehaviour
{
    protected GameObject player;                   //player
    protected PlayerMovements playerMovements; //reference to player controller
    protected PlayerState playerStates;        //refrence for player state
    protected MagnetJacketBehaviour jacket;    //refrence to the magnetic jacket
    protected Rigidbody2D rb;                  //refrence to player rigid body

    //factors changed in each codes but common
    protected float playerMovedDistanceOnPole; //stores the distance to translated on the pole
    private GameObject poleBase;               //the object where the base of the pole
    private Vector3 poleBasePosition;          //stores the position of the base
    private float playerDistance;              //stores the distance between player and pole base current position
    private float gravityExp;                  //initial value of player's gravity

    //Start method to intialise the refrence variables
    protected virtual void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");                               //finding player
        playerMovements = FindObjectOfType<PlayerMovements>();                             //finding player controller
        playerStates = FindObjectOfType<PlayerState>();                                    //finding player state
        jacket = player.transform.GetChild(0).GetComponent<MagnetJacketBehaviour>();       //finding jacket script             
        rb = player.GetComponent<Rigidbody2D>();                                           //finding the rigid body of player
        gravityExp = rb.gravityScale;                                                      //storing player's gravity value
        poleBase = transform.GetChild(0).gameObject;                                       //finding the child as base of pole
        poleBasePosition = Camera.main.ScreenToWorldPoint(poleBase.transform.position);    //storing the initial position of base
    }

    //on collision enter method handling the player behaviour on contact with pole rigid body
    protected virtual void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log("Colission enter : " + playerStates.name);
        if (collision.collider.tag == "Player" && playerStates.PlayerMagneticstate == PlayerState.playerMagStates.magnetised)
        {
            rb.gravityScale = 0;
            playerStates.PlayerInteractionState = PlayerState.playerInteractionStates.attachedToPole;
        }
    }

    //on collision stay method handling the player behaviour on staying in contact with pole rigid body
    protected virtual void OnCollisionStay2D(Collision2D collision)
    {
        if (collision.collider.tag == "Player" && playerStates.PlayerMagneticstate == PlayerState.playerMagStates.magnetised && playerStates.PlayerInteractionState != PlayerState.playerInteractionStates.attachedToPole)
        {
            rb.gravityScale = 0;
            playerStates.PlayerInteractionState = PlayerState.playerInteractionStates.attachedToPole;
        }
        if (collision.collider.tag == "Player" && playerStates.PlayerMagneticstate == PlayerState.playerMagStates.notMagnetised)
        {
            playerStates.PlayerInteractionState = PlayerState.playerInteractionStates.noInteraction;
        }
    }

    //on collision exit method to handle the player behaviour on contact with pole rigid body
    protected virtual void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.collider.tag == "Player")
        {
            playerStates.PlayerInteractionState = PlayerState.playerInteractionStates.noInteraction;
            rb.gravityScale = gravityExp;
        }
    }
}
