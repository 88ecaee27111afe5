/*
 * Makes this layout element exactly one screen tall, using the screen height read once in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsElement : MonoBehaviour
{
	private LayoutElement layoutElement;

	private void Awake()
	{
		layoutElement = GetComponent<LayoutElement>();
		layoutElement.preferredHeight = Screen.height;
	}
}
