/*
 * Moves this object through the waypoint array in order, looping back to the first, at speed units
 * per second. The flame animator's AttackOn flag is on while the current target is above the
 * object.
 */
using UnityEngine;

public class WaypointsMovement : MonoBehaviour
{
    [SerializeField]
    private GameObject[] wayPoints;

    [SerializeField]
    private float speed,radius;

    [SerializeField ]
    private GameObject flame;

    private Animator flameAnim;

    private int curWP;

    // Start is called before the first frame update
    void Start()
    {
        flameAnim = flame.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        MoveBetweenWayPoints();
    }

    void MoveBetweenWayPoints()
    {
        // A target counts as reached inside radius. radius must be above 0, because a distance is
        // never below 0.
        if(Vector2.Distance(wayPoints[curWP].transform.position,transform.position) < radius)
        {
            curWP++;

            if(curWP >= wayPoints.Length)
            {
                curWP = 0;
            }
        }

        if(transform.position.y < wayPoints[curWP].transform.position.y)
        {
            flameAnim.SetBool("AttackOn",true);
        }
        else
        {
            flameAnim.SetBool("AttackOn", false);
        }

        transform.position = Vector2.MoveTowards(transform.position, wayPoints[curWP].transform.position, speed * Time.deltaTime);

    }
}
