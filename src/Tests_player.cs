/*
 * Debug display that writes the player's ground flag and current interaction state into two UI
 * Text fields each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tests_player : MonoBehaviour
{
    [SerializeField]
    private PlayerMovements pm;

    [SerializeField]
    private PlayerState ps;

    [SerializeField]
    private Text playerStateText;

    [SerializeField]
    private Text playerInteractionText;

    // Update is called once per frame
    void Update()
    {
        playerStateText.text = "PlayerOnGroundFlag : " + pm.isOnGround.ToString();
        playerInteractionText.text = "Interacting with : " + ps.PlayerInteractionState.ToString();
    }
}
