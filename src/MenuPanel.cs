/*
 * Main menu buttons: start the game scene, quit, and show or hide the how-to-play and options
 * panels; each frame it shows the stored high score.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuPanel : MonoBehaviour
{
    public GameObject howToPlay;
    public GameObject optionsPanel;
    public Text highscoreText;

    public void RestartScene()
    {
        SceneManager.LoadScene("SampleScene");
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void HowToPlay()
    {
        howToPlay.SetActive(true);
    }

    public void Back()
    {
        howToPlay.SetActive(false);
    }

    public void Options()
    {
        optionsPanel.SetActive(true);
    }

    public void OptionsBack()
    {
        optionsPanel.SetActive(false);
    }

    private void Update()
    {
        // Shows 0 when no high score has been saved yet.
        highscoreText.text = "HighScore: " + PlayerPrefs.GetInt("HighScore");
    }
}
