/*
 * Plays the intro: three images in turn fade in, start their "move" animation, wait, then fade
 * out, while an opening clip plays. A click, or finishing the third image, switches to a final
 * fade of the current image and the audio, and then the gameplay scene loads. counter indexes
 * images, imageAnimators and timeToStartFadeOut, so each needs at least three entries.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OpeningSequence : MonoBehaviour
{
    // Images to show in the intro
    public Image[] images;

    // Animators
    public Animator[] imageAnimators;

    // A black backgroud to fade in and out at the end
    public Image blackBackground;

    public float[] timeToStartFadeOut;
    public float fadeOutTimer;
    public float fadeInSpeed;
    public float fadeOutSpeed;
    public float alphaToStartFadeIn;

    bool fadeOut = false;

    public int counter;

    AudioSource thiSource;
    public AudioClip openingClip;

    public string gameplayScene;

    public bool skipIntro;

    // Use this for initialization
    void Start()
    {
        fadeOutTimer = timeToStartFadeOut[0];

        thiSource = GetComponent<AudioSource>();
        thiSource.PlayOneShot(openingClip);

        // Stops the screen from dimming or sleeping while the intro plays.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            skipIntro = true;
        }
        // The normal sequence runs until skipIntro is set, either by a click or by FadeOut after
        // the last image.
        if (!skipIntro && counter < 3)
        {
            if (fadeOut)
            {
                if (fadeOutTimer <= 0)
                {
                    FadeOut(images[counter]);
                }
                else
                {
                    fadeOutTimer -= Time.deltaTime;
                }
            }
            else
            {
                // Once the image is fully visible, its animation starts and the wait of
                // timeToStartFadeOut[counter] seconds begins.
                if (images[counter].color.a >= 1f)
                {
                    fadeOut = true;
                    imageAnimators[counter].SetTrigger("move");
                }
                else
                {
                    FadeIn(images[counter]);
                }
            }
        }
        else
        {
            // Waits until the current image is nearly transparent before loading; with
            // fadeOutSpeed 0.5 a fully visible image takes about two seconds.
            FadeOutWithout(images[counter]);
            FadeSound();
            if (images[counter].color.a <= 0.001)
            {

                thiSource.Stop();
                SceneManager.LoadScene(gameplayScene);
            }
        }
    }

    void FadeIn(Image image)
    {
        Color newColor = image.color;
        newColor.a += Time.deltaTime * fadeInSpeed;
        image.color = newColor;
    }

    void FadeOutWithout(Image image)
    {
        Color newColor = image.color;
        newColor.a -= Time.deltaTime * fadeOutSpeed;
        image.color = newColor;
    }

    /// <summary>
    /// Stops short of zero: at alphaToStartFadeIn it moves on to the next image, whose fade-in then
    /// starts. After the last image it sets skipIntro instead, so the final fade in Update
    /// continues from the current alpha.
    /// </summary>
    void FadeOut(Image image)
    {
        Color newColor = image.color;
        newColor.a -= Time.deltaTime * fadeOutSpeed;
        image.color = newColor;

        if (newColor.a <= alphaToStartFadeIn)
        {
            if (counter < 2)
            {
                counter++;
                fadeOutTimer = timeToStartFadeOut[counter];
            }
            else
            {
                skipIntro = true;
            }
            fadeOut = false;

        }
    }

    void FadeSound()
    {
        float volume = thiSource.volume;

        // Uses the same fadeOutSpeed as the image, so the sound and the picture fade at the same
        // rate.
        if (volume >= 0)
        {
            volume -= Time.deltaTime * fadeOutSpeed;
            thiSource.volume = volume;
        }
    }
}
