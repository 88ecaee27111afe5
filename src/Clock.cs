/*
 * Tracks the flask's energy and the per-wave countdown, and drives the clock's lights, hands and
 * sounds from them. Each time a wave's timer runs out, a quarter of maxEnergy is drained, while
 * IncreaseEnergy adds or removes energy when fireflies reach the flask. SetEnergyState maps the
 * current energy to a band of light scale, colour, spin speed and tick sound, and at zero it shows
 * the game-over panel. SetTimer sets up each wave's countdown, the minute hand's rate and the hour
 * hand's next target, which RotateHourHand moves toward between waves.
 */
using UnityEngine;
using UnityEngine.UI;

public class Clock : MonoBehaviour
{
	private float timer;

	private float timeThisWave;

	public float maxEnergy;

	private float energy;

	public GameObject flaskLight;

	public float lightInitialScale;

	public GameObject GameOver;

	public Text gameOverText;

	public Animator spiningLights;

	private SpriteRenderer spiningLightsRenderer;

	[Header("clock animation")]
	public Animator lightningEffect;

	public Animator screwsAnimator;

	[Header("Clock hands variables")]
	public Transform minuteHandPivot;

	private float minuteHandAngle;

	public Transform hourHandPivot;

	public float hourHandSpeed;

	public float hourHandNextAngle;

	private float hourHandWaveRotation;

	private float hourWaveAcumulator;

	[Header("Colors")]
	public SpriteRenderer flaskLightColour;

	[Header("75% color")]
	public Color firstColor;

	[Header("50% color")]
	public Color secondColor;

	[Header("25% color")]
	public Color thirdColor;

	[Header("Audio")]
	public AudioClip electricity;

	public AudioClip electricityWrong;

	public AudioClip[] gearSounds;

	public AudioClip gameOverClip;

	private AudioSource myASource;

	public AudioSource clockMechanism;

	public AudioClip tictacNormalSound;

	public AudioClip tictacBrokenSound;

	public AudioClip tictacStopSound;

	private void Start()
	{
		flaskLight.transform.localScale = Vector3.one * lightInitialScale * 0.75f;
		energy = maxEnergy * 0.75f;
		flaskLightColour.color = firstColor;
		spiningLights.speed = 0.75f;
		// A very large starting value keeps the countdown from expiring before SetTimer replaces
		// it.
		timer = 6.6666665E+09f;
		myASource = GetComponent<AudioSource>();
		spiningLightsRenderer = spiningLights.GetComponent<SpriteRenderer>();
	}

	private void Update()
	{
		if (globalVariables.Instance().waveInProgress)
		{
			if (energy > 0f)
			{
				RotateMinuteHand();
			}
			if (timer <= 0f)
			{
				// Once the game-over panel is shown, further expiries no longer drain energy.
				if (!GameOver.activeSelf)
				{
					timer = timeThisWave;
					// Each expiry drains a quarter and restarts the countdown; with maxEnergy 100,
					// the starting 75 falls to 50, then 25, then 0.
					energy -= maxEnergy * 0.25f;
					SetEnergyState(energy);
					ResetMinuteHand();
					if (energy > 25f)
					{
						myASource.PlayOneShot(electricityWrong);
					}
					lightningEffect.SetTrigger("go_backwards");
				}
			}
			else
			{
				timer -= Time.deltaTime;
				// At zero energy, while the stop tick clip plays, the spinning lights and the
				// flask colour fade out in step with the clip; t runs from 0 at its start to 1 at
				// its end.
				if (Mathf.Approximately(energy, 0f) && clockMechanism.time > 0f)
				{
					float t = clockMechanism.time / clockMechanism.clip.length;
					spiningLights.speed = Mathf.Lerp(0.25f, 0.1f, t);
					spiningLightsRenderer.color = Color.Lerp(Color.white, new Color(1f, 1f, 1f, 0f), t);
					flaskLightColour.color = Color.Lerp(thirdColor, new Color(thirdColor.r, thirdColor.g, thirdColor.b, 0f), t);
				}
			}
		}
		else
		{
			RotateHourHand();
		}
	}

