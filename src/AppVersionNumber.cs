/*
 * Fills the Text component on the same object with the product name, a space and the app version.
 */
using UnityEngine;
using UnityEngine.UI;

public class AppVersionNumber : MonoBehaviour
{
	private Text textField;

	private void Awake()
	{
		textField = GetComponent<Text>();
	}

	private void Start()
	{
		textField.text = Application.productName + " " + Application.version;
	}
}
