/*
 * Lets the player stick to this pole while magnetised. Contact with a magnetised player sets the
 * player's gravity scale to zero and marks the state attachedToPole, and while attached the
 * joystick drives purely horizontal motion. Leaving contact clears the interaction and restores
 * the gravity scale read at Start. The members are protected and virtual so that a derived pole
 * can change this behaviour.
 */
using UnityEngine;

public class HorizontalPole : MonoBehaviour
{
    protected GameObject player;
    protected PlayerMovements playerMovements;
    protected PlayerState playerStates;
    protected MagnetJacketBehaviour jacket;
    protected Rigidbody2D rb;
    protected float playerMovedDistanceOnPole;
    private GameObject poleBase;
    private Vector3 poleBasePosition;
    private float playerDistance;
    private float gravityExp;
    private Joystick joystick;

    protected virtual void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerMovements = FindObjectOfType<PlayerMovements>();
        joystick = FindObjectOfType<Joystick>();
        playerStates = FindObjectOfType<PlayerState>();
        // Assumes the jacket component sits on the player's first child.
        jacket = player.transform.GetChild(0).GetComponent<MagnetJacketBehaviour>();
        rb = player.GetComponent<Rigidbody2D>();
        // Saved once so that every exit can restore the player's original gravity.
        gravityExp = rb.gravityScale;
        poleBase = transform.GetChild(0).gameObject;
        poleBasePosition = Camera.main.ScreenToWorldPoint(poleBase.transform.position);

    }

    protected virtual void OnCollisionEnter2D(Collision2D collision)
    {
        Debug.Log("Colission enter : " + playerStates.name);
        if (collision.collider.tag == "Player" && playerStates.PlayerMagneticstate == PlayerState.playerMagStates.magnetised)
        {
            rb.gravityScale = 0;
            playerStates.PlayerInteractionState = PlayerState.playerInteractionStates.attachedToPole;
        }
    }
    protected virtual void OnCollisionStay2D(Collision2D collision)
    {
        // Attaches a player who becomes magnetised while already touching the pole, since Enter
        // fires only on first contact.
        if (collision.collider.tag == "Player" && playerStates.PlayerMagneticstate == PlayerState.playerMagStates.magnetised && playerStates.PlayerInteractionState != PlayerState.playerInteractionStates.attachedToPole)
        {
            rb.gravityScale = 0;
            playerStates.PlayerInteractionState = PlayerState.playerInteractionStates.attachedToPole;
        }

        // Losing magnetism during contact only clears the state here; gravity stays at zero until
        // the collision ends.
        if (collision.collider.tag == "Player" && playerStates.PlayerMagneticstate == PlayerState.playerMagStates.notMagnetised)
        {
            playerStates.PlayerInteractionState = PlayerState.playerInteractionStates.noInteraction;
        }
        // This check does not test for the player tag. While attached, a joystick value of 0.5 and
        // a moveSpeed of 10 give a velocity of (5, 0), with vertical speed held at zero.
        if (playerStates.PlayerInteractionState == PlayerState.playerInteractionStates.attachedToPole)
        {
            rb.velocity = new Vector2(joystick.Horizontal * playerMovements.moveSpeed, 0);
            

        }
    }
    protected virtual void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.collider.tag == "Player")
        {
            playerStates.PlayerInteractionState = PlayerState.playerInteractionStates.noInteraction;
            rb.gravityScale = gravityExp;
        }
    }

   
}
