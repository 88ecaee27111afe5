/*
 * Steps through an ordered list of TutorialStep objects, ending the current step before starting
 * the next. The enabled flag is static, so finishing the last step turns every Tutorial off until
 * Enable is called.
 */
using UnityEngine;

public class Tutorial
{
    TutorialStep[] tutorialSteps;

    int currentStep;

    // Hay que crear los tutorial steps en el unity editor
    public Tutorial (TutorialStep[] steps)
    {
        tutorialSteps = steps;
    }

    static bool isEnabled = true;

    public void Start()
    {
        if (!isEnabled) { return; }

        // Needs at least one step, because an empty array throws here and in Stop.
        tutorialSteps[currentStep].Execute();
    }

    public void Stop()
    {
        tutorialSteps[currentStep].End();
    }

    public bool JumpToStep(int step)
    {
        if (!isEnabled) { return false; }

        if (step < 0 || step >= tutorialSteps.Length)
        {
            return false;
        }

        tutorialSteps[currentStep].End();

        currentStep = step;

        tutorialSteps[currentStep].Execute();

        return true;
    }

    public void NextStep()
    {
        if (!isEnabled) { return; }

        tutorialSteps[currentStep].End();

        currentStep++;

        // With three steps, leaving step 2 makes currentStep 3, which resets to 0 and disables the
        // tutorial. After that, Start, NextStep and JumpToStep do nothing.
        if (currentStep < tutorialSteps.Length)
        {
            tutorialSteps[currentStep].Execute();
        }
        else
        {
            currentStep = 0;

            isEnabled = false;
        }
    }

    public void Reset()
    {
        currentStep = 0;
    }

    public static void Enable()
    {
        isEnabled = true;
    }

    public static void Disable()
    {
        isEnabled = false;
    }

    public static bool IsEnabled { get { return isEnabled; } }
}
