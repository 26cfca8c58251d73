/*
 * Runs the quiz popups. LoadQuestion fills the question panel with localised text keyed by number
 * and fades it in, checkSelectedAns grades button clicks, and the help and win panels fade in and
 * out around them. Each fade first sets Time.timeScale to 1 so the one-second DOTween fade can
 * advance, and fade-ins set it back to 0 when done, leaving the game paused behind the popup.
 * LoadHelp and checkSelectedAns index by the number from the last LoadQuestion call.
 */
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MCQController : MonoBehaviour
{
    [SerializeField] private List<Question> qnList = new List<Question>();
    [SerializeField] private List<Help> helpList = new List<Help>();
    [SerializeField] private GameObject qnObject;
    [SerializeField] private TextMeshProUGUI question;
    [SerializeField] private GameObject optionsParent;
    [SerializeField] private Text opt_1;
    [SerializeField] private Text opt_2;
    [SerializeField] private Text opt_3;
    [SerializeField] private Text opt_4;
    [SerializeField] private Image image;
    [SerializeField] private GameObject helpObject;
    [SerializeField] private Text helpTitle;
    [SerializeField] private Image helpImage;
    [SerializeField] private TextMeshProUGUI helpText;
    [SerializeField] private GameObject win1Panel;
    [SerializeField] private GameObject win2Panel;
    private int qnNum;
    private int helpNum;
    private PlayerHealthManager playerHealth;
    private PlayerCollectablesControl playerCollectable;
    /// <summary>
    /// This field is static, so all instances share it; LoadQuestion sets it, and it is cleared
    /// only when the fade started by CloseQuestion completes.
    /// </summary>
    private static bool isQuestionShowing = false;
    private GameObject qnTriggerObject;
    private bool isWinning_1;

    private void Awake()
    {
    }
    private void Start()
    {
        playerHealth = FindObjectOfType<PlayerHealthManager>();
        playerCollectable = FindObjectOfType<PlayerCollectablesControl>();
    }



    public void LoadHelp()
    {
        // qnNum is 1-based, so question 1 reads helpList[0]; the text uses helpNum, which
        // LoadQuestion sets to the same number.
        helpImage.sprite = helpList[qnNum-1].helpImage;
        helpText.text = LocalisationSystem.GetLocalisedValue("help_" + helpNum);
        Debug.Log(LocalisationSystem.GetLocalisedValue("help_" + helpNum));
        helpObject.SetActive(true);
        Time.timeScale = 1;
        helpObject.GetComponent<CanvasGroup>().DOFade(1, 1).SetEase(Ease.Linear).OnStepComplete(() => { Time.timeScale = 0; });
    }
    
    /// <summary>
    /// Unlike LoadHelp, this does not activate helpObject, so the panel must already be active for
    /// the fade to be seen.
    /// </summary>
    public void LoadHelpWithNum(int hn)
    {
        helpImage.sprite = helpList[hn - 1].helpImage;
        helpText.text = LocalisationSystem.GetLocalisedValue("help_" + hn);
        Time.timeScale = 1;
        helpObject.GetComponent<CanvasGroup>().DOFade(1, 1).SetEase(Ease.Linear).OnStepComplete(() => { Time.timeScale = 0; });

    }

    public void LoadQuestion(int num,GameObject triggerObject)
    {
        qnNum = num;
        helpNum = num;
        qnTriggerObject = triggerObject;

        win1Panel.SetActive(false);
        win2Panel.SetActive(false);

        isQuestionShowing = true;
        Time.timeScale = 1;
        // qnObject is not activated here, so it must already be active for this fade to be seen.
        qnObject.GetComponent<CanvasGroup>().DOFade(1, 1).SetEase(Ease.Linear).OnStepComplete(() => { Time.timeScale = 0; });
        EnableDisableOptions(true);
        // Keys follow the patterns qn_N and qN_opK; for example, question 2 reads qn_2 and q2_op1
        // through q2_op4.
        question.text = LocalisationSystem.GetLocalisedValue("qn_" + num);
        opt_1.text = LocalisationSystem.GetLocalisedValue("q" + qnNum + "_op1");
        opt_2.text = LocalisationSystem.GetLocalisedValue("q" + qnNum + "_op2");
        opt_3.text = LocalisationSystem.GetLocalisedValue("q" + qnNum + "_op3");
        opt_4.text = LocalisationSystem.GetLocalisedValue("q" + qnNum + "_op4");
        image.sprite = qnList[qnNum - 1].image;


    }



    public void checkSelectedAns(Button btn)
    {
        EventBroker.playSound("selectAns");
        // The clicked button's position among its siblings is compared with the stored correct
        // index, so the order of options in the hierarchy must match corOptIndex.
        if (btn.transform.GetSiblingIndex() == qnList[qnNum - 1].corOptIndex)
        {
            btn.GetComponent<Image>().color = Color.green;
            btn.enabled = false;
            Debug.Log(playerHealth.PlayerLifeCount);

            // Lives are capped, so a correct answer at 3 lives adds none.
            if (playerHealth.PlayerLifeCount < 3)
            {
                playerHealth.PlayerLifeCount += 1;
            }

            playerCollectable.AddMagnetJacket();
            playerCollectable.AddBullets();
            Destroy(qnTriggerObject);
            EnableDisableOptions(false);
            ShowWonItems();


        }
        else
        {
            // A wrong pick disables only that button, so the player can keep trying the other
            // options.
            btn.GetComponent<Image>().color = Color.red;
            btn.enabled = false;
        }


    }
    public void CloseHelp()
    {
        Time.timeScale = 1;

        // If a question is still open behind the help panel, the game goes back to paused after
        // the fade-out.
        helpObject.GetComponent<CanvasGroup>().DOFade(0, 1).SetEase(Ease.Linear).OnStepComplete(() => { helpObject.SetActive(false); if (isQuestionShowing) { Time.timeScale = 0; } });

    }
    public void CloseQuestion()
    {
        qnObject.GetComponent<CanvasGroup>().DOFade(0, 1).SetEase(Ease.Linear).OnStepComplete(() => { qnObject.SetActive(false); isQuestionShowing = false; Time.timeScale = 1; });
        Time.timeScale = 1;
    }
    public void CloseWinning()
    {
        CloseQuestion();
        Time.timeScale = 1;

        if (isWinning_1)
        {
            win1Panel.GetComponent<CanvasGroup>().DOFade(0, 1).SetEase(Ease.Linear).OnStepComplete(() => { win1Panel.SetActive(false); });
        }
        else
        {
            win2Panel.GetComponent<CanvasGroup>().DOFade(0, 1).SetEase(Ease.Linear).OnStepComplete(() => { win2Panel.SetActive(false); });
        }


    }

    private void EnableDisableOptions(bool shouldEnable)
    {
        // Expects at least four option children, each with a Button and an Image. Colours are
        // reset to white only when enabling, so the red and green marks stay visible after a
        // correct answer.
        for (int i = 0; i < 4; i++)
        {
            optionsParent.transform.GetChild(i).GetComponent<Button>().enabled = shouldEnable;
            if (shouldEnable == true)
            {
                optionsParent.transform.GetChild(i).GetComponent<Image>().color = Color.white;
            }
        }

    }
    private void ShowWonItems()
    {
        Time.timeScale = 1;

        // isWinning_1 comes from the last LoadWinning call; before any call it is false, so
        // win2Panel is used.
        if (isWinning_1)
        {
            win1Panel.SetActive(true);
            win1Panel.GetComponent<CanvasGroup>().DOFade(1, 1).SetEase(Ease.Linear).OnStepComplete(() => { Time.timeScale = 0; });
        }
        else
        {
            win2Panel.SetActive(true);
            win2Panel.GetComponent<CanvasGroup>().DOFade(1, 1).SetEase(Ease.Linear).OnStepComplete(() => { Time.timeScale = 0; });
        }
    }

    public void LoadWinning(bool hasWon_1, string winInfoId, Sprite winInfoImage)
    {

        isWinning_1 = hasWon_1;

        // Only win2Panel gets its text and image from the arguments; win1Panel shows whatever it
        // already contains.
        if (isWinning_1 == false)
        {
            win2Panel.transform.GetChild(0).GetComponent<Text>().text = LocalisationSystem.GetLocalisedValue(winInfoId);
            win2Panel.transform.GetChild(1).GetComponent<Image>().sprite = winInfoImage;
        }


    }

}
