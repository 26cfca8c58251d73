/*
 * Opens the solenoid panel and pauses time when the player enters this trigger.
 * CollectedItemsManager destroys it through DestroyTrigger once the solenoid is built, so the
 * panel cannot open again.
 */
using UnityEngine;

public class MakeSolenoid : MonoBehaviour
{
    [SerializeField] private GameObject makeSolenoid;
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            makeSolenoid.SetActive(true);
            Time.timeScale = 0f;


        }
    }
    public void DestroyTrigger()
    {
        Destroy(transform.gameObject);
    }
}
