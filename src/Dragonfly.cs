/*
 * Moves a dragonfly through a short visit. It flies to one of the first three dragonflyFinalPoints
 * and picks one of five hover patterns. It hovers for timeOnScreen seconds, then flies right for
 * timeToSelfDestruct seconds and destroys itself. A random clip from flyingSound plays from Start
 * onward.
 */
using UnityEngine;

public class Dragonfly : MonoBehaviour
{
	private enum Movements
	{
		sinusoidMini,
		sinusoidHor,
		sinusoidVer,
		sinusoidVerLarge,
		circular
	}

	public float speed;

	private Vector3 destination;

	private bool reachedDestination;

	private Movements currentMove;

	public float sinSpeed;

	public float timeOnScreen;

	public float timeToSelfDestruct;

	[Header("Sounds")]
	public AudioClip[] flyingSound;

	private AudioSource thineSource;

	private void Start()
	{
		// The int overload excludes 3, so only indices 0 to 2 of dragonflyFinalPoints are used.
		int pointIndex = Random.Range(0, 3);
		destination = globalVariables.Instance().dragonflyFinalPoints[pointIndex].position;
		thineSource = GetComponent<AudioSource>();
		thineSource.clip = flyingSound[Random.Range(0, flyingSound.Length)];
		thineSource.Play();
	}

	private void Update()
	{
		if (!reachedDestination)
		{
			if (Vector3.Distance(transform.position, destination) < 0.1f)
			{
				reachedDestination = true;
				// The int overload excludes 5, so all five Movements values can be chosen.
				currentMove = (Movements)Random.Range(0, 5);
			}
			else
			{
				transform.position = Vector3.MoveTowards(transform.position, destination, Time.deltaTime * speed);
			}
		}
		else if (timeOnScreen < 0f)
		{
			if (timeToSelfDestruct < 0f)
			{
				Destroy(gameObject);
			}
			else
			{
				transform.position += Vector3.right * speed * Time.deltaTime;
				timeToSelfDestruct -= Time.deltaTime;
			}
		}
		else
		{
			MoveInPlace();
			timeOnScreen -= Time.deltaTime;
		}
	}

	private void MoveInPlace()
	{
		switch (currentMove)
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
			// Equal speeds and lengths on both axes trace a circle; the velocity of 2 at a rate of
			// 5 gives a radius of 0.4 units.
			SinusoidalMovement(Vector3.up, Vector3.right, 5f, 5f, 2f, 2f);
			break;
		}
	}

	/// <summary>
	/// Adds a velocity whose sine and cosine parts follow Time.time, so the position oscillates
	/// around its hovering spot. For example, sinusoidMini moves at most 0.5 units per second on
	/// each axis.
	/// </summary>
	private void SinusoidalMovement(Vector3 sinVector, Vector3 cosVector, float _sinSpeed, float _cosSpeed, float _sinLenght, float _cosLenght)
	{
		transform.position += sinVector * Mathf.Sin(Time.time * _sinSpeed) * Time.deltaTime * _sinLenght;
		transform.position += cosVector * Mathf.Cos(Time.time * _cosSpeed) * Time.deltaTime * _cosLenght;
	}
}
