/*
 * Base for tutorial steps: Tutorial calls Execute when a step begins and End when it leaves that
 * step.
 */
using UnityEngine;

public abstract class TutorialStep : MonoBehaviour
{
    public abstract void Execute();
    public abstract void End();
}
