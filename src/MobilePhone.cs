/*
 * Runs a texting minigame on a phone screen. After a random delay, SendMessage calls Reploy to
 * show a message sprite and choose the expected reply, then StartCountdown counts down the time
 * left to answer. Clicks on the on-screen keys all go to AnswerButtonClick, which edits the typed
 * text, toggles the phone, or checks the typed text against the expected reply. If the reply is
 * correct, the next message is scheduled. Update ends the game through GameController.isGameOver
 * when the countdown runs out, and keeps the phone screen's visibility in step with isPhone.
 */
using UnityEngine;
using System.Collections;

public class MobilePhone : MonoBehaviour
{
    /// <summary>
    /// Letter keys: AnswerButtonClick types each key's GameObject name in lower case, so a key's
    /// object name must be the letter it stands for.
    /// </summary>
    public GameObject q;
    public GameObject w;
    public GameObject e;
    public GameObject r;
    public GameObject t;
    public GameObject y;
    public GameObject u;
    public GameObject i;
    public GameObject o;
    public GameObject p;
    public GameObject a;
    public GameObject s;
    public GameObject d;
    public GameObject f;
    public GameObject g;
    public GameObject h;
    public GameObject j;
    public GameObject k;
    public GameObject l;
    public GameObject z;
    public GameObject x;
    public GameObject c;
    public GameObject v;
    public GameObject b;
    public GameObject n;
    public GameObject m;

    public GameObject btnBackspace;
    public GameObject btnSend;
    public GameObject btnPhone;

    public UILabel txtChatText;
    public UILabel txtAnswerTime;
    public UILabel txtReploy;

    public AudioSource smsSource;
    public AudioSource sendSource;
    public AudioSource keyboardSource;

    public AudioClip smsClip;
    public AudioClip sendClip;
    public AudioClip keyboardClip;

    public UISprite imgMessage;

    /// <summary>
    /// Text typed so far, shown in txtChatText after every click and compared as a whole with
    /// answerText on send.
    /// </summary>
    private string sendingText = string.Empty;
    private bool isPhone = false;
    public GameObject phoneScreen;
    /// <summary>
    /// Seconds left to reply. StartCountdown resets it to 10 and Update ends the game once it drops
    /// below 0.1.
    /// </summary>
    public static float answerTime = 10;
    /// <summary>
    /// Expected reply set by Reploy. Until the first message arrives it is null, so no send can
    /// match.
    /// </summary>
    private string answerText;
    /// <summary>
    /// Only guards the first SendMessage run. After that, the chain is continued only by a correct
    /// send.
    /// </summary>
    private bool isSend = false;
    /// <summary>
    /// Set by a correct send to stop the running countdown, and cleared again when the next message
    /// arrives.
    /// </summary>
    private bool isAnswerTrue = false;

