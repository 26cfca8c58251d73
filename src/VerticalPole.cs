using UnityEngine;

public class VerticalPole : MagneticPole
{
    private float verticalMovement;
    private Joystick joystick;

    //Start method of the magetic polr class to call baseclass function and intialses the necessary referneces
    protected override void Start()
    {
        base.Start();
        joystick = FindObjectOfType<Joystick>();
    }

    private void Update()
    {
         verticalMovement = joystick.Vertical;
    }

    // on collision enter method handling the player behaviour on contact with pole rigid body, calls baseclass function
    protected override void OnCollisionEnter2D(Collision2D collision)
    {
        base.OnCollisionEnter2D(collision);
    }

    //on collision stay method handling the player behaviour on staying in contact with pole rigid body, calls baseclass function to handle some common methods
    //handles the horizontal movement and jump height of player
    protected override void OnCollisionStay2D(Collision2D collision)
    {
        base.OnCollisionStay2D(collision);
        if(playerStates.PlayerInteractionState == PlayerState.playerInteractionStates.attachedToPole)
        {
            rb.velocity = new Vector2(0, verticalMovement * playerMovements.jumpHeight);
        }
    }

    //on collision exit method to handle the player behaviour on contact with pole rigid body, calls base class fuction for some common methods
    protected override void OnCollisionExit2D(Collision2D collision)
    {
        base.OnCollisionExit2D(collision);
        
    }
}
