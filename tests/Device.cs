using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one device for the whole process, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the player's scenes as a new launch does, and plays them as a user would.</summary>
internal static class Device
{
	/// <summary>A new launch: the scripts' statics as at first run, and no saved settings unless kept.</summary>
	public static void Start(string scene, bool keepSettings = false)
	{
		if (!keepSettings)
		{
			File.Delete("PlayerPrefs.json");
		}
		typeof(SplashToMenuTransition).GetField("loaded", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		typeof(Movement).GetField("fireflySoundPlayed", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		Tutorial.Enable();
		UnityEngine.Random.InitState(7);
		Scenes.Register();
		Host.Printed.Clear();
		Host.Start(scene);
	}

	public static T Get<T>(string name)
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static float Alpha(string name)
	{
		return GameObject.Find(name).GetComponent<UnityEngine.UI.MaskableGraphic>().color.a;
	}

	/// <summary>Runs frames until the condition holds; fails after the given seconds.</summary>
	public static void WaitFor(Func<bool> condition, float seconds)
	{
		for (int i = 0; !condition(); i++)
		{
			Assert.True(i < seconds * 60, "waited " + seconds + " s in vain");
			Host.Frame();
		}
	}

	public static GameObject[] Tagged(string tag)
	{
		return GameObject.FindGameObjectsWithTag(tag);
	}

	public static void ClickOn(GameObject target)
	{
		Vector3 p = target.transform.position;
		Host.Click(p.x, p.y);
	}

	/// <summary>In the Game: waits for the sample and lets it blink one loop, after which a click sends it away.</summary>
	public static GameObject WaitForSampleLoop()
	{
		WaitFor(() => Tagged("fly").Length == 1 && Tagged("fly")[0].GetComponent<Movement>().ReachedDestination(), 10f);
		Host.Wait(3f);
		return Tagged("fly")[0];
	}

	/// <summary>Clicks the sample away after its loop; the wave starts.</summary>
	public static void SendSampleAway()
	{
		WaitForSampleLoop();
		Host.Click(0f, -4f);
		WaitFor(() => Tagged("fly").Length == 0, 5f);
	}

	/// <summary>Starts the next wave and waits until its insects have reached their spots.</summary>
	public static void StartWave()
	{
		SendSampleAway();
		WaitForLanding();
	}

	public static void WaitForLanding()
	{
		WaitFor(() => Tagged("firefly").Concat(Others()).All(f => f.GetComponent<Movement>().ReachedDestination()), 10f);
	}

	/// <summary>The wave's insects that are not fireflies: decoys and steady lights.</summary>
	public static GameObject[] Others()
	{
		return Tagged("Untagged").Where(go => go.GetComponent<Movement>()).ToArray();
	}

	/// <summary>Catches every firefly of the wave and waits for the next sample.</summary>
	public static void CatchAll()
	{
		WaitForLanding();
		foreach (GameObject firefly in Tagged("firefly"))
		{
			ClickOn(firefly);
		}
		WaitFor(() => Tagged("fly").Length == 1, 20f);
	}

	/// <summary>Plays waves until find, called once the sample has gone, returns what came; fails after 11 waves.</summary>
	public static GameObject PlayWavesUntil(Func<GameObject> find, string what)
	{
		for (int wave = 1; ; wave++)
		{
			Assert.True(wave < 12, "no " + what + " came");
			SendSampleAway();
			GameObject found = find();
			if (found != null)
			{
				return found;
			}
			CatchAll();
		}
	}

	/// <summary>Plays waves until one has an insect that is not a firefly, and returns it once all have landed.</summary>
	public static GameObject WaveWithDecoy()
	{
		return PlayWavesUntil(() =>
		{
			WaitForLanding();
			return Others().FirstOrDefault();
		}, "decoy");
	}

	public static void NoErrors()
	{
		Assert.DoesNotContain(Host.Printed, line => line.StartsWith("error"));
	}
}
