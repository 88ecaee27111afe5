using System.Collections;
using UnityEngine;

public class ScreenShake : MonoBehaviour
{
	private Vector3 restPosition;

	private bool shaking;

	public void Shake(float x, float y, float repeatTime, float duration)
	{
		// A shake that starts during another one keeps the resting point of the first.
		if (!shaking)
		{
			restPosition = transform.position;
		}
		StopAllCoroutines();
		StartCoroutine(ShakeFor(x, y, repeatTime, duration));
	}

	private IEnumerator ShakeFor(float x, float y, float repeatTime, float duration)
	{
		shaking = true;
		// Every repeatTime seconds the object jumps to a random offset within x and y of its rest.
		for (float t = 0f; t < duration; t += repeatTime)
		{
			transform.position = restPosition + new Vector3(Random.Range(-x, x), Random.Range(-y, y), 0f);
			yield return new WaitForSeconds(repeatTime);
		}
		transform.position = restPosition;
		shaking = false;
	}
}