    // Use this for initialization
    void Start()
    {
        //Message Buttons
        UIEventListener.Get(q).onClick += this.AnswerButtonClick;
        UIEventListener.Get(w).onClick += this.AnswerButtonClick;
        UIEventListener.Get(e).onClick += this.AnswerButtonClick;
        UIEventListener.Get(r).onClick += this.AnswerButtonClick;
        UIEventListener.Get(t).onClick += this.AnswerButtonClick;
        UIEventListener.Get(y).onClick += this.AnswerButtonClick;
        UIEventListener.Get(u).onClick += this.AnswerButtonClick;
        UIEventListener.Get(i).onClick += this.AnswerButtonClick;
        UIEventListener.Get(o).onClick += this.AnswerButtonClick;
        UIEventListener.Get(p).onClick += this.AnswerButtonClick;
        UIEventListener.Get(a).onClick += this.AnswerButtonClick;
        UIEventListener.Get(s).onClick += this.AnswerButtonClick;
        UIEventListener.Get(d).onClick += this.AnswerButtonClick;
        UIEventListener.Get(f).onClick += this.AnswerButtonClick;
        UIEventListener.Get(g).onClick += this.AnswerButtonClick;
        UIEventListener.Get(h).onClick += this.AnswerButtonClick;
        UIEventListener.Get(j).onClick += this.AnswerButtonClick;
        UIEventListener.Get(k).onClick += this.AnswerButtonClick;
        UIEventListener.Get(l).onClick += this.AnswerButtonClick;
        UIEventListener.Get(z).onClick += this.AnswerButtonClick;
        UIEventListener.Get(x).onClick += this.AnswerButtonClick;
        UIEventListener.Get(c).onClick += this.AnswerButtonClick;
        UIEventListener.Get(v).onClick += this.AnswerButtonClick;
        UIEventListener.Get(b).onClick += this.AnswerButtonClick;
        UIEventListener.Get(n).onClick += this.AnswerButtonClick;
        UIEventListener.Get(m).onClick += this.AnswerButtonClick;

        // The control buttons share the letter handler, which tells them apart by GameObject name.
        UIEventListener.Get(btnBackspace).onClick += this.AnswerButtonClick;
        UIEventListener.Get(btnSend).onClick += this.AnswerButtonClick;
        UIEventListener.Get(btnPhone).onClick += this.AnswerButtonClick;
    }

    // Update is called once per frame
    void Update()
    {
        if (!GameController.isGameOver)
        {
            // Once a countdown reaches 0 it is already below 0.1, so the game ends when the
            // displayed time hits 0, not at -1.
            if (answerTime < 0.1f)
            {
                GameController.isGameOver = true;
            }
        }
        else
        {
            // Runs every frame after game over, keeping the phone closed and its button hidden.
            txtAnswerTime.text = "Game Over";
            isPhone = false;
            btnPhone.SetActive(false);
        }

        // True from the first frame on, so only the first message is started here.
        if (isSend == false)
        {
            isSend = true;
            txtAnswerTime.text = string.Empty;
            StartCoroutine("SendMessage");
        }

        // Screen visibility is reapplied every frame, so changing isPhone is enough to open or
        // close it.
        if (isPhone)
        {
            phoneScreen.SetActive(true);
        }
        else
        {
            phoneScreen.SetActive(false);
        }
    }

    /// <summary>
    /// Routes each click by the clicked object's name. Every click also refreshes the chat label,
    /// and all input is ignored after game over.
    /// </summary>
    void AnswerButtonClick(GameObject button)
    {
        if (!GameController.isGameOver)
        {
            string btn = button.name;

            switch (btn)
            {
                case "btnSend":
                    {
                        // Needs an exact, case-sensitive match. Letters are typed in lower case,
                        // and every reply in Reploy is lower case too.
                        if (answerText == sendingText && !GameController.isGameOver)
                        {
                            print("dogru");
                            txtReploy.text = string.Empty;
                            imgMessage.spriteName = "transparent";
                            isAnswerTrue = true;
                            sendingText = string.Empty;
                            txtAnswerTime.text = string.Empty;
                            StartCoroutine("SendMessage");
                            sendSource.PlayOneShot(sendClip);
                            isPhone = false;
                            btnPhone.SetActive(false);
                        }
                    }
                    break;
                case "btnBackspace":
                    {
                        // An empty text is left alone, so Substring never gets a negative length.
                        if (sendingText.Length > 0)
                        {
                            sendingText = sendingText.Substring(0, sendingText.Length - 1);
                            keyboardSource.PlayOneShot(keyboardClip);
                        }
                    }
                    break;
                case "btnPhone":
                    {
                        isPhone = !isPhone;
                    }
                    break;
                default:
                    {
                        // Caps the typed text at 14 characters; further letter clicks are dropped.
                        if (sendingText.Length < 14)
                        {
                            sendingText += btn.ToLower();
                            keyboardSource.PlayOneShot(keyboardClip);
                        }
                    }
                    break;
            }

            txtChatText.text = sendingText;
            keyboardSource.PlayOneShot(keyboardClip);
        }
    }

