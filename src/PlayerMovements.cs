/*
 * Drives the player's 2D movement from an on-screen joystick. Each Update checks for ground
 * contact, tracks fall height, then picks a movement branch from PlayerState's interaction state:
 * pole, repel pod, robot, or normal walking and jumping with mass and gravity restored. Long falls
 * drain the magnet jacket, leaving a repel pod demagnetises the player, and touching a
 * Respawn-tagged collider enables shooting. Joystick input is read at the end of Update, so
 * movement uses the previous frame's stick values.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerMovements : MonoBehaviour
{
    [SerializeField]
    private float playerMass;

    [SerializeField]
    GameObject magnetJacket;
    [SerializeField]
    GameObject healthCanvas;

    /// <summary>
    /// Set once in Awake as Rigidbody2D mass minus the magnetic force, so a mass of 1 gives 0.5.
    /// </summary>
    public float PlayerTotalForce { get => playerTotalForce; } 

    [SerializeField]
    private Transform groundCheck;
    [SerializeField]
    private float checkRadius;
    [SerializeField]
    private LayerMask GroundMask;

    [SerializeField]
    private float playerFallThreshold = 10f;

    /// <summary>
    /// Index 0 is the footstep clip and index 1 the jump clip, so the list needs at least two
    /// entries.
    /// </summary>
    [SerializeField]
    private List<AudioClip> audios = new List<AudioClip>();

    public float moveSpeed = 5f;

    public float jumpHeight = 10f;
    private bool facingRight = true;
    PlayerState playerState;
    private float horizontalMovement;
    private float verticalMovement;

    private float playerTotalForce;
    private float gravityExperienced;

    private float playerStartFallY;
    private float playerFallDistance;

    public float playerMagneticForce = 0.5f;

    public bool isOnGround;
    private bool isdoubleJumped;
    private bool fallActivated;
    private Rigidbody2D rb;
    public Animator anim;
    AudioSource sound;
    Joystick joystick;

    // Start is called before the first frame update
    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();

        playerMagneticForce = 0.5f; 
        playerTotalForce = rb.mass - playerMagneticForce;
        playerState = transform.GetComponent<PlayerState>();
    }

    private void Start()
    {
        joystick = FindObjectOfType<Joystick>();
        anim = GetComponent<Animator>();
        // Stores the starting gravity scale so HandleNormalMovements can put it back after another
        // state changes it.
        gravityExperienced = rb.gravityScale;
        sound = transform.GetComponent<AudioSource>();
    }

    private void Update()
    {
        // OverlapCircle returns a collider or null, so this is true when any collider on
        // GroundMask overlaps the circle.
        isOnGround = Physics2D.OverlapCircle(groundCheck.transform.position, checkRadius, GroundMask);

        if (isOnGround)
        {
            isdoubleJumped = false;
        }  

        HandleFalls();
        HandlePlayerInteractionStates(); 
       
        horizontalMovement = joystick.Horizontal;
        verticalMovement = joystick.Vertical;
    }

    void HandlePlayerInteractionStates()
    {
        if(playerState.playerinteractionState == PlayerState.playerInteractionStates.attachedToPole)
        {
            HandleAttachedtoPoleMovements();
        } 

        if(playerState.playerinteractionState == PlayerState.playerInteractionStates.playerInRepelPod)
        {
            HandlePlayerInAntiGravityPod();
        }

        if(playerState.playerinteractionState == PlayerState.playerInteractionStates.playerOnRobot)
        {
            // On a robot the walk animation is held at 0 and no movement method runs.
            anim.SetFloat("canWalk", 0);
        }

        // Normal movement runs only with no interaction; the two magnetic states move the same way
        // and differ only in the isMagnetised animator flag.
        if (playerState.PlayerInteractionState != PlayerState.playerInteractionStates.playerOnRobot &&
            playerState.PlayerInteractionState == PlayerState.playerInteractionStates.noInteraction)
        {
            if (playerState.playerMagneticstate == PlayerState.playerMagStates.notMagnetised)
            {
                HandleNormalMovements();
                anim.SetBool("isMagnetised", false);
            }

            if (playerState.playerMagneticstate == PlayerState.playerMagStates.magnetised)
            {
                HandleNormalMovements();
                anim.SetBool("isMagnetised", true);
            }
        }
    }

    /// <summary>
    /// Fall distance is measured from playerStartFallY, which is set on leaving the ground, after a
    /// long-fall landing and while holding a pole. For example, a start of 12 and a landing at 1
    /// gives 11, which meets the threshold of 10.
    /// </summary>
    void HandleFalls()
    {
        if (isOnGround)
        {
            playerFallDistance = playerStartFallY - transform.position.y;
            fallActivated = false;


            // Moving the start to the landing height keeps the same landing from draining the
            // jacket again on the next grounded frame.
            if (playerFallDistance >= playerFallThreshold)
            {
                playerStartFallY = transform.position.y;
                magnetJacket.GetComponent<MagnetJacketBehaviour>().JacketMagnetisationValue -= 0.5f;
                magnetJacket.GetComponent<MagnetJacketBehaviour>().reduceJacketMagnetism();
            }

        }

        // fallActivated holds the origin at the height of the first airborne frame instead of
        // updating it during the fall.
        if (!isOnGround && !fallActivated && playerState.playerinteractionState != PlayerState.playerInteractionStates.attachedToPole)
        {
            playerStartFallY = transform.position.y;
            playerFallDistance = 0;
            fallActivated = true;
        }

        if (playerState.playerinteractionState == PlayerState.playerInteractionStates.attachedToPole)
        {
            // On a pole the origin follows the player every frame, so after letting go the fall is
            // measured from the release height.
            playerStartFallY = transform.position.y;

        }
    }

    void HandlePlayerInAntiGravityPod()
    {
        HandleWalk();
        // Mass is set to 0 every frame in the pod; HandleNormalMovements restores playerMass once
        // the state is back to noInteraction.
        rb.mass = 0;
    }

    void HandleAttachedtoPoleMovements()
    {
        anim.SetFloat("canWalk", Mathf.Abs(horizontalMovement));

        

        if (!facingRight && horizontalMovement > 0)
        {
            Flip();
        }

        if (facingRight && horizontalMovement < 0)
        {
            Flip();
        }
    }

    void HandleNormalMovements()
    {
        //if mass changes then resetmass
        if (rb.mass != playerMass || rb.gravityScale != gravityExperienced)
        {
            // The inspector's playerMass becomes the normal mass, so leaving the repel pod brings
            // it back up from 0.
            rb.mass = playerMass;
            rb.gravityScale = gravityExperienced;
        }

        //normal walking left and right.
        HandleWalk();
        //handle the variable jump.
        HandleJump();


    }

    void HandleJump()
    {

        // While grounded, any upward stick past 0.1 replaces the vertical speed with jumpHeight
        // instead of adding to it.
        if (joystick.Vertical > 0.1 && isOnGround)
        {
            rb.velocity = new Vector2(rb.velocity.x, jumpHeight);
            sound.PlayOneShot(audios[1], 0.5f);
        }
    }

    void HandleWalk()
    {
        // Horizontal speed is stick value times moveSpeed, so 0.5 × 5 gives 2.5. Vertical speed is
        // kept so gravity and jumps are not overridden.
        rb.velocity = new Vector2(horizontalMovement * moveSpeed, rb.velocity.y);

        anim.SetFloat("canWalk", Mathf.Abs(horizontalMovement));

        // A footstep plays only while moving, unpaused, grounded and with no clip already playing,
        // so steps do not overlap.
        if (Mathf.Abs(horizontalMovement) > 0.1 
            && Time.timeScale!=0 
            && !sound.isPlaying
            && isOnGround)
        {
            sound.PlayOneShot(audios[0],0.5f);
        }

        if (!facingRight && horizontalMovement > 0)
        {
            Flip();
        }

        if (facingRight && horizontalMovement < 0)
        {
            Flip();
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "repelPodStopper")
        {
            playerState.PlayerMagneticstate = PlayerState.playerMagStates.notMagnetised;
            magnetJacket.GetComponent<MagnetJacketBehaviour>().changeMagnetismPower(false);
            // Once the player has left the stopper, its box collider turns solid and blocks
            // instead of only detecting.
            collision.transform.GetComponent<BoxCollider2D>().isTrigger = false;
        }

        if (collision.tag == "RepelPod")
        {
            playerState.PlayerMagneticstate = PlayerState.playerMagStates.notMagnetised;
            magnetJacket.GetComponent<MagnetJacketBehaviour>().changeMagnetismPower(false);
        }
    }


    void Flip()
    {
        facingRight = !facingRight;
        transform.Rotate(0f, 180, 0f);
        healthCanvas.transform.Rotate(0f, 180f, 0f);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.collider.tag == "Respawn")
        {
            anim.SetBool("canShoot", true);
            // Destroying the Respawn object afterwards means this pickup happens only once.
            transform.GetComponentInChildren<PlayerGun>().EnableShooting();

            Destroy(collision.collider.transform.gameObject);
        }

    }
    
    

  
}
