using UnityEngine;

public class SolenoidVertical : MonoBehaviour
{
    [SerializeField]
    protected Sprite switchOnImage;            //sprite to show when switch is on
    [SerializeField]
    protected Sprite switchOffImage;           //sprite to show when swtich is off
    [SerializeField]
    protected GameObject switchObject;         //reference fot the swtich's game object

    [SerializeField]
    private bool isSolenoidActive;             //flag deciding whether solenoid is on or off

    private GameObject solenoidImage;          //reference for solenoid image to be changced based on state

    private PlayerMovements player;            //refernce for the player controller

    private Rigidbody2D playerRb;              //reference for the player rigid body

    private float totalForce;                  //total force exerted on player
    private float force;                       //total force just exerted
    private bool isNormal = true;              //flag deciding whether the polarity of batery is intial orientation or reverted


    //Start is called before the first frame update
    void Start()
    {
        solenoidImage = transform.GetChild(0).gameObject;                  //reffrence for solenoid image
        player = FindObjectOfType<PlayerMovements>();                      //finding player controller cs
        playerRb = player.GetComponent<Rigidbody2D>();                     //finding player rigid body
        if(isSolenoidActive == true)
        {
            switchObject.GetComponent<SpriteRenderer>().sprite = switchOnImage;    //decideing the swtich image to on
        }
        else
        {
            switchObject.GetComponent<SpriteRenderer>().sprite = switchOffImage;   //decideing the swtich image to off
        }
    }

    //on tirgger enter 2d to check the contac with pplayer
    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            //changing state of the player interaction
            collision.transform.GetComponent<PlayerState>().PlayerInteractionState = PlayerState.playerInteractionStates.playerInSolenoid;
        }
    }

    //on tirggr stay 2d for checking the contact is intact for considering force ezertion
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            
            HandlePlayerBehaviour();    //fucntion to handle the player moving logic
        }
    }

    //on tirgger exit to check player moving out of sight
    protected virtual void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            //chanign the state of player interaction
            collision.transform.GetComponent<PlayerState>().PlayerInteractionState = PlayerState.playerInteractionStates.noInteraction;
        }
    }

    //force function to calculate the total force exerted on playeer
    private float ForceOnPlayer()
    {
        //parameters known by given conditions
        var u = 12.56f * Mathf.Pow(10, -7);               //permeabliity constant of air
        int c = 100000;                                   //number of turns
        int i = 15;                                       //current
        float l = 0.25f;                                  //length 

        //force formula
        float forceOnPlayer = ( u*(c) * i) / l;


        //differentiating based on polarity of battery
        if (isSolenoidActive == false)
        {
            totalForce = forceOnPlayer - player.PlayerTotalForce;         //opposit charges attract
        }
        else
        {
            totalForce = (forceOnPlayer + player.PlayerTotalForce) * -1;  //strengthening the opposite atmarction force of the player
        }
        

        return totalForce;

    }

    //method to update the winitch state based on player contact and changing the image of the switch
    public void UpdateSolenoidActiveStatus()
    {
        isSolenoidActive = !isSolenoidActive;
        if (isSolenoidActive == true)
        {
            switchObject.GetComponent<SpriteRenderer>().sprite = switchOnImage;     //changing switch image to on state
        }
        else
        {
            switchObject.GetComponent<SpriteRenderer>().sprite = switchOffImage;    //changing switch image to off state
        }

    }

    //method handling the player behaviour when it is in the range of solenoid
    void HandlePlayerBehaviour()
    {
        //fetching the calculated frorce exertion due to battery on player
        force = ForceOnPlayer();

        //force on player is applied in vertical direction only
        playerRb.velocity = new Vector2(0,force*1);
    }
}
