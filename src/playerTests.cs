/*
 * Keyboard-driven 2D controller: the arrow keys set horizontal velocity, and Up jumps from the
 * ground or once more in the air. Each grounded frame resets the double jump.
 */
using UnityEngine;

public class playerTests : MonoBehaviour
{
    [SerializeField]
    private float moveSpeed;

    [SerializeField]
    private float jumpHeight;
    [SerializeField]
    private Transform groundCheck;
    [SerializeField]
    private float checkRadius;
    [SerializeField]
    private LayerMask GroundMask;

    private bool isOnGround;
    private bool isdoubleJumped;

    private Rigidbody2D rb;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        isOnGround = Physics2D.OverlapCircle(groundCheck.transform.position, checkRadius, GroundMask);

        if (isOnGround)
        {
            isdoubleJumped = false;
        }

        HorizontalMovements();
        VerticalMovements();

    }

    void VerticalMovements()
    {
        // GetKeyDown is true only on the frame the key is pressed, so holding Up does not repeat
        // the jump.
        if (Input.GetKeyDown(KeyCode.UpArrow) && isOnGround)
        {
            rb.velocity = new Vector2(rb.velocity.x, jumpHeight);
        }

        else if (Input.GetKeyDown(KeyCode.UpArrow) && !isdoubleJumped && !isOnGround)
        {
            rb.velocity = new Vector2(rb.velocity.x, jumpHeight);
            isdoubleJumped = true;
        }
    }

    void HorizontalMovements()
    {
        if (Input.GetKey(KeyCode.RightArrow))
        {
            rb.velocity = new Vector2(moveSpeed, rb.velocity.y);
        }

        // Left is checked after right, so holding both moves left. With neither key held, the
        // horizontal speed is left unchanged.
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            rb.velocity = new Vector2(-moveSpeed, rb.velocity.y);
        }
    }
}
