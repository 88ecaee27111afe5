/*
 * Loads the next scene in the background while holding its activation and plays the logo
 * animation. Any key press stops the logos, shows the Game Logo object and releases the held
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SplashScene : MonoBehaviour
{
    public string sceneToLoad;

    private GameObject loading;
    private LogoAnimationController logoAnimator;
    private AsyncOperation levelLoadAsyncOp;

    void Start()
    {
        levelLoadAsyncOp = SceneManager.LoadSceneAsync(sceneToLoad);

        // Don't allow when done
        levelLoadAsyncOp.allowSceneActivation = false;

        // Hide loading sprite until told otherwise
        loading = GameObject.Find("Game Logo");
        // GameObject.Find skips inactive objects, so Game Logo must start active for this lookup
        // to succeed.
        loading.SetActive(false);

        // Get LogoAnimator object
        logoAnimator = GameObject.Find("Logos").GetComponent<LogoAnimationController>();

        // Start Animation
        logoAnimator.StartAnimation();
    }

    void Update()
    {
        if (Input.anyKeyDown)
        {
            BypassSplash();
        }
    }

    public void BypassSplash()
    {
        logoAnimator.StopAnimation();
        loading.SetActive(true);
        levelLoadAsyncOp.allowSceneActivation = true;
    }
}
