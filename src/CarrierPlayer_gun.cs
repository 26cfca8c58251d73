using UnityEngine;

public class CarrierPlayer_gun : MonoBehaviour
{
    Animator anim;                  // refrence fot the visual animator attched with gun

    //Start functions sets all necessary refrences
    void Start()
    {
        anim = GetComponent<Animator>();                            //getting the animator refrence
    }

    //this method help is in switching the animator state
    void Update()
    {
        if (Input.GetKey(KeyCode.Space))                          // if Space key is pressed
        {
            anim.SetBool("flameOn", true);                        // changing the gun visual to active state
        }
        else
        {
            anim.SetBool("flameOn", false);                       // else the gun visual becomes inactive
        }
    }
}