    /// <summary>
    /// Delivers the next message: it waits, then picks a message and expected reply, shows it, and
    /// starts the answer countdown.
    /// </summary>
    IEnumerator SendMessage()
    {
        // The int overload of Random.Range excludes its upper bound, so the delay is a whole
        // number of seconds from 5 to 14.
        float rnd = Random.Range(5, 15);
        yield return new WaitForSeconds(rnd);

        // If the game ended during the wait, no message is shown and no new countdown starts.
        if (!GameController.isGameOver)
        {
            Reploy();
            txtReploy.text = "Reploy: " + answerText;
            smsSource.PlayOneShot(smsClip);
            // This restarts the countdown. A countdown stopped by the previous correct send sees
            // the flag at its next check and exits, because at least 5 seconds pass before this
            // point.
            isAnswerTrue = false;
            StartCoroutine("StartCountdown");
            btnPhone.SetActive(true);
        }
    }

    /// <summary>
    /// Picks a message sprite and one of two expected replies. Example: rndMessage 3 shows "omfg"
    /// and expects "omgwtf" or "srsly".
    /// </summary>
    void Reploy()
    {
        // rndMessage is 1 to 9, so the final else handles 9. rndReply is 1 or 2, an even split.
        int rndMessage = Random.Range(1, 10);
        int rndReply = Random.Range(1, 3);

        if (rndMessage == 1)
        {
            imgMessage.spriteName = "haha";

            if (rndReply == 2)
            {
                answerText = "lol";
            }
            else
            {
                answerText = "rofl";
            }
        }
        else if (rndMessage == 2)
        {
            imgMessage.spriteName = "lol";
            if (rndReply == 2)
            {
                answerText = "haha";
            }
            else
            {
                answerText = "rofl";
            }
        }
        else if (rndMessage == 3)
        {
            imgMessage.spriteName = "omfg";
            if (rndReply == 2)
            {
                answerText = "omgwtf";
            }
            else
            {
                answerText = "srsly";
            }
        }
        else if (rndMessage == 4)
        {
            imgMessage.spriteName = "omg";
            if (rndReply == 2)
            {
                answerText = "yolo";
            }
            else
            {
                answerText = "wat";
            }
        }
        else if (rndMessage == 5)
        {
            imgMessage.spriteName = "omgwtf";
            if (rndReply == 2)
            {
                answerText = "srsly";
            }
            else
            {
                answerText = "yolo";
            }
        }
        else if (rndMessage == 6)
        {
            imgMessage.spriteName = "rofl";
            if (rndReply == 2)
            {
                answerText = "haha";
            }
            else
            {
                answerText = "lol";
            }
        }
        else if (rndMessage == 7)
        {
            imgMessage.spriteName = "srsly";
            if (rndReply == 2)
            {
                answerText = "omfg";
            }
            else
            {
                answerText = "omgwtf";
            }
        }
        else if (rndMessage == 8)
        {
            imgMessage.spriteName = "wat";
            if (rndReply == 2)
            {
                answerText = "omg";
            }
            else
            {
                answerText = "lol";
            }
        }
        else
        {
            imgMessage.spriteName = "yolo";
            if (rndReply == 2)
            {
                answerText = "omgwtf";
            }
            else
            {
                answerText = "omg";
            }
        }
    }

    /// <summary>
    /// Shows the remaining seconds once per second. It stops when the time falls below 0, at game
    /// over, or when a correct send sets isAnswerTrue.
    /// </summary>
    IEnumerator StartCountdown()
    {
        answerTime = 10;

        while (answerTime >= 0 && !GameController.isGameOver)
        {
            // Checked before the display, and again after the wait, so a correct reply during the
            // wait neither costs a second nor updates the label.
            if (isAnswerTrue)
            {
                yield break;
            }
            txtAnswerTime.text = answerTime.ToString();
            yield return new WaitForSeconds(1f);
            if (!isAnswerTrue)
            {
                answerTime -= 1;
            }
        }
    }
}
