/*
 * An enemy that patrols its waypoints in a loop every frame and takes damage only from triggers
 * tagged enemyKiller, using the inherited hitDamageAmt.
 */
using UnityEngine;

public class FinalEnemy : Enemy
{
    [SerializeField] private GameObject[] wayPoints;
    [SerializeField] private float speed;
    [SerializeField] private float patrolRadius;
    private int curWP = 0;

    private void Update()
    {
        MoveBetweenWayPoints();
        
    }
    private void MoveBetweenWayPoints()
    {

        // Once the enemy is within patrolRadius of the current waypoint, it targets the next one
        // and wraps from the last back to index 0; speed is in units per second because it is
        // scaled by deltaTime.
        if (Vector2.Distance(wayPoints[curWP].transform.position, transform.position) < patrolRadius)
        {
            curWP++;
            if (curWP >= wayPoints.Length)
            {
                curWP = 0;
            }
        }

        transform.position = Vector2.MoveTowards(transform.position, wayPoints[curWP].transform.position, speed * Time.deltaTime);
    }

    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "enemyKiller")
        {
            HitDamage(hitDamageAmt);
        }
    }
    protected override void HitDamage(float damageAmt)
    {
        base.HitDamage(damageAmt);
    }
}
