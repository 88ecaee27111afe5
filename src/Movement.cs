/*
 * Moves fireflies through their phases. The object tagged "fly" is the wave's first firefly: it
 * flies to finalPos[4] and hovers until clicked after one full flash pattern. It then flies right
 * and, when its timer runs out, calls WaveManager.StartWave and destroys itself. While a wave is
 * in progress, other fireflies fly to their finalPos, wait a random delay and hover in the pattern
 * set by SetMovementPattern; when the wave ends they rise and are destroyed. WalkTorwardsFlask,
 * called from BugEnergy, sends a firefly into the flask, where its tag turns into energy for the
 * Clock.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Movement : MonoBehaviour
{
	private enum Movements
	{
		sinusoidMini,
		sinusoidHor,
		sinusoidVer,
		sinusoidVerLarge,
		circular
	}

	public float firstFireflyInSpeed;

	public float firstFireflyOutSpeed;

	public float moveToTargetSpeed;

	public float timeToSelfdestruct;

	public float sinSpeed;

	public Transform finalPos;

	private bool energyMode;

	private bool firstFireflySoundPlayed;

	private AudioSource myAudioS;

	public AudioClip[] firstFireflyClip;

	public AudioClip fireflyEnters;

	public AudioClip fireflyLeaves;

	private bool reachedDestination;

	private bool goAndDie;

	private bool firstFireflyFinishedPatternOneTime;

	private WaveManager waveM;

	private Movements movementPattern;

	private float fireflyTime;

	private float timeToStartMoving;

	/// <summary>
	/// This flag is static and shared by all fireflies. Only the first firefly to fly in plays the
	/// enter sound, and only the first to leave plays the leave sound and clears the flag.
	/// </summary>
	private static bool fireflySoundPlayed = false;

	private void Start()
	{
		myAudioS = GetComponent<AudioSource>();
		fireflyTime = 0f;
		// A random 0.2 to 1.5 s delay before hovering keeps fireflies from moving in unison.
		timeToStartMoving = Random.Range(0.2f, 1.5f);
	}

	private void Update()
	{
		if (tag == "fly")
		{
			FirstFireflyMovement();
		}
		else
		{
			FireflyMovement();
		}
	}

	private void FirstFireflyMovement()
	{
		if (!reachedDestination)
		{
			if (Vector3.Distance(transform.position, globalVariables.Instance().finalPos[4].position) < 0.1f)
			{
				reachedDestination = true;
				return;
			}
			if (!firstFireflySoundPlayed)
			{
				// Picks clip 0, 1 or 2, since the int overload excludes 3.
				int clipIndex = Random.Range(0, 3);
				myAudioS.PlayOneShot(firstFireflyClip[clipIndex]);
				firstFireflySoundPlayed = true;
			}
			transform.position = Vector3.MoveTowards(transform.position, globalVariables.Instance().finalPos[4].position, Time.deltaTime * firstFireflyInSpeed);
		}
		else
		{
			// Leaving needs a click outside any UI element and at least one full pass of the flash
			// pattern, which Lightning reports.
			if (!EventSystem.current.IsPointerOverGameObject() && Input.GetMouseButtonDown(0) && firstFireflyFinishedPatternOneTime)
			{
				goAndDie = true;
				if (firstFireflySoundPlayed)
				{
					myAudioS.PlayOneShot(fireflyLeaves);
					firstFireflySoundPlayed = false;
				}
			}
			if (!goAndDie)
			{
				fireflyTime += Time.deltaTime;
				SinusoidalMovement(Vector3.right, Vector3.up, 1f, 2f, 1f, 1.5f);
			}
			else if (timeToSelfdestruct < 0f)
			{
				// The wave starts only after the first firefly has flown off, and the shared sound
				// flag is cleared for the wave's fireflies.
				waveM.StartWave();
				fireflySoundPlayed = false;
				Destroy(gameObject);
			}
			else
			{
				transform.position += Vector3.right * Time.deltaTime * firstFireflyOutSpeed;
				timeToSelfdestruct -= Time.deltaTime;
			}
		}
	}

	private void FireflyMovement()
	{
		if (!energyMode)
		{
			if (globalVariables.Instance().waveInProgress)
			{
				if (!reachedDestination)
				{
					if (Vector3.Distance(transform.position, finalPos.position) < 0.1f)
					{
						reachedDestination = true;
						// On arrival the firefly is shifted 4 units along negative z.
						transform.position -= Vector3.forward * 4f;
						return;
					}
					if (!fireflySoundPlayed)
					{
						myAudioS.PlayOneShot(fireflyEnters);
						fireflySoundPlayed = true;
					}
					transform.position = Vector3.MoveTowards(transform.position, finalPos.position, Time.deltaTime * moveToTargetSpeed);
				}
				else if (timeToStartMoving < 0f)
				{
					fireflyTime += Time.deltaTime;
					switch (movementPattern)
					{
					case Movements.sinusoidMini:
						SinusoidalMovement(Vector3.up, Vector3.left, 1f, 2f, 0.5f, 0.5f);
						break;
					case Movements.sinusoidHor:
						SinusoidalMovement(Vector3.right, Vector3.up, 1f, 2f, 1f, 1.5f);
						break;
					case Movements.sinusoidVer:
						SinusoidalMovement(Vector3.down, Vector3.left, 1f, 2f, 0.8f, 1.2f);
						break;
					case Movements.sinusoidVerLarge:
						SinusoidalMovement(Vector3.down, Vector3.left, 1f, 2f, 1.5f, 1f);
						break;
					case Movements.circular:
						SinusoidalMovement(Vector3.up, Vector3.right, 5f, 5f, 2f, 2f);
						break;
					}
				}
				else
				{
					timeToStartMoving -= Time.deltaTime;
				}
				return;
			}
			// When the wave ends before energy mode, the firefly plays the leave sound (first
			// leaver only), rises at 5 units per second and is destroyed 3 s later.
			if (fireflySoundPlayed)
			{
				myAudioS.PlayOneShot(fireflyLeaves);
				fireflySoundPlayed = false;
			}
			transform.position += Vector3.up * 5f * Time.deltaTime;
			Destroy(gameObject, 3f);
		}
		else if (Vector3.Distance(transform.position, globalVariables.Instance().flaskPosition.position) < 0.05f)
		{
			float energy = 0f;
			if (tag == "positiveEnergy")
			{
				globalVariables.Instance().numberOfFireflies--;
				// A positive firefly adds half of maxEnergy split across the wave, for example 100
				// / 10 * 0.5 = 5, and lowers the remaining count; a negative one removes the same
				// amount.
				energy = globalVariables.Instance().clock.GetMaxEnergy() / globalVariables.Instance().firefliesOnWave * 0.5f;
				globalVariables.Instance().interaction.SoftShake();
			}
			if (tag == "negativeEnergy")
			{
				energy = -1f * (globalVariables.Instance().clock.GetMaxEnergy() / globalVariables.Instance().firefliesOnWave * 0.5f);
				globalVariables.Instance().interaction.HardShake();
			}
			// Any other tag gives 0, which IncreaseEnergy treats as positive when choosing its
			// sound.
			globalVariables.Instance().clock.IncreaseEnergy(energy);
			Destroy(gameObject);
		}
		else
		{
			// Turns the sprite's up axis away from the flask while it closes in at 5 units per
			// second.
			transform.up = -(globalVariables.Instance().flaskPosition.position - transform.position);
			transform.position = Vector3.MoveTowards(transform.position, globalVariables.Instance().flaskPosition.position, 5f * Time.deltaTime);
		}
	}

	/// <summary>
	/// This uses fireflyTime, which starts at 0 when hovering begins, so every firefly starts its
	/// pattern in the same phase.
	/// </summary>
	private void SinusoidalMovement(Vector3 sinVector, Vector3 cosVector, float _sinSpeed, float _cosSpeed, float _sinLenght, float _cosLenght)
	{
		transform.position += sinVector * Mathf.Sin(fireflyTime * _sinSpeed) * Time.deltaTime * _sinLenght;
		transform.position += cosVector * Mathf.Cos(fireflyTime * _cosSpeed) * Time.deltaTime * _cosLenght;
	}

	public void setManager(WaveManager _wave)
	{
		waveM = _wave;
	}

	public void SetFinalPos(Transform pos)
	{
		finalPos = pos;
	}

	public void SetMovementPattern(int movement)
	{
		// The int is cast straight to Movements; the values 0 to 4 map to the five patterns.
		movementPattern = (Movements)movement;
	}

	public bool ReachedDestination()
	{
		return reachedDestination;
	}

	public void FirstFireflyFinishedPatternOneTime()
	{
		firstFireflyFinishedPatternOneTime = true;
	}

	public void WalkTorwardsFlask()
	{
		energyMode = true;
	}
}
