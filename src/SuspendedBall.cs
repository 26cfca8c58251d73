using UnityEngine;

public class SuspendedBall : MonoBehaviour
{
    [SerializeField]
    private float ballMoveSpeed;                        // Ball speed

    private GameObject ball;                            //refernce to ball gameobject
    private Rigidbody2D rb;                             // Rigid body of circle
    private float startTime;                            // starting time of the object
    private float lifeTime;                             // current time of the object


    // Start is calledonce before the first frame update
    void Start()
    {
        ball = transform.GetChild(1).gameObject;                    //fetching ball's refernce
        rb = GetComponent<Rigidbody2D>();                           // finding rigid body
        startTime = Time.time;                                      // marking the start time of the object
    }

    // Update is called once per frame
    void Update()
    {
        lifeTime = Time.time - startTime;                           // updating the current time waiting
        if ( lifeTime <3 && rb.gravityScale<10)
        {
            rb.velocity = Vector2.left * ballMoveSpeed;             // pushing the ball left for the first 3 seconds
        }
        else
        {
            rb.gravityScale = 10;                                   // incresaing gravitt and hence realising the ball from object
        }
    }

    //On trigger enter 2d to freeze the object and destroy bullet
    private void OnTriggerEnter2D(Collider2D collision)
    {
        //if bullet hits it then freeze it from being pushed
        if (collision.tag == "bullet" )
        {
            rb.gravityScale = 10;                                  // making object fall down
        }
        else if(collision.tag=="enemy" || collision.tag == "Terminator")
        {
            Destroy(transform.gameObject);                        //enemies or terminator can destroy the box
        }
    }
}
