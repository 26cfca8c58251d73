/*
 * Holds the player's movement, magnetic and interaction states as public enum fields with matching
 * properties. Start resets them to idle, not magnetised and no interaction. Other components such
 * as PlayerMovements read and set them.
 */
using UnityEngine;

public class PlayerState : MonoBehaviour
{
    //enum playerMoveStates
    public enum playerMovementStates
    {
        idle, 
        walking, 
        jumping, 
        shooting
    };

    public playerMovementStates moveState;

    //enum playerMagneticStates
    public enum playerMagStates
    {
        magnetised,
        notMagnetised
    };

    public playerMagStates playerMagneticstate;

    public playerMagStates PlayerMagneticstate { get => playerMagneticstate; set => playerMagneticstate = value; }



    // Start is called before the first frame update
    void Start()
    {
        playerMagneticstate = playerMagStates.notMagnetised;
        moveState = playerMovementStates.idle;
        playerinteractionState = playerInteractionStates.noInteraction;
    }

    public enum playerInteractionStates
    {
        //can have only one enuum possible..
        noInteraction, 
        attachedToPole,
        playerInRepelPod,
        playerInSolenoid,
        playerOnRobot
    };

    /// <summary>
    /// This field and PlayerInteractionState share storage, so a write through either one is seen
    /// by both.
    /// </summary>
    public playerInteractionStates playerinteractionState;

    public playerInteractionStates PlayerInteractionState { get => playerinteractionState; set => playerinteractionState = value; }
}
