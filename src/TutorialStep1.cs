/*
 * A tutorial step whose Execute only resets the timer and whose End fades its graphics out over
 * 1/speed seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialStep1 : TutorialStep
{
    public MaskableGraphic[] graphics;

    public float speed;

    float timer;

    bool isRunning;

    public override void Execute()
    {
        timer = 0;
    }

    public override void End()
    {
        isRunning = true;
    }

    private void Update()
    {
        if (!isRunning) { return; }

        timer += Time.deltaTime * speed;

        for (int i = 0; i < graphics.Length; i++)
        {
            // Alpha is 1 - timer, so with speed 2 the graphics vanish after half a second. They
            // are then pinned to 0 and the update stops.
            graphics[i].color = new Color(graphics[i].color.r, graphics[i].color.g, graphics[i].color.b, 1 - timer);
        }

        if (timer >= 1)
        {
            for (int i = 0; i < graphics.Length; i++)
            {
                graphics[i].color = new Color(graphics[i].color.r, graphics[i].color.g, graphics[i].color.b, 0);
            }

            isRunning = false;
        }
    }
}
