/*
 * An enemy that takes hitDamageAmt on every physics step while it overlaps a Fire trigger; the
 * empty enter override means entering any trigger does nothing.
 */
using UnityEngine;

public class Level3Enemy : Enemy
{
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Fire")
        {
            HitDamage(hitDamageAmt);
        }
    }

    protected override void OnTriggerEnter2D(Collider2D collision)
    {
    }

}
