/*
 * Shows a tweened message box. DOTween fills the box image and fades the text in, then a coroutine
 * types a localised string one character at a time with a sound for each. When typing ends, the
 * hide button appears and a timer starts, and Update hides the box six seconds later.
 * EventBroker's show-message event passes message ids into ShowMessageWithId.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MessageBehaviour : MonoBehaviour
{
    [SerializeField]
    private GameObject MessageBox;
    [SerializeField]
    private Text message;
    [SerializeField]
    private float typingSpeed;

    [SerializeField]
    private GameObject hideButton;

    private float startTime, activeTime;
    // Start is called before the first frame update
    void Start()
    {
        hideButton.SetActive(false);

        EventBroker.OnShowMessage += ShowMessageWithId;
    }

    bool isMessageShowing;
    // Update is called once per frame
    void Update()
    {
        if (isMessageShowing)
        {
            // Measured from the moment typing finished, because TypeMessage sets startTime only at
            // its end.
            activeTime = Time.time - startTime;

            if (activeTime >= 6)
            {
                isMessageShowing = false;
                HideMessage();
            }
        }
        
    }

    public void ShowMessage()
    {
        isMessageShowing = false;
        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(MessageBox.GetComponent<Image>().DOFillAmount(1, 0.75f));
        mySequence.Append(message.DOFade(1, 0.2f)).AppendCallback(() => { startMessageSequence(); });

    }

    public void ShowMessageWithId(string msgId)
    {
        // Clearing the flag stops a pending auto-hide from firing while the new message fills and
        // types.
        isMessageShowing = false;
        Sequence mySequence = DOTween.Sequence();
        mySequence.Append(MessageBox.GetComponent<Image>().DOFillAmount(1, 0.75f));
        mySequence.Append(message.DOFade(1, 0.2f)).AppendCallback(() => { startMessageTyping(msgId); });

    }


    public void HideMessage()
    {
        hideButton.SetActive(false);
        Sequence myseq = DOTween.Sequence();
        myseq.Append(message.DOFade(0, 0.2f));
        // The text is cleared at once, while the fade and unfill tweens play afterwards in
        // sequence.
        message.text = "";
        myseq.Append(MessageBox.GetComponent<Image>().DOFillAmount(0, 0.75f));
        StopCoroutine("TypeMessage");

    }

    void startMessageSequence()
    {
        message.text += " ";
        StopAllCoroutines();
        string startMessage = LocalisationSystem.GetLocalisedValue("story1");
        StartCoroutine(TypeMessage(startMessage));
    }

    public void startMessageTyping(string messageId)
    {
        // Stops any typing still running, so the old and new messages do not interleave.
        StopAllCoroutines();
        message.text = " ";
        string startMessage = LocalisationSystem.GetLocalisedValue(messageId);
        StartCoroutine(TypeMessage(startMessage));
    }


    IEnumerator TypeMessage(string m)
    {
        foreach (char c in m.ToCharArray())
        {
            message.text += c;

            EventBroker.playSound("popTyping");

            yield return new WaitForSeconds(typingSpeed);
        }

        hideButton.SetActive(true);
        isMessageShowing = true;
        startTime = Time.time;
    }

    private void OnDisable()
    {
        EventBroker.OnShowMessage -= ShowMessageWithId;
    }
}
