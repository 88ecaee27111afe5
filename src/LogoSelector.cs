/*
 * Sets the attached Image to the portrait or landscape sprite once at start, by comparing screen
 * height with width; a square screen counts as landscape.
 */
using UnityEngine;
using UnityEngine.UI;

public class LogoSelector : MonoBehaviour
{
    public Sprite logoPortrait;
    public Sprite logoLandscape;

    private Image logoImage;

    void Awake()
    {
        logoImage = GetComponent<Image>();
    }

    void Start()
    {
        if (Screen.height > Screen.width)
        {
            // Portrait
            logoImage.sprite = logoPortrait;
        } else 
        {
            // Landscape
            logoImage.sprite = logoLandscape;
        }
    }
}
