using UnityEngine;
using UnityEngine.UI;
using System.Collections;

// Attach to each Logo image in Splash scene


// MAKE SURE TO ATTACH THIS ON THE ANIMATED OBJECT
// NOT ON THE CANVAS GROUP OR A ANIMATOR CLASS

public class LogoAnimation : MonoBehaviour
{
    public float timeFadeIn;
    public float timeOn;
    public float timeFadeOut;

    private Image logoImage;

    void Awake()
    {
        logoImage = GetComponent<Image> ();
    }

    // Every instantaneous color change we're gonna need
    public void Show()
    {
        logoImage.color = new Color (1, 1, 1, 1);
    }

    public void Hide()
    {
        // This stops any running fade, which would otherwise overwrite the hidden colour next
        // frame.
        StopAllCoroutines();
        logoImage.color = new Color (1, 1, 1, 0);
    }

    public IEnumerator StartAnimationSequence()
    {
        // Fade in
        yield return StartCoroutine(FadeTo (1f, timeFadeIn));

        // Wait during on time
        yield return new WaitForSeconds(timeOn);

        // Fade out
        yield return StartCoroutine(FadeTo (0f, timeFadeOut));
    }

    // Used for fading in and back out
    IEnumerator FadeTo(float value, float time)
    {
        var alpha = logoImage.color.a;

        // t advances by deltaTime / time. For example, time = 2 moves t by 0.5 per second, and
        // time = 0 ends after one frame. time must not be negative.
        for (float t = 0f; t < 1; t += Time.deltaTime / time)
        {
            Color newColor = Color.white;
            // This lerps from the alpha at call time, so a fade started midway doesn't jump.
            newColor.a = Mathf.Lerp(alpha, value, t);
            logoImage.color = newColor;
            yield return null;
        }

        // Just to be safe, set to the fade intended value
        logoImage.color = new Color (1,1,1, value);
    }
}
