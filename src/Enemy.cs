using UnityEngine;

public class Enemy : MonoBehaviour
{
    [SerializeField]
    protected float hitDamageAmt = 0.25f;     //damage one hit does
    [SerializeField]
    protected float health = 1f;              //health left

    //a hit from the player's bullets
    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "bullet")
        {
            HitDamage(hitDamageAmt);
        }
    }

    //lowers the health and destroys the enemy when none is left
    protected virtual void HitDamage(float damageAmt)
    {
        health -= damageAmt;
        if (health <= 0)
        {
            Destroy(gameObject);
        }
    }
}
