using UnityEngine;

public class EnemyGun : Gun
{
    [SerializeField]
    private float shootInterval = 2f;       // shooting interval for enemy gun
    [SerializeField]
    private float shootDistance = 20f;      // distance till which the shot will travel

    private float intervalSinceLastShot = 2;        //interval till which the gun did not shed

    [SerializeField]
    private bool shootForwardOnly;                 //it the gun shoots forward only

    private PlayerMovements player;       //refernece fot the player


    private float playerDistance;         //distance between player and the gun

    //Use this for initialization
    void Start()
    {
        player = FindObjectOfType<PlayerMovements>();      //finding the player in the scene
    }

    //on every frame checks whethert the player is in distance and starts firing if it is so.
    void Update()
    {
        playerDistance = Vector2.Distance(player.transform.position, transform.position);      //checks the distance between player and gun

        intervalSinceLastShot += Time.deltaTime;           //updating interval

        ///checks if the currnet interval is greater than shoot interval and distance is within limit along with directional check
        if (intervalSinceLastShot >= shootInterval && playerDistance < shootDistance)
        {
            if (shootForwardOnly == false)        //if does not need to shot in a specific direction
            {
                intervalSinceLastShot = 0;
                ShootBullet();
            }
            if (shootForwardOnly == true && player.transform.position.x < transform.position.x)
            {
                intervalSinceLastShot = 0;
                ShootBullet();
            }
        }
    }
    //function to shoot the bullets
    protected override void ShootBullet()
    {
        base.ShootBullet();
    }
}
