/*
 * Ends a firefly's flashing phase when TurnOff is called. It removes the Lightning component and
 * light objects, then recolours and retags the firefly as positive or negative energy. It then
 * waits for the animator to reach the swim state before handing the firefly to Movement to fly
 * into the flask.
 */
using UnityEngine;

public class BugEnergy : MonoBehaviour
{
	private Animator anim;

	private bool go;

	private SpriteRenderer spriteR;

	public GameObject bigLight;

	public GameObject fireflyLight;

	public Color rightFirefly;

	public Color wrongFirefly;

	private Movement movement;

	private void Awake()
	{
		anim = GetComponent<Animator>();
		spriteR = GetComponent<SpriteRenderer>();
		movement = GetComponent<Movement>();
	}

	public void Update()
	{
		if (go && anim.GetCurrentAnimatorStateInfo(0).IsName("Base Layer.swim"))
		{
			movement.WalkTorwardsFlask();
			// Removing only this component stops Update from starting the flask walk a second
			// time.
			Destroy(this);
		}
	}

	public void TurnOff()
	{
		Destroy(GetComponent<Lightning>());
		Destroy(bigLight);
		Destroy(fireflyLight);
		anim.SetTrigger("go");
		go = true;
		if (tag == "firefly")
		{
			spriteR.color = rightFirefly;
			tag = "positiveEnergy";
		}
		else
		{
			spriteR.color = wrongFirefly;
			tag = "negativeEnergy";
		}
	}
}
