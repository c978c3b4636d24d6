/*
 * Counts distance in 1000-unit stretches of the car's z position, shows it as KM, and, once the
 * static isGameOver flag is set by a collision, saves the highscore and shows the game-over screen
 * with one interstitial ad. The restart button clears the flag and reloads the Game scene.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
    public GameObject playerCar;
    public GameObject controllers;
    public GameObject gameOverScreen;
    public GameObject btnRestart;
    public GameObject distanceBG;
    public UILabel txtScore;
    public UILabel txtGoScore;
    public UILabel txtHighscore;
    public UILabel txtGoText;

    private Vector3 playerPos;
    private int highscore;
    private int score = 0;
    private int lap;
    private bool isAd;

    public static bool isGameOver = false;

    void Awake()
    {
        // Registered in Awake so the button works before Start runs.
        UIEventListener.Get(btnRestart).onClick += AnswerClick;
    }

    void AnswerClick(GameObject button)
    {
        switch (button.name)
        {
            case "btnRestart":
                gameOverScreen.SetActive(false);
                MobilePhone.answerTime = 10f;
                // The static flag survives the scene reload, so it must be cleared first or the
                // new scene would start in the game-over state.
                isGameOver = false;
                Application.LoadLevel("Game");
                break;
        }
    }
    void Start()
    {
        isAd = false;
        // The keys must be set before Update reads or writes any encrypted value.
        EncryptedPlayerPrefs.keys = new string[5];
        EncryptedPlayerPrefs.keys[0] = "KEY_PLACEHOLDER_0";
        EncryptedPlayerPrefs.keys[1] = "KEY_PLACEHOLDER_1";
        EncryptedPlayerPrefs.keys[2] = "KEY_PLACEHOLDER_2";
        EncryptedPlayerPrefs.keys[3] = "KEY_PLACEHOLDER_3";
        EncryptedPlayerPrefs.keys[4] = "KEY_PLACEHOLDER_4";
        gameOverScreen.SetActive(false);
        playerPos = playerCar.transform.position;
        UM_AdManager.instance.Init();
    }

    void Update()
    {
        playerPos = playerCar.transform.position;
        // With lap 0 the threshold is 475; after passing it, lap 1 moves it to 1475. At most one
        // lap counts per frame.
        if (playerPos.z > (475 + 1000 * lap) && !isGameOver)
        {
            score++;
            lap++;
        }
        // This branch runs every frame while the flag stays set; isAd keeps the ad to a single
        // request.
        if (isGameOver)
        {
            // On the first run the score is stored even if it is zero.
            if (!EncryptedPlayerPrefs.HasKey("highscore"))
            {
                EncryptedPlayerPrefs.SetInt("highscore", score);
            }
            else if (EncryptedPlayerPrefs.GetInt("highscore") < score)
            {
                EncryptedPlayerPrefs.SetInt("highscore", score);
                print("new high score");
            }
            highscore = EncryptedPlayerPrefs.GetInt("highscore");
            txtGoText.text = "Please, Drive Safely...";
            distanceBG.SetActive(false);
            print("gameOver");
            controllers.SetActive(false);
            gameOverScreen.SetActive(true);
            txtHighscore.text = "Highscore: " + highscore.ToString() + " KM";
            txtGoScore.text = "Distance: " + score.ToString() + " KM";
            if (!isAd)
            {
                isAd = true;
                UM_AdManager.instance.StartInterstitialAd();
            }
        }
        else
        {
            txtGoScore.text = string.Empty;
            distanceBG.SetActive(true);
        }
        txtScore.text = score.ToString() + " KM";
    }
}
