/*
 * Starts an asynchronous scene load when LoadGame is called, then copies the load's progress into
 * the fill image every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameLoader : MonoBehaviour
{
    public string sceneToLoad;
    private AsyncOperation levelLoadAsyncOp;
    public Image loaderFill;

    public void LoadGame()
    {
        levelLoadAsyncOp = SceneManager.LoadSceneAsync(sceneToLoad);
    }

    // Update is called every frame
    void Update()
    {
        // The operation stays null until LoadGame runs, so the bar is untouched before that.
        if (levelLoadAsyncOp != null)
        {
            loaderFill.fillAmount = levelLoadAsyncOp.progress;
        }
    }
}
