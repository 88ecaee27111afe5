using UnityEngine;
using UnityEngine.UI;

public class SplashToMenuTransition : MonoBehaviour
{
    // Using "static" so persists across scenes
    private static bool loaded = false;

    private CanvasGroup logo;

    public float timeToFadeOut;

    void Awake()
    {
        // Handling "multiple loads" as this script is.. static
        if (loaded)
        {
            // Only the first instance per run survives. Destroy takes effect after this frame, so
            // the rest of Awake still runs.
            Destroy(this.gameObject);
        } 
        loaded = true;

        // Logo canvas group
        logo = GetComponent<CanvasGroup>();
    }

    void Update()
    {
        // Time decrease
        timeToFadeOut -= Time.deltaTime;

        if (timeToFadeOut <= 0)
        {
            // Fade out
            logo.alpha -= Time.deltaTime;

            if (logo.alpha <= 0)
            {
                // Destroy
                Destroy(this.gameObject);
            }
        }
    }
}
