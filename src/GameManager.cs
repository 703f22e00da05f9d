/*
 * Holds the score and runs the pause and game-over flow. Each frame it shows the score; once the
 * player's health is zero or less it shows the restart panel, frees the cursor and raises the
 * stored high score. Escape pauses by freezing Time.timeScale. The button methods unpause,
 * restart, switch between the pause and options panels, or leave the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public int playerScore;
    public int currentAmmo;
    public Text scoreText;
    public Text ammoText;
    public GameObject restartPanel;
    public GameObject pausePanel;
    public GameObject optionsPanel;
    public bool pauseState;
    public PlayerHealth playerHealth;

    // Start is called before the first frame update
    void Start()
    {
        playerScore = 0;
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
    }

    // Update is called once per frame
    void Update()
    {
        scoreText.text = "Score: " + playerScore;
        if (playerHealth.health <= 0)
        {
            restartPanel.SetActive(true);
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            // GetInt returns 0 when no high score is stored, so any positive score is saved at the
            // first game over.
            if (playerScore > PlayerPrefs.GetInt("HighScore"))
            {
                PlayerPrefs.SetInt("HighScore", playerScore);
            }
        }

        Pause();
    }

    void Pause()
    {
        if (pauseState == false && Input.GetKeyDown(KeyCode.Escape))
        {
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
            pauseState = true;
            pausePanel.SetActive(true);
            // A zero time scale stops deltaTime- and physics-driven motion; guns also check
            // pauseState before firing.
            Time.timeScale = 0;
        }
    }

    public void UnpauseButton()
    {
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        pauseState = false;
        pausePanel.SetActive(false);
        Time.timeScale = 1;
    }

    public void RestartScene()
    {
        SceneManager.LoadScene("SampleScene");
        Cursor.visible = false;
        Cursor.lockState = CursorLockMode.Locked;
        pauseState = false;
        pausePanel.SetActive(false);
        Time.timeScale = 1;
    }

    public void Options()
    {
        pausePanel.SetActive(false);
        optionsPanel.SetActive(true);
    }

    public void OptionsBack()
    {
        optionsPanel.SetActive(false);
        pausePanel.SetActive(true);
    }

    public void QuitToMenu()
    {
        // timeScale is global and carries into the loaded scene, so it is reset before leaving.
        Time.timeScale = 1;
        SceneManager.LoadScene("Menu");
    }

    public void QuitGame()
    {
        Application.Quit();
    }
}
