using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules the jobs rest on: patterns, waves, energy and the tutorial's switch.</summary>
public class RuleTests
{
	private static int[] PatternOf(GameObject insect)
	{
		// Reads the private pattern field; null marks a decoy with a steady light rather than a
		// flashing one.
		return (int[])typeof(Lightning).GetField("pattern", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(insect.GetComponent<Lightning>());
	}

	[Fact]
	public void A_pattern_loops_back_to_its_first_step_at_a_2()
	{
		Device.Start("Game");
		Host.Frame();
		GameObject sample = Device.Tagged("fly").Single();
		sample.GetComponent<Lightning>().SetPattern(new[] { 1, 3, 1, 0, 1, 2, 1, 0 });
		SpriteRenderer bigLight = sample.transform.GetChild(1).GetComponent<SpriteRenderer>();
		var steps = new System.Collections.Generic.List<(float, float)>();
		for (int frame = 0; frame < 4 * 60; frame++)
		{
			Host.Frame();
			// Rounding to two places keeps small float drift from counting as a new step.
			var step = ((float)System.Math.Round(bigLight.color.r, 2), (float)System.Math.Round(bigLight.color.a, 2));
			// Only changes are recorded, so each step appears once however many frames it lasts.
			if (steps.Count == 0 || !steps.Last().Equals(step))
			{
				steps.Add(step);
			}
		}
		// The first step is drawn in the first-tick colour; after five steps it comes round again.
		Assert.Equal(new[] { (0.6f, 0.3f), (1f, 0.5f), (1f, 0.3f), (1f, 0.1f), (1f, 0.3f), (0.6f, 0.3f), (1f, 0.5f) }, steps.Skip(1).Take(7));
	}

	[Fact]
	public void Waves_keep_decoys_off_the_sample_pattern_and_within_the_spots_and_steady_lights_glow()
	{
		Device.Start("Game");
		int spots = globalVariables.Instance().finalPos.Length;
		bool steadySeen = false;
		for (int wave = 1; wave <= 6; wave++)
		{
			Device.StartWave();
			Pattern patterns = Device.Get<Pattern>("Wave Manager");
			int[] sample = patterns.Get(patterns.GetFireflyPattern());
			GameObject[] insects = Device.Tagged("firefly").Concat(Device.Others()).ToArray();
			Assert.InRange(insects.Length, 1, spots);
			Assert.All(Device.Tagged("firefly"), f => Assert.Equal(sample, PatternOf(f)));
			foreach (GameObject other in Device.Others())
			{
				if (PatternOf(other) == null)
				{
					steadySeen = true;
					Assert.Equal(0.9f, other.transform.GetChild(0).GetComponent<SpriteRenderer>().color.a);
				}
				else
				{
					Assert.NotEqual(sample, PatternOf(other));
				}
			}
			Device.CatchAll();
		}
		// Over six waves, at least one steady decoy must have appeared.
		Assert.True(steadySeen);
		Device.NoErrors();
	}

	[Fact]
	public void A_decoy_tap_counts_only_while_a_firefly_still_glows()
	{
		Device.Start("Game");
		GameObject decoy = Device.WaveWithDecoy();
		foreach (GameObject firefly in Device.Tagged("firefly"))
		{
			Device.ClickOn(firefly);
		}
		// Every firefly is already caught here, so this tap must not bring up the Wrong mark.
		Device.ClickOn(decoy);
		Assert.Equal("Untagged", decoy.tag);
		Assert.False(GameObject.Find("Wrong"));
	}

	[Fact]
	public void With_the_tutorial_off_the_wave_label_shows_from_wave_1()
	{
		Device.Start("Game");
		Tutorial.Disable();
		Host.Press("Pause");
		// Restarting gives a fresh run with the tutorial off, so wave 1 is shown.
		Host.Press("Restart");
		Host.Wait(1f);
		Assert.Equal("Wave 1", Device.Get<Text>("Wave Label").text);
		Assert.Equal(1f, Device.Alpha("Wave Label"));
	}
}
