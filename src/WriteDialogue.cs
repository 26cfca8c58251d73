/*
 * On Start, looks up the localised text for dialogueId and types it into the Text one character at
 * a time. It plays the clip at each character and waits typingSpeed seconds between them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class WriteDialogue : MonoBehaviour
{
    [SerializeField]
    private string dialogueId;

    [SerializeField]
    private Text message;

    [SerializeField]
    private float typingSpeed;

    [SerializeField]
    private AudioSource audioSource;

    [SerializeField]
    private AudioClip audioClip;

    // Start is called before the first frame update
    void Start()
    {
         startMessageTyping();
    }



    public void startMessageTyping()
    {
       
        string dialogue= LocalisationSystem.GetLocalisedValue(dialogueId);
        Debug.Log(dialogue);
        StartCoroutine(TypeMessage(dialogue));
    }


    IEnumerator TypeMessage(string m)
    {
        foreach (char c in m.ToCharArray())
        {
            // Characters are appended, so any text already in the field stays in front of the
            // dialogue.
            message.text += c;

            audioSource.PlayOneShot(audioClip);
            audioSource.volume = 0.1f;

            yield return new WaitForSeconds(typingSpeed);
        }
    }
}
