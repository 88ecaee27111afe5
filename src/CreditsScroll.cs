/*
 * Scrolls a ScrollRect automatically, starting from the top. Each frame it adds upward velocity at
 * 250 units per second, and it jumps back to the top once the bottom is reached.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsScroll : MonoBehaviour
{
	private const float scrollSpeed = 250f;

	private ScrollRect scrollRect;

	private void Awake()
	{
		scrollRect = GetComponent<ScrollRect>();
		scrollRect.scrollSensitivity = 50f;
		// A normalized position of (1, 1) puts the view at the top, where scrolling starts and
		// restarts.
		scrollRect.normalizedPosition = Vector2.one;
	}

	private void Update()
	{
		scrollRect.velocity += Vector2.up * Time.deltaTime * scrollSpeed;
		if (scrollRect.normalizedPosition.y <= 0f)
		{
			scrollRect.normalizedPosition = Vector2.one;
		}
	}
}
