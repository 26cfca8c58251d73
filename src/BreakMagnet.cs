/*
 * When the player bumps into this object while holding Magnet but not yet Magnet1, it plays the
 * break animation and records Magnet1 through the shared CollectedItemsManager. After 1.2 seconds
 * it calls LoadHelp on the serialized help reference.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BreakMagnet : MonoBehaviour
{
    [SerializeField] private MCQINfoManager help;
    private CollectedItemsManager collectedItemsManager;
    private Animator anim;


    private void Start()
    {
        collectedItemsManager = FindObjectOfType<CollectedItemsManager>();
        anim = GetComponent<Animator>();
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {


        // Because Magnet1 must still be absent, this fires only once; later bumps find Magnet1
        // already collected.
        if (collision.collider.tag == "Player" && collectedItemsManager.HasElement("Magnet") == true && collectedItemsManager.HasElement("Magnet1") == false)
        {
            anim.enabled = true;
            collectedItemsManager.PopulateItemList("Magnet1");

            StartCoroutine(AfterAnimBehaviour());

        }
    }
    private IEnumerator AfterAnimBehaviour()
    {
        yield return new WaitForSeconds(1.2f);

        help.LoadHelp();
    }
}
