using UnityEngine;

public class RepelPodBase : MonoBehaviour
{
    [SerializeField]
    private bool isRepelPodActive;             //status of the pod

    [SerializeField]
    private Sprite switchOnImage;              //image to show the on Status of the pod

    [SerializeField]
    private Sprite switchOffImage;             //image to show the off Status of the pod
    [SerializeField]
    private GameObject switchObject;           //swich object to change it's image

    [SerializeField]
    private float playerUpSpeed;               //upwards speed of the player on pod

    [SerializeField]
    private GameObject magLines;               //magnetic lines to be shown on pod is on

    [SerializeField]
    private AudioSource audioScource;          //source of the pod audio to be played when player is close

    [SerializeField]
    private AudioClip audioClip;               //audio clip of the pods

    private PlayerMovements player;            //player refernce
    private PlayerState playerStates;          //player state refernce
    private Rigidbody2D playerRb;              //player rigid body refernce

    //Start methid to intialise reference variables
    private void Start()
    {
        player = FindObjectOfType<PlayerMovements>();                       //finding player
        playerStates = FindObjectOfType<PlayerState>();                     //finding player state
        playerRb = player.transform.GetComponent<Rigidbody2D>();            //finding player rigid body

        //de-activating mag lines if repelPod is off
        if (isRepelPodActive == false)                                      
        {
            magLines.SetActive(false);
        }

        //changing image of switch according to activity status
        if (isRepelPodActive == true)
        {
            switchObject.GetComponent<SpriteRenderer>().sprite = switchOnImage;
        }
        else
        {
            switchObject.GetComponent<SpriteRenderer>().sprite = switchOffImage;
        }
    }

    //late update to play audio of repel pod in it is on when player is close enough to it
    private void LateUpdate()
    {
        if (Mathf.Abs(transform.position.x - player.transform.position.x) < 10 && !audioScource.isPlaying && isRepelPodActive)
            audioScource.PlayOneShot(audioClip, 0.4f);
    }

    //on trigger enter 2d to play handle the player if it is in repel pod
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player" && isRepelPodActive)
        {
            playerStates.PlayerInteractionState = PlayerState.playerInteractionStates.playerInRepelPod;
            transform.parent.GetChild(1).GetComponent<BoxCollider2D>().isTrigger = true;
        }
    }

    //on trigger stay for pushing the player upwards while it is in the pod
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Player" && isRepelPodActive)
        {
            playerStates.PlayerInteractionState = PlayerState.playerInteractionStates.playerInRepelPod;
            playerRb.velocity = new Vector2(playerRb.velocity.x, playerUpSpeed);
        }
    }


    //on trigger exit for getting out of repel pod's influence
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            playerStates.PlayerInteractionState = PlayerState.playerInteractionStates.noInteraction;
        }
    }

    //method to change the pod activity status based on the player interaction with switch
    public void UpdatePodActiveStatus()
    {
        isRepelPodActive = !isRepelPodActive;
        if (isRepelPodActive == false)
        {
            switchObject.GetComponent<SpriteRenderer>().sprite = switchOffImage;                   //changing switch image to off
            magLines.SetActive(false);                                                             //de-activating magnetic lines
        }
        else
        {
            switchObject.GetComponent<SpriteRenderer>().sprite = switchOnImage;                    //changing switch image to on
            magLines.SetActive(true);                                                              //activating magnetic lines
        }
    }

}
