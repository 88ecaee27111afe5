/*
 * Handles pausing during play. Escape toggles the pause button and pause menu, and losing app
 * focus pauses unless the game-over screen is showing. Every scene change first resets the time
 * scale to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InGameMenu : MonoBehaviour
{
    public string sceneToGoBackTo;
    public string gameplayScene;
    public string tutorialScene;
    public GameObject pauseButton;
    public GameObject pauseMenu;
    public GameObject gameOverScreen;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Each object flips its own state, so they stay opposite only if they start opposite.
            // Time stops while the menu shows, as with the pause button.
            pauseButton.SetActive(!pauseButton.activeSelf);
            pauseMenu.SetActive(!pauseMenu.activeSelf);
            Time.timeScale = pauseMenu.activeSelf ? 0 : 1;
        }
    }

    void OnApplicationPause(bool pause)
    {
        // Only the pausing event (pause true) acts here, so returning to the app leaves the menu
        // open.
        if (!gameOverScreen.activeSelf && pause)
        {
            Pause();
        }
    }

    public void Pause()
    {
        pauseButton.SetActive(false);
        Time.timeScale = 0;
        pauseMenu.SetActive(true);
    }

    public void Unpause()
    {
        Time.timeScale = 1;
        pauseButton.SetActive(true);
        pauseMenu.SetActive(false);
    }

    public void Restart()
    {
        // Time.timeScale is global and survives scene loads, so without this reset the new scene
        // would start frozen after a pause.
        Time.timeScale = 1;
        SceneManager.LoadScene(gameplayScene);
    }

    public void ExitToMenu()
    {
        Time.timeScale = 1;
        SceneManager.LoadScene(sceneToGoBackTo);
    }

    public void DisplayTutorial()
    {
        Time.timeScale = 1;
        // The tutorial flag is set before reloading the same gameplay scene that Restart loads.
        Tutorial.Enable();
        SceneManager.LoadScene(gameplayScene);
    }
}
