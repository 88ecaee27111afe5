using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using System.Collections.Generic;

// Used by the parent "Logos" object in Splash scene

public class LogoAnimationController : MonoBehaviour
{
    public float timeStart;
    public float timeBetweenEach;
    public float timeEnd;

    public UnityEvent onAnimationEnded;

    private List<LogoAnimation> logos = new List<LogoAnimation>();

    void Start()
    {
        // Get every logo 
        for (int i = 0; i < transform.childCount; i++)
        {
            // Only direct children are checked, in hierarchy order, and children without
            // LogoAnimation are skipped.
            var logo = transform.GetChild(i).GetComponent<LogoAnimation>();

            if (logo != null)
            {
                logos.Add (logo);
            }
        }
    }

    public void StartAnimation()
    {
        // The sequence yields before reading logos, so it sees the full list even if called before
        // this object's Start.
        StartCoroutine(StartSequence());
    }

    public void StopAnimation()
    {
        // This only stops the sequence here. The fades run on each logo, so Hide stops those.
        StopAllCoroutines();

        for (int i = 0; i < logos.Count; i++)
        {
            logos[i].Hide();
        }
    }

    IEnumerator StartSequence()
    {
        // Wait before starting
        yield return new WaitForSeconds(timeStart);

        // Sequence for each LogoAnimation object
        for (int i = 0; i < logos.Count; i++)
        {
            // Each logo fades in, holds and fades out before the next one begins. For example, 3
            // logos get 2 gaps.
            yield return StartCoroutine (logos[i].StartAnimationSequence());


            // Don't wait after last one
            if (i+1 != logos.Count)
            {
                yield return new WaitForSeconds (timeBetweenEach);
            }
        }

        // Wait after finishing
        yield return new WaitForSeconds(timeEnd);

        // Invoke end
        onAnimationEnded.Invoke();
    }
}
