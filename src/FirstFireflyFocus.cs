/*
 * Keeps a sprite on top of the object tagged "fly". When enabled it fades the sprite in to
 * maxAlpha, and after DisableFocus it fades out and deactivates itself. Enabling the object again
 * repeats the lookup and the fade-in.
 */
using UnityEngine;

public class FirstFireflyFocus : MonoBehaviour
{
    Transform target;

    bool colorUp;

    public float maxAlpha;

    bool focusEnded;

    SpriteRenderer rend;

    private void Awake()
    {
        rend = GetComponent<SpriteRenderer>();
    }

    // Use this for initialization
    void OnEnable()
    {
        GameObject newTarget = GameObject.FindGameObjectWithTag("fly");

        // With no "fly" object present the whole object is destroyed rather than disabled, so it
        // cannot be enabled again later.
        if (!newTarget)
        {
            Destroy(gameObject);
            return;
        }

        target = newTarget.transform;
        colorUp = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (rend.color.a < maxAlpha && colorUp)
        {
            // Color.black is (0,0,0,1), so adding it scaled by the frame time raises only alpha,
            // by one unit per second.
            rend.color += Color.black * Time.deltaTime;

            if (rend.color.a >= maxAlpha)
            {
                rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, maxAlpha);
                colorUp = false;
            }
        }

        transform.position = target.position;

        if (focusEnded)
        {
            // Fades out at twice the fade-in rate, so from alpha 0.5 this takes a quarter of a
            // second.
            rend.color -= Color.black * Time.deltaTime * 2f;

            if (rend.color.a <= 0)
            {
                rend.color = new Color(rend.color.r, rend.color.g, rend.color.b, 0);
                focusEnded = false;

                gameObject.SetActive(false);
            }
        }
    }

    public void DisableFocus()
    {
        // Pointing target at this object's own transform makes the position copy in Update leave
        // the sprite where it is while the fade-out runs.
        target = transform;
        focusEnded = true;
    }
}
