using UnityEngine;

public class PolarityInverer : MonoBehaviour
{
    private int polarState;         //0 for sort, 1 for north 

    //method to toggle the state of polarity inverter
    public void InvertPolarity()
    {
        polarState = (polarState == 0) ? 1 : 0;           //changing polar state
        EventBroker.invertPolarity(polarState);           //broadcasting changings through the event broadcaster script
    }
}
