/*
 * Forces this Image fully opaque at start, then lowers its alpha by fadeOutSpeed per second. It
 * destroys the object once nearly transparent, which takes about two seconds at a speed of 0.5.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartingBlackScreen : MonoBehaviour
{
    public float fadeOutSpeed;

    Image blackBackground;

    Color fadingColor;

    // Use this for initialization
    void Start()
    {
        blackBackground = GetComponent<Image>();
        fadingColor = blackBackground.color;
        fadingColor.a = 1f;
        blackBackground.color = fadingColor;
    }

    // Update is called once per frame
    void Update()
    {
        // Works on the cached fadingColor, which keeps the RGB read at Start.
        fadingColor.a -= Time.deltaTime * fadeOutSpeed;

        blackBackground.color = fadingColor;

        if (blackBackground.color.a <= 0.001f)
        {
            Destroy(gameObject);
        }
    }
}
