/*
 * Pickup trigger: when the player enters, it plays a sound, stops the player's Rigidbody2D and
 * opens a panel. A question opens the question panel, loaded with this number and winning info
 * from MCQController; otherwise it opens the help panel for the same number.
 */
using UnityEngine;

public class MCQINfoManager : MonoBehaviour
{
    [SerializeField]
    private GameObject qnObject, HelpObject;
    [SerializeField]
    private string winningInfoId = " ";
    [SerializeField]
    private int qnNum;
    [SerializeField]
    private bool isQuestion, providesWinning1;
    [SerializeField]
    private Sprite winInfoImage;

    MCQController mcq;

    // Start is called before the first frame update
    void Start()
    {
        // Uses the first MCQController found in the scene, and the trigger and public methods all
        // depend on it.
        mcq = FindObjectOfType<MCQController>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            EventBroker.playSound("pickup");
            if (isQuestion)
            {
                mcq.LoadQuestion(qnNum,this.gameObject);
                qnObject.SetActive(true);
                collision.transform.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
                mcq.LoadWinning(providesWinning1, winningInfoId,winInfoImage);
            }
            else
            {
                mcq.LoadHelpWithNum(qnNum);
                HelpObject.SetActive(true);
                collision.transform.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            }
        }
    }

    public void LoadHelp()
    {
        mcq.LoadHelpWithNum(qnNum);
        HelpObject.SetActive(true);
    }

    public void LoadInfo()
    {
        // Unlike LoadHelp, this does not reload the content, so the panel shows whatever was
        // loaded last.
        HelpObject.SetActive(true);
    }


}
