using UnityEngine;

public class Bullet : MonoBehaviour
{
    [SerializeField]
    protected float bulletSpeed;                           //speed of the bullet in frame
    [SerializeField]
    protected float destroyDistance;                       //distance after which bullet is to be deleted automatically
    public float damageAmt;                                //damage amount of the bullet
    protected Rigidbody2D rb;                              //rigid body of the bullet
    protected Vector2 startPos;                            //starting position of the bullet
    protected Vector2 curPos;                              //current position of the bullet
    protected ParticleSystem particle;                     //particle effects of bullet 

    //Start method is used to intialise the necessary reference parameters
    protected virtual void Start()
    {
        rb = GetComponent<Rigidbody2D>();                  //initialising bullet rigid body
        startPos = transform.position;                     //marking start pos
        particle = GetComponent<ParticleSystem>();         //refernce to particle
        particle.Stop();
    }

    //Update function updates the bullet position on each frame and checks when to destroy if needed
    protected virtual void Update()
    {
        //handling the forward movement of bullet
        rb.velocity  = transform.right * bulletSpeed;

        //checking the destroy distance
        CheckToDestroy();
    }

   //this function constantly checks whether the bullet has crossed the set distance and destroys it if it crosses
    protected virtual void CheckToDestroy()
    {
        curPos = transform.position;              //updating the current position of bullet

        //checking if distance has been crossed
        if(Vector2.Distance(startPos, curPos) > destroyDistance)
        {
            Destroy(this.gameObject);       //deletes the bullet if it crosses the set current distance
        }
    }

    //on collision of bullet with other colliders, destroys it
    protected virtual void OnCollisionEnter2D(Collision2D collision)
    {
        particle.Play();
        bulletSpeed = 0;
        Destroy(this.gameObject,0.1f);
    }

    //on collision of bullet with other colliders, destroys it
    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        //also checks if it hit enemy
        if(collision.tag != "Player" && collision.tag!= "camConfiner" && collision.tag != "cameraChangeTrigger" && collision.tag != "RepelPod" && this.gameObject.tag == "bullet")
        {
            particle.Play();
            bulletSpeed = 0;
            Destroy(this.gameObject,0.1f);
        }
    }

}
