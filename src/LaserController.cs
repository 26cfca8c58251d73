/*
 * Fires a laser in cycles while the player is within 50 units of this object's parent. The line
 * renderer is shown and updated for one second, hidden for the next, and then the cycle can
 * restart. UpdateLaser draws from the renderer's origin toward a point shootDistance to the left
 * and shortens the beam to the first raycast hit not tagged camConfiner.
 */
using UnityEngine;

public class LaserController : MonoBehaviour
{
    [SerializeField] private Camera cam;

    [SerializeField] private LineRenderer lineR;
    [SerializeField] private Transform firePoint;
    [SerializeField] private float shootDistance;

    private GameObject player;
    private float startTime;
    private float shootPeriod;
    private bool isShooting;
    private float playerDistance;
    private void Start()
    {
        
        player = GameObject.FindGameObjectWithTag("Player");
        StopShooting();
    }
    private void Update()
    {
        playerDistance = Vector2.Distance(player.transform.position, transform.parent.transform.position);
        if (playerDistance < 50f && isShooting == false)
        {
            ShootLaser();
            startTime = Time.time;
            shootPeriod = 0f;
            isShooting = true;
        }
        // Cycle timing: under 1 second the beam tracks, from 1 to 2 seconds it is hidden, and
        // after that isShooting clears so the next frame can start again if the player is still
        // close.
        if(isShooting == true)
        {
            shootPeriod = Time.time - startTime;
            if (shootPeriod < 1f)
            {
                UpdateLaser();
            }
            else if (shootPeriod > 1f && shootPeriod < 2f)
            {
                StopShooting();
            }
            else
            {
                isShooting = false;
            }
        }        
    }
    void UpdateLaser()
    {
        lineR.SetPosition(0, new Vector2(0f ,0f));
        lineR.SetPosition(1, new Vector2(-shootDistance, firePoint.transform.position.y));
        Vector2 dir = new Vector2(-shootDistance,firePoint.transform.position.y) -  (Vector2)transform.position;
        RaycastHit2D hit = Physics2D.Raycast(transform.position,dir.normalized,dir.magnitude);
        if (hit)
        {
            if(hit.transform.tag != "camConfiner")
            lineR.SetPosition(1, hit.point);
        }

    }
    void StopShooting()
    {
        lineR.enabled = false;
    }
    void ShootLaser()
    {
        lineR.enabled = true;
    }
}
