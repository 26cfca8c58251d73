using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerHealthManager : MonoBehaviour
{
    [SerializeField]
    private Text livesCount;                               //text element refernce
    [SerializeField]
    private GameObject playerHealthBar;                    //player health bar refernce to updatae its value
    [SerializeField]
    private GameObject HUDPanel;
    private static Vector2 respawnPosition;                //player respawn position 

    private float playerHealth = 1;                        //player intial health
    private static int playerLifeCount = 3;                //player life count intial


    private LevelsManager levels;                          //level maanger reference
    private Animator anim;                                 //aniamtion controller reference

    private bool isFireWarningGiven; // To give the message only once

    //getter setter for player life count
    public int PlayerLifeCount
    {
        get
        {
            return playerLifeCount;
        }
        set
        {
            playerLifeCount = value;
        }
    }

    //Start method intialsies the refenec variables
    void Start ()
    {
        levels = FindObjectOfType<LevelsManager>();                  //finding levels array in the hierarchy
        anim = GetComponent<Animator>();                             //refernce aniamtion controller reference    
        livesCount.text = "X"+playerLifeCount.ToString();            //inteialising text to display intial life count
    }

    //on tirgger enter
    private void OnTriggerEnter2D(Collider2D collision)
    {
        //checking if the collision took place with enemy bullets
        if (collision.tag == "enemyBullet")
        {
            float damageAmt = collision.transform.GetComponent<Bullet>().damageAmt;  //damage ammount of the bullet sparated based on distance and typr of hit

            DecreasePlayerHealth(damageAmt);                //dedicated fucntion to overall handle the damage and update UI
        }

    }

    //on collision stay 
    private void OnCollisionStay2D(Collision2D collision)
    {
        if(collision.transform.tag == "enemy")             //collision with active enemy
        {
            DecreasePlayerHealth(Time.deltaTime * 0.05f);  //dedicated fucntion to overall handle the damage and update UI
        }
    }

    //collision stay 2d
    private void OnTriggerStay2D(Collider2D collision)
    {
        //checking collidnfg with fire of teminator
        if(collision.tag == "Terminator" || collision.tag == "Fire")
        {
            // Message for fire warning
            if (!isFireWarningGiven)
            {
                EventBroker.ShowMessage("fireWarning");
                isFireWarningGiven = true;
            }

            DecreasePlayerHealth(Time.deltaTime * 0.05f);      //collision update help in constantly reducing the health of player
        }
    }

    //reduces the player health, updates the UI and handles the health running out
    private void DecreasePlayerHealth(float decreaseAmt)
    {
        playerHealth -= decreaseAmt;                             //reducing health
        UpdatePlayerHealthUi(playerHealth);                      //updating the health bar
        if (playerHealth <= 0)
        {
            ManageHealthFinished();                              //health is over
        }
    }

    //on death respawning player at the respwa point 
    private void StartPlayerKillSequence()
    {
        Debug.Log("Player Dead");
        transform.position = respawnPosition;                    //placing the player at a  previosly set respawn point
        transform.GetComponent<Animator>().SetBool("isRespawn", true);//aniamtion on respawn
        StartCoroutine(AfterRespawnHandler());                   //resetting the state after sometime after respawn
    }

    //hleper enumerator to wait before resetting the state after respawn
    IEnumerator AfterRespawnHandler()
    {
        yield return new WaitForSeconds(1.0f);                   //waitins function
        anim.SetBool("isRespawn", false);
    }

    //udpates the healthbar of player
    private void UpdatePlayerHealthUi(float playerHealth)
    {
        playerHealthBar.GetComponent<Image>().fillAmount = playerHealth;           //fillameount is used fo the image to show progresion
    }

    //help in managing the health in case player reaches zero 
    private void ManageHealthFinished()
    {
        if(playerLifeCount >= 1)                                       //reduces life count if its greater than one else call reset panel
        {
            playerLifeCount--;
            playerHealth = 1;
            livesCount.text = "X" + playerLifeCount.ToString();        //updaing life counnt
            UpdatePlayerHealthUi(playerHealth);                        //upadting the health
            StartPlayerKillSequence();                                 //respawning player
        }
        else
        {
            HUDPanel.SetActive(true);                                  // loading Panel
        }
    }

    //method to set the respawn position
    public void SetPlayerRespawnPosition(Vector2 respawnPos)
    {
        respawnPosition = respawnPos;
    }

    //stopping all coroutines
    private void OnDisable()
    {
        StopAllCoroutines();
    }
}
