/*
 * Routes game events to the player and camera and writes score, life, blast and end-of-game text
 * to UI fields. Start shows a score of zero and life of 100. Update runs a fade timer. Pause
 * switches between frozen and normal time and swaps the button sprite, so pauseState must stay in
 * step with Time.timeScale.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class GameController : MonoBehaviour {
    public PlayerControler player;
    public CameraMovement cameraController;
    public WindController wind;
    public Text life;
    public Text scoreText;
    public Text endText;
    public Text blastText;
    public Animator anim;
    public Button pauseButton;
    public Sprite pauseSprite;
    public Sprite playSprite;
    bool pauseState;
    AudioSource aud;
    float fadeTimer = 0;

    // Use this for initialization
    public virtual void Start () {
        PrintScore (0);
        PrintLife (100);
        aud = GetComponent<AudioSource> ();
    }

    // Update is called once per frame
    public virtual void Update () {
        // The timer grows by scaled frame time, so it halts while paused; once it passes five
        // seconds it stops growing and the fade flag is set each frame.
        if (fadeTimer >= 5f && fadeTimer <= 6f) 
            anim.SetBool("FadePar", true);
        else if (fadeTimer < 5)
            fadeTimer += 1 * Time.deltaTime;
    }

    public virtual void WindEvent(Vector3 dir, float time) {
        player.WindEvent (dir, time);
    }

    public virtual void CollectCoin(int points) {
        player.AddScore (points);
    }

    public virtual void Pause() {
        // Called before the branch, so the player is notified on every press.
        player.Pause ();
        if (!pauseState) {
            Time.timeScale = 0;
            pauseButton.image.sprite = playSprite;
            pauseState = true;
        } else {
            Time.timeScale = 1;
            pauseButton.image.sprite = pauseSprite;
            pauseState = false;
        }
    }

    public virtual void PrintLife(float playerLife) {
        life.text = "" + playerLife;
    }

    public virtual void PrintBlast(int amount) {
        // Zero or negative amounts clear the label instead of showing "Blast: 0".
        if (amount > 0)
            blastText.text = "Blast: " + amount;
        else
            blastText.text = "";
    }

    public virtual void PrintScore(int score) {
        scoreText.text = "" + score;
    }

    public virtual void EndGame(string state) {
        anim.SetBool("EndPar", true);
        cameraController.Pause ();
        // Any state other than exactly "Victory" shows the loss text.
        if (state == "Victory")
            endText.text = "Victory!";
        else
            endText.text = "Game Over";
    }

    public virtual void Retry() {
        // Reloads the current scene by index to restart it.
        Application.LoadLevel (Application.loadedLevel);
    }

    public virtual void MainMenu() {
        Application.LoadLevel ("Menu");
    }
}
