/*
 * Holds each player's lives and shows them, plus a start hint and a win message. GameEntity
 * decrements the lives directly. Update redraws the texts every frame and checks whether all but
 * one player are out. After a win it counts frames before loading the Menu scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class LivesUI : MonoBehaviour
{


    public int[] lives = null;

    public Text livesText1 = null;
    public Text livesText2 = null;
    public Text livesText3 = null;
    public Text livesText4 = null;
    public Text winText;
    GameManager gm;
    public int playercount = 0;

    int howmanyaredead = 0;

    int restartGameTimer = 0;

    AudioSource audioSource;
    AudioClip endGameStingerAudioClip;

	void Start () {
        // Four slots of three lives are allocated whatever the player count.
        lives = new int[4];
        lives[0] = 3;
        lives[1] = 3;
        lives[2] = 3;
        lives[3] = 3;

        GameObject gmobject = GameObject.Find("GameManager");
        gm = gmobject.GetComponent<GameManager>();
        playercount = gm.gameEntitiesToSpawn;

        howmanyaredead = 0;
        restartGameTimer = 0;

        audioSource = gameObject.AddComponent<AudioSource>();
        endGameStingerAudioClip = Resources.Load<AudioClip>("Audio/End_Game_Stinger01");

        winText.text = "LB + RB to use hooks!";
    }

    bool turnedOff = false;
	void Update () {
        livesText1.color = Color.green;
        livesText2.color = Color.green;
        livesText3.color = Color.green;
        livesText4.color = Color.green;
        winText.color = Color.green;

        livesText1.text = "P1 Lives: " + lives[0].ToString();
        livesText2.text = "P2 Lives: " + lives[1].ToString();
        if (playercount > 2)
        {
            livesText3.text = "P3 Lives: " + lives[2].ToString();
        }
        else {
            livesText3.text = string.Empty;
            }

        if (playercount > 3)
        {
            livesText4.text = "P4 Lives: " + lives[3].ToString();
        }
        else {
            livesText4.text = string.Empty;
        }

        if (Time.timeSinceLevelLoad> 3.0f && !turnedOff)
        {

        winText.text = string.Empty;
            turnedOff = true;
        }

        // Recounted from zero each frame; the counter is reset below, after the check.
        for (int i = 0; i < playercount; i++)
        {
            if (lives[i] < 1)
            {
                howmanyaredead++;
            }
        }

        // A win comes once all but one player are out; for example, with four players, when three
        // have zero lives.
        if (howmanyaredead == (playercount-1))
        {
            ShowWinUI();
        }

        howmanyaredead = 0;

        // ShowWinUI and this block both increment the timer while the win holds, so it reaches 180
        // after 90 frames and loads the menu.
        if (restartGameTimer > 0)
        {
            restartGameTimer++;
            if (restartGameTimer == 180)
            {
                Application.LoadLevel("Menu");
            }
        }
    }

    void ShowWinUI()
    {
        Debug.Log("win");
        restartGameTimer++;

        // The message names the last player who still has lives; with exactly one alive, that is
        // the winner.
        for (int i = 0; i < playercount; i++)
        {
            if (lives[i] > 0)
            {
                winText.text = ("Player " + (i+1) + " Wins, B to restart.");
            }
        }
        // The timer is 1 only on the first win frame, so the music stops and the stinger plays
        // once.
        if (restartGameTimer == 1)
        {
            gm.GetComponent<AudioSource>().Stop();
            audioSource.PlayOneShot(endGameStingerAudioClip);
        }
    }
}
