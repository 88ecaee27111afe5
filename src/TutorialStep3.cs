/*
 * Works like the second step, fading in on Execute and out on End, but has no hand or click
 * handling. Both fades settle in Idle, where the graphics keep their last alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialStep3 : TutorialStep
{
    enum State
    {
        Idle, Starting, Ending
    }

    public MaskableGraphic[] graphics;

    public float speed;

    float timer;

    State currentState;

    public override void Execute()
    {
        currentState = State.Starting;

        timer = 0;
    }

    public override void End()
    {
        currentState = State.Ending;
    }

    // Update is called once per frame
    void Update()
    {
        switch (currentState)
        {
            case State.Starting:
                // With speed 0.5 the fade-in takes two seconds, and timer is then clamped to 1 so
                // a later End starts from full alpha.
                timer += Time.deltaTime * speed;

                for (int i = 0; i < graphics.Length; i++)
                {
                    graphics[i].color = new Color(graphics[i].color.r, graphics[i].color.g, graphics[i].color.b, timer);
                }

                if (timer >= 1)
                {
                    timer = 1;

                    for (int i = 0; i < graphics.Length; i++)
                    {
                        graphics[i].color = new Color(graphics[i].color.r, graphics[i].color.g, graphics[i].color.b, 1);
                    }

                    currentState = State.Idle;
                }
                break;

            case State.Ending:
                // An End before the fade-in finishes starts from the partial timer value, so the
                // fade-out is shorter.
                timer -= Time.deltaTime * speed;

                for (int i = 0; i < graphics.Length; i++)
                {
                    graphics[i].color = new Color(graphics[i].color.r, graphics[i].color.g, graphics[i].color.b, timer);
                }

                if (timer <= 0)
                {
                    timer = 0;

                    for (int i = 0; i < graphics.Length; i++)
                    {
                        graphics[i].color = new Color(graphics[i].color.r, graphics[i].color.g, graphics[i].color.b, 0);
                    }

                    currentState = State.Idle;
                }
                break;
        }
    }
}
