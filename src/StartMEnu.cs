/*
 * Wires the start menu's buttons by name. It also starts the ad manager singleton, and hides the
 * loading overlay until play is chosen.
 */
using UnityEngine;

public class StartMEnu : MonoBehaviour
{
    public GameObject btnPlay;
    public GameObject btnRate;
    public GameObject btnMore;
    public GameObject btnObdato;

    public GameObject loading;

    void Awake()
    {
        // The overlay is hidden at Awake so it appears only after play is pressed.
        loading.SetActive(false);

        UIEventListener.Get(btnMore).onClick += this.AnswerButtonClick;
        UIEventListener.Get(btnRate).onClick += this.AnswerButtonClick;
        UIEventListener.Get(btnPlay).onClick += this.AnswerButtonClick;
        UIEventListener.Get(btnObdato).onClick += this.AnswerButtonClick;
    }

    // Use this for initialization
    void Start()
    {
        UM_AdManager.instance.Init();
    }

    void AnswerButtonClick(GameObject button)
    {
        // The loading overlay is shown before the scene load, so it is visible during the switch
        // to the Game scene.
        if (button.name == "btnPlay")
        {
            loading.SetActive(true);
            Application.LoadLevel("Game");
        }

        if (button.name == "btnRate")
        {
            // Opens the game's store page in an external browser or store app.
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.obdato.textanddrive");
        }

        if (button.name == "btnMore")
        {
            // Shows an interstitial ad through the manager initialized in Start.
            UM_AdManager.instance.StartInterstitialAd();
        }

        if (button.name == "btnObdato")
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=ObdaTo");
        }
    }
}
