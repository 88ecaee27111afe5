/*
 * Loads the scene named in sceneToGoBackTo when Escape is pressed or ExitCredits is called. It
 * also provides two handlers that open external web pages in the system browser.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CreditsScreen : MonoBehaviour
{
	public string sceneToGoBackTo;

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			ExitCredits();
		}
	}

	public void ExitCredits()
	{
		SceneManager.LoadScene(sceneToGoBackTo);
	}

	public void OpenDorbeRiaWebsite()
	{
		Application.OpenURL("http://www.dorberia.com/");
	}

	public void OpenDorbeRiaLabsWebsite()
	{
		Application.OpenURL("http://www.dorberia.com/game-labs");
	}
}
