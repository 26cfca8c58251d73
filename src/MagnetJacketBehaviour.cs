/*
 * Meters the player's magnet jackets. While draining is switched on, the current jacket's charge
 * drops from 1 to 0 over 25 seconds of scaled time, then a jacket is used up and the charge
 * refills. With no jackets left, the player becomes notMagnetised and draining stops. The count
 * and the charge are static, so every instance shares them.
 */
using UnityEngine;
using UnityEngine.UI;

public class MagnetJacketBehaviour : MonoBehaviour
{
    [SerializeField] private GameObject magnetismValImage;
    [SerializeField] private Text magnetJacketVal;
    private static float jacketMagnetisationValue = 1f;
    private static int jacketCount = 0;
    private PlayerMovements player;
    private PlayerState playerStates;
    private bool reduceMagnetism;

    public int JacketCount { get => jacketCount; set => jacketCount = value; }
    public float JacketMagnetisationValue { get => jacketMagnetisationValue; set => jacketMagnetisationValue = value; }

    private void Start()
    {
        player = FindObjectOfType<PlayerMovements>();
        playerStates = FindObjectOfType<PlayerState>();
        magnetJacketVal.text = "X" + jacketCount;
        reduceMagnetism = false;
    }

    private void Update()
    {
        if (reduceMagnetism == true)
        {
            reduceJacketMagnetism();
        }

        // Refills a charge of zero or less, such as one set through the property, as long as a
        // jacket remains.
        if (jacketMagnetisationValue <= 0 && jacketCount > 0)
        {
            
            jacketMagnetisationValue = 1f;
        }
    }
    public void changeMagnetismPower(bool shouldReduceMagnetism)
    {
        reduceMagnetism = shouldReduceMagnetism;
    }
    public void changeMagnetismPower()
    {
        reduceMagnetism = false;
    }

    public void reduceJacketMagnetism()
    {
        // The label is refreshed before any decrement, so it shows the count from the start of
        // this frame.
        magnetJacketVal.text = "X" + jacketCount;

        if (jacketCount > 0)
        {
            // Draining deltaTime/25 per frame empties a full charge in 25 seconds. For example,
            // with 2 jackets, draining lasts about 50 seconds before the player is demagnetised.
            jacketMagnetisationValue -= (Time.deltaTime * 1f) / 25;
            magnetismValImage.GetComponent<Image>().fillAmount = jacketMagnetisationValue;

            if (jacketMagnetisationValue <= 0)
            {
                jacketCount--;

                jacketMagnetisationValue = 1f;
                magnetismValImage.GetComponent<Image>().fillAmount = jacketMagnetisationValue;
            }

        }
        else
        {
            playerStates.PlayerMagneticstate = PlayerState.playerMagStates.notMagnetised;
            changeMagnetismPower();
            magnetismValImage.GetComponent<Image>().fillAmount = 0;
        }

    }

    public void AddMagnetism()
    {
        jacketCount++;
        magnetJacketVal.text = "X" + jacketCount;
    }

}
