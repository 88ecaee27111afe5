/*
 * A tutorial step that fades its graphics in on Execute and out on End, tracked as a small state
 * machine, and shows the tutorial hand. While the step is starting or on, a click on an object
 * tagged "positiveEnergy" or "firefly" hides the hand.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialStep2 : TutorialStep
{
    enum State
    {
        Off, Starting, On, Ending
    }

    public MaskableGraphic[] graphics;

    public TutorialHand tutorialHand;

    public float speed;

    float timer;

    State currentState;

    public override void Execute()
    {
        currentState = State.Starting;

        timer = 0;

        tutorialHand.gameObject.SetActive(true);
    }

    public override void End()
    {
        currentState = State.Ending;
    }

    // Update is called once per frame
    void Update()
    {
        if (currentState == State.Starting || currentState == State.On)
        {
            if (Input.GetMouseButtonDown(0))
            {
                int layerMask = LayerMask.GetMask("firefly");
                // A zero direction makes the raycast test only the point under the cursor, and the
                // mask ~layerMask hits every layer except "firefly".
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 1000, ~layerMask);

                if (hit.collider)
                {
                    if (hit.collider.tag == "positiveEnergy" || hit.collider.tag == "firefly")
                    {
                        tutorialHand.DisableHand();
                    }
                }
            }
        }

        switch (currentState)
        {
            case State.Starting:
                // timer doubles as the alpha value, climbing from 0 to 1 over 1/speed seconds
                // before it is clamped and the state becomes On.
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

                    currentState = State.On;
                }
                break;

            case State.Ending:
                // Counts down from whatever value timer had reached, so an End during the fade-in
                // fades out from that partial alpha.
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

                    currentState = State.Off;
                }
                break;
        }
    }
}
