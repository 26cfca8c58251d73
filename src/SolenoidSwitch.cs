using UnityEngine;

public class SolenoidSwitch : MonoBehaviour
{
    [SerializeField]
    private GameObject solenoid;                         //refernce to solenoid gameobject

    [SerializeField]
    private bool isHorizontalSolenoid;                   //helps in deciding if the particular switch is for horizontasl soleno or ertical one

    //on trigger enter 2d to decide if the trigger occured by player
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Debug.Log("Player in switch solenoid");
        if (collision.tag == "Player")
        {
            EventBroker.playSound("pickup");
            if (isHorizontalSolenoid == true)
            {
                transform.parent.GetComponent<SolenoidHorizontal>().UpdateSolenoidActiveStatus();
            }
            else
            {
                transform.parent.GetComponent<SolenoidVertical>().UpdateSolenoidActiveStatus();
                Debug.Log(transform.parent.name);
            }
        }
    }
}
