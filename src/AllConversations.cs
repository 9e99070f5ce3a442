/*
 * Shows a scripted conversation one line at a time through WriteMyText coroutines on the Convo
 * text. Start writes the first line, and each next call writes the following one. A call past the
 * end toggles Loading, waits two seconds, fires Finish_Convo and toggles Loading again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class AllConversations : MonoBehaviour
{

    [System.Serializable]
    public class TriggerEvent : UnityEvent { }

    [SerializeField]
    public TriggerEvent Finish_Convo;

    public string[] Conversation;




    /// <summary>
    /// Static, so every AllConversations instance shares one position, and each Start resets it to
    /// 0. An empty Conversation array makes the index 0 read in Start throw.
    /// </summary>
    private static int lineIndex = 0;
    public Text Convo;
    public EasyTween Loading;
    public Button NextBtn;

    void Start()
    {
        lineIndex = 0;
        StartCoroutine(Convo.GetComponent<WriteMyText>().writetheText(Convo, Conversation[lineIndex], 0.05f));
        lineIndex++;
    }

    void Update()
    {

    }

    public void next()
    {
        // After the last line lineIndex equals Length, so the next call ends the conversation and
        // resets it for reuse.
        if (lineIndex != Conversation.Length)
        {
            StartCoroutine(Convo.GetComponent<WriteMyText>().writetheText(Convo, Conversation[lineIndex], 0.05f));
            lineIndex++;
        }
        else
        {
            lineIndex = 0;
            if (Loading != null)
            {
                Loading.OpenCloseObjectAnimation();
            }
            StartCoroutine(ConvoWait());
        }
    }

    IEnumerator ConvoWait()
    {
        yield return new WaitForSeconds(2);
        Finish_Convo.Invoke();
        if (Loading != null)
        {
            Loading.OpenCloseObjectAnimation();
        }
    }


}
