/*
 * Shows the wave number in a Text, fading its alpha in when a wave is announced and out when the
 * announcement ends, with timer used as the alpha.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaveCounterText : MonoBehaviour
{
    enum State
    {
        Idle, Starting, Ending
    }

    Text textField;

    public float speed;

    float timer;

    State currentState;

    void Awake()
    {
        textField = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        switch (currentState)
        {
            case State.Starting:
                timer += Time.deltaTime * speed;
                textField.color = new Color(textField.color.r, textField.color.g, textField.color.b, timer);

                if (timer >= 1)
                {
                    timer = 1;
                    textField.color = new Color(textField.color.r, textField.color.g, textField.color.b, 1);
                    currentState = State.Idle;
                }
                break;

            case State.Ending:
                // With speed 2 a full fade-out takes half a second before the state returns to
                // Idle.
                timer -= Time.deltaTime * speed;
                textField.color = new Color(textField.color.r, textField.color.g, textField.color.b, timer);

                if (timer <= 0)
                {
                    timer = 0;
                    textField.color = new Color(textField.color.r, textField.color.g, textField.color.b, 0);
                    currentState = State.Idle;
                }
                break;
        }
    }

    /// <summary>
    /// waveNumber is zero-based here, so 0 shows "Wave 1". The timer restarts at 0, so the text
    /// always fades in from transparent.
    /// </summary>
    public void AnnounceNewWave(int waveNumber)
    {
        timer = 0;
        textField.text = "Wave " + (waveNumber + 1).ToString();
        currentState = State.Starting;
    }

    /// <summary>
    /// Fades out from the current timer value, so ending during the fade-in gives a shorter
    /// fade-out.
    /// </summary>
    public void EndAnnouncement()
    {
        currentState = State.Ending;
    }
}
