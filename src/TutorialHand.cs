/*
 * Follows the first object tagged "firefly" and fades its sprite in two seconds after being
 * enabled. Once DisableHand is called it fades out and deactivates itself, and with no such object
 * on enable it destroys itself.
 */
using UnityEngine;

public class TutorialHand : MonoBehaviour
{
    Transform target;

    bool colorUp;

    bool tutorialEnded;

    SpriteRenderer rend;

    private void Awake()
    {
        rend = GetComponent<SpriteRenderer>();
    }

    // Use this for initialization
    void OnEnable()
    {
        GameObject newTarget = GameObject.FindGameObjectWithTag("firefly");

        if (!newTarget)
        {
            Destroy(gameObject);
            return;
        }

        target = newTarget.transform;
        // The string must match the ColorUp method name for Invoke to find it.
        Invoke("ColorUp", 2f);
    }

    void ColorUp()
    {
        colorUp = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (rend.color.a < 1f && colorUp)
        {
            // Adding scaled Color.black raises only alpha, at one unit per second, until it
            // reaches 1.
            rend.color += Color.black * Time.deltaTime;

            if (rend.color.a >= 1f)
            {
                colorUp = false;
            }
        }

        if (target != null)
        {
            transform.position = target.position;
        }

        if (tutorialEnded)
        {
            rend.color -= Color.black * Time.deltaTime * 2.5f;

            if (rend.color.a <= 0)
            {
                tutorialEnded = false;

                gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Cancels any pending fade-in and drops the target, so the hand stays where it is while it
    /// fades out at 2.5 units per second.
    /// </summary>
    public void DisableHand()
    {
        CancelInvoke();
        colorUp = false;
        target = null;

        tutorialEnded = true;
    }
}