	private void RotateHourHand()
	{
		// Between waves the hour hand turns at hourHandSpeed degrees per second until it reaches
		// the total angle built up by SetTimer calls.
		if (hourWaveAcumulator < hourHandWaveRotation)
		{
			hourWaveAcumulator += hourHandSpeed * Time.deltaTime;
			if (hourWaveAcumulator > hourHandWaveRotation)
			{
				// Clamping keeps the last frame from overshooting the target angle.
				hourWaveAcumulator = hourHandWaveRotation;
			}
			hourHandPivot.eulerAngles = Vector3.back * hourWaveAcumulator;
		}
	}

	private void RotateMinuteHand()
	{
		// The angle is the time left multiplied by degrees per second, so the hand sweeps from 360
		// down to 0; for example, a 30 s wave gives 12 degrees per second and 180 degrees with 15
		// s left.
		minuteHandPivot.eulerAngles = Vector3.forward * timer * minuteHandAngle;
	}

	private void ResetMinuteHand()
	{
		minuteHandPivot.eulerAngles = Vector3.zero;
	}

	public void IncreaseEnergy(float _energy)
	{
		if (_energy >= 0f)
		{
			myASource.PlayOneShot(electricity);
		}
		else
		{
			myASource.PlayOneShot(electricityWrong);
		}
		lightningEffect.SetTrigger("go");
		energy += _energy;
		// Energy is capped at maxEnergy and gets the full-light state. If maxEnergy is above 75,
		// the following SetEnergyState call matches no band and leaves that state as it is.
		if (energy >= maxEnergy)
		{
			energy = maxEnergy;
			flaskLight.transform.localScale = Vector3.one * lightInitialScale;
			spiningLights.speed = 1f;
			flaskLightColour.color = firstColor;
			clockMechanism.Stop();
		}
		SetEnergyState(energy);
	}

	/// <summary>
	/// The bands use fixed limits of 75, 50 and 25; with maxEnergy 100 these are the three-quarter,
	/// half and quarter marks.
	/// </summary>
	private void SetEnergyState(float energy)
	{
		if (energy <= 75f && energy > 50f)
		{
			flaskLight.transform.localScale = Vector3.one * lightInitialScale * 0.75f;
			spiningLights.speed = 0.75f;
			flaskLightColour.color = firstColor;
			clockMechanism.Stop();
		}
		else if (energy <= 50f && energy > 25f)
		{
			flaskLight.transform.localScale = Vector3.one * lightInitialScale * 0.5f;
			spiningLights.speed = 0.5f;
			flaskLightColour.color = secondColor;
			clockMechanism.clip = tictacNormalSound;
			clockMechanism.Play();
		}
		else if (energy <= 25f && energy > 0f)
		{
			flaskLight.transform.localScale = Vector3.one * lightInitialScale * 0.25f;
			spiningLights.speed = 0.25f;
			flaskLightColour.color = thirdColor;
			// The int overload excludes its upper bound, so the trigger name is "1", "2" or "3".
			int screwIndex = Random.Range(1, 4);
			screwsAnimator.SetTrigger(string.Empty + screwIndex);
			myASource.PlayOneShot(gearSounds[Random.Range(0, gearSounds.Length)]);
			clockMechanism.clip = tictacBrokenSound;
			clockMechanism.Play();
		}
		else if (energy <= 0f)
		{
			GameOver.SetActive(true);
			myASource.PlayOneShot(gameOverClip, 0.5f);
			gameOverText.text = globalVariables.Instance().currentWaveNumber.ToString();
			clockMechanism.clip = tictacStopSound;
			clockMechanism.loop = false;
			// The sample position and clip length are converted to seconds so the stop clip can be
			// scheduled on the DSP clock once the remaining time has passed.
			float elapsed = (float)clockMechanism.timeSamples / clockMechanism.clip.frequency;
			float clipLength = (float)clockMechanism.clip.samples / clockMechanism.clip.frequency;
			float remaining = clipLength - elapsed;
			clockMechanism.PlayScheduled(AudioSettings.dspTime + remaining);
		}
	}

	public float GetMaxEnergy()
	{
		return maxEnergy;
	}

	public void SetTimer(float time)
	{
		timeThisWave = time;
		timer = timeThisWave;
		// A duration of zero or less leaves the minute hand still instead of dividing by zero.
		if (timeThisWave > 0f)
		{
			minuteHandAngle = 360f / timeThisWave;
		}
		else
		{
			minuteHandAngle = 0f;
		}
		// The hour hand's target only grows, by hourHandNextAngle per call.
		hourHandWaveRotation += hourHandNextAngle;
	}
}
