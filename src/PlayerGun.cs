using UnityEngine.UI;
using UnityEngine;

public class PlayerGun : Gun
{
    [SerializeField]
    private Text bulletCountTxt;            //reference for the text showing the count of bullets

    private PlayerMovements player;         //player object reference
    private PlayerState playerStates;       //player state script reference

    private static int bulletCount = 50;    //total bullet count

    private bool canShoot;                  //flag for checking whether the shooting is enabled

    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<PlayerMovements>();       //finding player in the manager
        playerStates = FindObjectOfType<PlayerState>();     //finding player in the manager
    }

    // Update is called once per frame
    void Update()
    {

    }

    //when player presses X then only it shoots the bullets,
    //the gun availble to the player
    public void Shoot()
    {
        if(bulletCount>0 && canShoot && playerStates.PlayerInteractionState != PlayerState.playerInteractionStates.playerOnRobot)        //only if player has bullets
        {
            ShootBullet();
        }
    }

    //dedicated fucntion in gumn to shoot the bullets
    protected override void ShootBullet()
    {
        base.ShootBullet();               //base call

        //reducing bullet count and upadating the text
        if(bulletCount >0)      //safety check
        {
            bulletCount--;
            bulletCountTxt.text = "X"+ bulletCount.ToString();
        }
    }
    // Function to add bullets if there is collision with magenxine
    public void AddBullets()
    {
        bulletCount += 30;                                   //each magazine adds 30 bullets
        bulletCountTxt.text =  "X" + bulletCount.ToString(); //updatind the bullet count text
    }

    //helper for the button to enable player to shoot
    //Gun is changed to be availble to the player for the level
    public void EnableShooting()
    {
        canShoot = true;
    }
}
