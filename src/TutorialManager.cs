/*
 * Builds the Tutorial from the steps set in the inspector and starts it in Start, and other
 * scripts reach it through the Tutorial property.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    Tutorial tutorial;

    [SerializeField]
    TutorialStep[] tutorialSteps;

    // Use this for initialization
    void Start()
    {
        tutorial = new Tutorial(tutorialSteps);

        tutorial.Start();
    }

    public Tutorial Tutorial { get { return tutorial; } }
}
