/*
 * Toggles the AttackOn animator flag in equal on and off phases of lifeTime seconds. For example,
 * with lifeTime 2 the flame runs for two seconds, rests for two, and repeats.
 */
using UnityEngine;

public class FlameAttack : MonoBehaviour
{
    [SerializeField] private float lifeTime;
    private float activeTime;
    private float startTime;
    private Animator anim;
    private bool isActive;

    private void Start()
    {
        anim = GetComponent<Animator>();
        isActive = true;
        startTime = Time.time;
    }
    private void Update()
    {
        if (isActive)
        {
            activeTime = Time.time - startTime;
            anim.SetBool("AttackOn", true);
            if (activeTime > lifeTime)
            {
                isActive = false;
                activeTime = 0;
                startTime = Time.time;
            }
        }
        // This is not an else: on the frame the active phase ends, this block also runs with
        // activeTime 0 and turns the flag off at once.
        if (!isActive)
        {
            activeTime = Time.time - startTime;
            anim.SetBool("AttackOn", false);
            if (activeTime > lifeTime)
            {
                isActive = true;
                activeTime = 0;
                startTime = Time.time;
            }
        }
    }
}
