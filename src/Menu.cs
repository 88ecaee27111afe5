/*
 * Runs main menu actions: Escape or Exit quits the application, and buttons open a store search or
 * load the Credits scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
    }

    public void LoadMoreGames() {
        Application.OpenURL("market://search?q=pub:Example%20Studio");
    }
    
    public void LoadCredits() {
        SceneManager.LoadScene("Credits");
    }

    public void Exit() {
        Application.Quit();
    }
}
