/*
 * Flashes a firefly's light by stepping through an integer pattern, one step every flickeringSpeed
 * seconds. Stepping starts once its Movement has arrived, or at once for the object tagged "fly".
 * The values 0, 1 and 3 set dim, medium and bright alpha, while 2 marks the end of the pattern.
 * Each wrap back to the start tells Movement that the pattern has played once.
 */
using UnityEngine;

public class Lightning : MonoBehaviour
{
	private int[] pattern;

	private float timer;

	public float darknessIntensity;

	public SpriteRenderer lightColor;

	public GameObject lightObject;

	public SpriteRenderer megaLightColor;

	public Movement movement;

	public Color firstTicColor;

	private Color greatLightColor;

	private int counter;

	private bool constantLight;

	private void Awake()
	{
		timer = globalVariables.Instance().flickeringSpeed;
		lightColor = lightObject.GetComponent<SpriteRenderer>();
		greatLightColor = megaLightColor.color;
	}

	private void Update()
	{
		if (movement.ReachedDestination() || tag == "fly")
		{
			if (constantLight)
			{
				TurnOn();
				constantLight = false;
			}
			if (pattern == null)
			{
				return;
			}
			if (timer < 0f)
			{
				timer = globalVariables.Instance().flickeringSpeed;
				Color color = Color.white;
				if (pattern[counter] == 0)
				{
					color.a = 0.25f;
					lightColor.color = color;
					color = megaLightColor.color;
					color.a = 0.1f;
					megaLightColor.color = color;
				}
				if (pattern[counter] == 1)
				{
					color.a = 0.8f;
					lightColor.color = color;
					// The first step uses firstTicColor so the start of the pattern can be told
					// apart.
					color = counter != 0 ? greatLightColor : firstTicColor;
					color.a = 0.3f;
					megaLightColor.color = color;
				}
				if (pattern[counter] == 3)
				{
					color.a = 0.9f;
					lightColor.color = color;
					color = counter != 0 ? greatLightColor : firstTicColor;
					color.a = 0.5f;
					megaLightColor.color = color;
				}
				counter++;
				// For example, {1,0,3,2} flashes 1, 0 and 3 and then restarts without ever showing
				// the 2.
				if (counter > pattern.Length - 1 || pattern[counter] == 2)
				{
					counter = 0;
				}
				if (counter >= pattern.Length)
				{
					counter = 0;
				}
				if (counter == 0)
				{
					movement.FirstFireflyFinishedPatternOneTime();
				}
			}
			else
			{
				timer -= Time.deltaTime;
			}
		}
	}

	public void SetPattern(int[] _pattern)
	{
		pattern = _pattern;
	}

	public void ConstantLight()
	{
		constantLight = true;
	}

	public void TurnOn()
	{
		Color color = Color.white;
		color.a = 0.9f;
		lightColor.color = color;
		color = megaLightColor.color;
		color.a = 0.3f;
		megaLightColor.color = color;
	}

	public void NeverendingShadows()
	{
		Color white = Color.white;
		white.a = darknessIntensity;
		lightColor.color = white;
	}

	public void IncreasePatternSpeed(float fraction)
	{
		// flickeringSpeed is shared, so this speeds up every firefly; a fraction of 0.1 turns 0.5
		// s into 0.45 s.
		globalVariables.Instance().flickeringSpeed -= globalVariables.Instance().flickeringSpeed * fraction;
	}
}
