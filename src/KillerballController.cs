/*
 * Spawns a copy of killerBall as a child of this object after 3 seconds and then every 3 seconds;
 * InvokeRepeating finds SpawnBall by its string name.
 */
using UnityEngine;

public class KillerballController : MonoBehaviour
{
    [SerializeField] private GameObject killerBall;

    private void Start()
    {
        InvokeRepeating("SpawnBall", 3f, 3f);
    }
    private void SpawnBall()
    {
        Instantiate(killerBall, transform);
    }
}
