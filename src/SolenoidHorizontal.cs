using UnityEngine;
using UnityEngine.UI;

public class SolenoidHorizontal : Solenoid
{
    [SerializeField]
    private Image switchImage;                   //refernce to the image componnet of swtich
    [SerializeField]
    private bool isActive;                       //flag deciding whether solenoid is active
    [SerializeField]
    private GameObject batteryMover;             //refernce to mover gameobject

    private GameObject solenoidImage;            //refernce to solenoid game object            
    private bool arePolesInverted;               //helps in deciding the poles of solenoid
    private float totalForce;                    //total force exerted on player


    //Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<PlayerMovements>();                    //finding player controller script
        playerStates = FindObjectOfType<PlayerState>();                  //finding player state script
        solenoidImage = transform.GetChild(1).gameObject;                //reference to solenoid object
        if (isActive == true)
        {
            switchObject.GetComponent<SpriteRenderer>().sprite = switchOnImage;            //setting switch image to on
        }
        else
        {
            switchObject.GetComponent<SpriteRenderer>().sprite = switchOffImage;           //setting switch image to off
        }
    }

    //method to update the state of solenoid based on player trigger from switch
    public void UpdateSolenoidActiveStatus()
    {
        isActive = !isActive;
        if (isActive == true)
        {
            switchObject.GetComponent<SpriteRenderer>().sprite = switchOnImage;            //setting switch image to on
        } 
        else
        {
            switchObject.GetComponent<SpriteRenderer>().sprite = switchOffImage;           //setting switch image to off
        }
    }

    //update handles the force exertion when player is in soleniod's range
    void Update()
    {
        if (isPlayerInRange && playerStates.PlayerInteractionState == PlayerState.playerInteractionStates.playerInSolenoid)        //checking if player is in soleniod range
        {
            HandlePlayerBehaviour();        //dedicated function for the player actions
        }
    }

    //fucntion to calculate the force exerted by solenoid
    private float ForceOnPlayer()
    {
        //static parameters of solenoid known by given conditions
        var u = 12.56f * Mathf.Pow(10, -7);          //permaability constant of air
        int c = 10000;                               //no of turns
        int i = 15;                                  //current
        float l = 0.25f;                             //length

        //formula for forec manityde for solenoid force
        float forceOnPlayer = (u*(c) * i) / l;

        //differentiating the exertion based on poles
        if (isActive == true)
        {
            totalForce = forceOnPlayer - player.playerMagneticForce;      //same pplarity attracts player i.e less movement
        }
        else
        {
            totalForce = player.playerMagneticForce - forceOnPlayer;      //opposite to exert considerable amount of force on player
        }

        //returning the force
        return totalForce;
    }

    

    //function to handl the player behaviour when they are in range and swtich is on
    private void HandlePlayerBehaviour()
    {
        float totalForce = ForceOnPlayer();

        //Solenoid only pushes the player in left direction ( horizontally )
        playerRb.velocity = new Vector2(totalForce * 24, 0);

        //decreasing the gravity to show if the player is being atttracted to the batery
        playerRb.gravityScale = 0;

        //moving the mover alone with the player
        batteryMover.transform.position = new Vector2(playerRb.transform.position.x - 7, playerRb.transform.position.y);
    }

    void OnDisable()
    {
    }
}
