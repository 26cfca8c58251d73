using UnityEngine;

public class PlayerCollectablesControl : MonoBehaviour
{
    [SerializeField]
    private GameObject magnetJacket;                  //magnetic jacket game object reference
    [SerializeField]
    private GameObject magnetJacketCanvas;             //magnetic jacket canvas reference

    private PlayerGun gun;                             //player gun script reference
    private PlayerMovements player;                    //player controller reference
    private PlayerState playerStates;                  //player state reference
    private LevelsManager levels;                      //level manager reference

    private static bool isFirstJacket = true;         //flag to show the first jacket
    [SerializeField]
    private float batteryAddnVal = 0.2f;              //amount of jakcet to be added on hit

    //Start method initialises the refences of object which are required for collectables controller
    private void Start()
    {
        player = FindObjectOfType<PlayerMovements>();       //finding player in the scene
        playerStates = FindObjectOfType<PlayerState>();     //finding player states in the scene
        gun = FindObjectOfType<PlayerGun>();                //finding gun with gun scrip tin the scene
        levels = FindObjectOfType<LevelsManager>();         //finding levels manager in the scene
    }

    // Update is called once per frame
    void Update()
    {

    }

    //method to allow player to maagnetise by tapping on mobile screen
    public void ClickToMagnetise()
    {
        HandleJacketMagnetisation();                        //dedicated method for jacket magnetisation
    }

    //method to handle the magnetisation
    private void HandleJacketMagnetisation()
    {
        float jacketMagnetisation = magnetJacket.GetComponent<MagnetJacketBehaviour>().JacketMagnetisationValue;        //getting jacket magnetisation value

        //if player is not magnetised and has a jacket with a non zero value then gets magnetised else diasable it by turning off the magnetisation
        if(playerStates.PlayerMagneticstate == PlayerState.playerMagStates.notMagnetised && jacketMagnetisation > 0 && magnetJacket.GetComponent<MagnetJacketBehaviour>().JacketCount > 0)
        {
            playerStates.PlayerMagneticstate = PlayerState.playerMagStates.magnetised;                                          //changing player state
            magnetJacket.GetComponent<MagnetJacketBehaviour>().changeMagnetismPower(true);                                      //jacket canvas is intimated about magnetisation
            transform.GetComponent<SpriteRenderer>().material.SetFloat("Vector1_30C914BD", 0.99f);                              //changingg player shadder to show magnetised character
        }
        else
        {
            //chanign the state to unmagnetised
            if(playerStates.PlayerMagneticstate == PlayerState.playerMagStates.magnetised)
            {
                playerStates.PlayerMagneticstate = PlayerState.playerMagStates.notMagnetised;                                    //changing player state
                magnetJacket.GetComponent<MagnetJacketBehaviour>().changeMagnetismPower(false);                                  //jacket canvas is intimated about demagnetisation
                transform.GetComponent<SpriteRenderer>().material.SetFloat("Vector1_30C914BD", 0f);                              //changingg player shadder to show unmagnetised character

            }
        }
    }

    
    //on trigger enter 2d for checking the collision by magnet jacket, bullet box and collecting them
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "MagnetBattery")
        {
            // if it is players first battery, then activate its magnet feature canvas
            if (isFirstJacket == true)
            {
                isFirstJacket = false;
                magnetJacketCanvas.SetActive(true);
            }
            AddMagnetJacket();                              // dedicated fucntion to add magentis jacket 
            EventBroker.playSound("pickup");                // audio
            Destroy(collision.transform.gameObject);        //distroying the collected object
        }
        //if player hits the nail (actually an ammo box), reloading of gun
        if (collision.tag == "Nail")
        {
            AddBullets();                                   // dedicated fucntion to add bullets
            EventBroker.playSound("pickup");                // audio
            Destroy(collision.transform.gameObject);        //distroying the collected object
        }

        //wehn the level is finshed by player
        if (collision.tag == "Finish")
        {
            levels.LoadNextLevel();                         //loading the next level
        }
    }

    //method to add magnet jacket to maagnet jacket object
    public void AddMagnetJacket()
    {
        if(magnetJacket.GetComponent<MagnetJacketBehaviour>().JacketCount < 3 )
        {
            magnetJacket.GetComponent<MagnetJacketBehaviour>().AddMagnetism();      // calling to add magneteism in jacket cs
        }
    }

    // method to add bullets to the gun
    public void AddBullets()
    {
        
        gun.AddBullets();                                                       // calling gun cs to add bullets
    }
}
