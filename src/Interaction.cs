/*
 * Handles left clicks on the 2D scene that are not over UI, by raycasting at the cursor. Hitting a
 * "firefly" collider plays the right sound, soft-shakes the screen, turns off that bug's BugEnergy
 * and shows the right flash. Hitting an untagged collider during a wave that still has fireflies
 * does the same with the wrong sound, flash and a hard shake. Update then hides the flash after
 * flashTime seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Interaction : MonoBehaviour
{

	public ScreenShake screenShaker;
	public Clock myClock;

	public GameObject right, wrong;

	bool startTimer;
	public float flashTime;
	float flashTimer;

	[Header("Shake parameters")]
	[Header("soft shake")]
	public float softShakeX;
	public float softShakeY, softShakeRepeatTime, softShakeDuration;

	[Header("HARD shake")]
	public float hardShakeX;
	public float hardShakeY, hardShakeRepeatTime, hardShakeDuration;

	AudioSource audioSource;
	public AudioClip rightEnergy, wrongEnergy;

	// Use this for initialization
	void Start ()
	{
		audioSource = GetComponent<AudioSource>();
	}

	void Update ()
	{
		if (!EventSystem.current.IsPointerOverGameObject() && Input.GetMouseButtonDown (0)) {
			Vector2 rayPos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			// A zero direction makes this a point test at the cursor's world position.
			RaycastHit2D hit = Physics2D.Raycast (rayPos, Vector2.zero);

			if (hit.collider != null && hit.collider.tag == "firefly") { 	
				audioSource.PlayOneShot(rightEnergy);		
				screenShaker.Shake(softShakeX,softShakeY,softShakeRepeatTime,softShakeDuration);
				hit.collider.GetComponent<BugEnergy> ().TurnOff ();
				right.SetActive (true);
				flashTimer = flashTime;
				startTimer = true;		
			}

			// The untagged collider must also carry a BugEnergy, because TurnOff is called on it.
			if (hit.collider != null && hit.collider.tag == "Untagged" && globalVariables.Instance ().waveInProgress && GameObject.FindGameObjectsWithTag ("firefly").Length > 0) { 	
				audioSource.PlayOneShot(wrongEnergy);
				screenShaker.Shake(hardShakeX,hardShakeY,hardShakeRepeatTime,hardShakeDuration);
				hit.collider.GetComponent<BugEnergy> ().TurnOff ();
				wrong.SetActive (true);
				flashTimer = flashTime;
				startTimer = true;	
			}
		}

		if (startTimer) {
			// The countdown runs until the value drops below zero, so a flashTime of 0.5 at 60 fps
			// lasts about 30 frames.
			if (flashTimer < 0.0f) {
				startTimer = false;
				if (wrong.activeSelf) {
					wrong.SetActive (false);
				}
				if (right.activeSelf) {
					right.SetActive (false);
				}
			} else {
				flashTimer -= Time.deltaTime;
			}
		}
	}

	/// <summary>
	/// Lets other code use the configured shake presets without a click.
	/// </summary>
	public void SoftShake(){
		screenShaker.Shake(softShakeX,softShakeY,softShakeRepeatTime,softShakeDuration);
	}

	public void HardShake(){
		screenShaker.Shake(hardShakeX,hardShakeY,hardShakeRepeatTime,hardShakeDuration);
	}
}
