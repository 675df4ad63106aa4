/*
 * Types a sentence into two TextMeshes one character at a time with a talk sound; Set starts it
 * and hides bit, Click during typing shows the whole sentence, and bit reappears once the text is
 * complete.
 */
using System.Collections;
using UnityEngine;

public class MenuTalking : MonoBehaviour
{
    /// <summary>
    /// Static, so every instance shares it; a WriteText started while it is true writes nothing and
    /// just clears it.
    /// </summary>
    public static bool isWriting;
    public AudioClip talk;
    private string sentence;
    private Coroutine c;

    public GameObject bit;

    public TextMesh[] txtTalkingText = new TextMesh[2];

    private void Set(string s)
    {
        sentence = s;
        c = StartCoroutine(WriteText(sentence));
        bit.SetActive(false);
    }

    private void OnDisable()
    {
        bit.SetActive(false);
        isWriting = false;
    }

    private void Click()
    {
        if (isWriting)
        {
            StopCoroutine(c);
            txtTalkingText[0].text = sentence;
            txtTalkingText[1].text = txtTalkingText[0].text;
            isWriting = false;
            bit.SetActive(true);
        }
        else
        {
        }
    }

    private IEnumerator WriteText(string s)
    {
        if (!isWriting)
        {
            print("gonna write");
            isWriting = true;
            txtTalkingText[0].text = string.Empty;
            txtTalkingText[1].text = string.Empty;

            for (var i = 0; i < s.Length; i++)
            {
                // Plays on even indices, so five characters give sounds at 0, 2 and 4.
                if (i % 2 == 0)
                    GetComponent<AudioSource>().PlayOneShot(talk);
                txtTalkingText[0].text += s[i];
                txtTalkingText[1].text = txtTalkingText[0].text;
                // At 0.02 s each, fifty characters take about one second.
                yield return new WaitForSeconds(0.02f);
            }

            isWriting = false;
            bit.SetActive(true);
        }
        else
        {
            isWriting = false;
            yield return null;
        }
    }
}
