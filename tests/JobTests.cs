using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of the design, played through the player's scenes.</summary>
public class JobTests
{
	[Fact]
	public void Splash_fades_the_logos_in_turn_then_opens_the_menu_and_a_key_skips()
	{
		Device.Start("Splash");
		Host.Wait(1f);
		// 1 s in, the first logo is mid fade-in and the second has not begun.
		Assert.InRange(Device.Alpha("First Logo"), 0.3f, 0.7f);
		Assert.Equal(0f, Device.Alpha("Second Logo"));
		// 4.5 s in, the first logo is out and the second is mid fade-in.
		Host.Wait(3.5f);
		Assert.Equal(0f, Device.Alpha("First Logo"));
		Assert.InRange(Device.Alpha("Second Logo"), 0.3f, 0.7f);
		// 7.7 s in all, past the end of both logos.
		Host.Wait(3.2f);
		Assert.Equal("Menu", Host.Scene);

		Device.Start("Splash");
		Host.Wait(1f);
		Host.Key(KeyCode.Space);
		Host.Wait(0.1f);
		Assert.Equal("Menu", Host.Scene);
		Device.NoErrors();
	}

	[Fact]
	public void Play_fills_the_loader_and_opens_the_opening_and_the_overlay_fades_on_the_first_menu_only()
	{
		Device.Start("Splash");
		// A click during the splash skips it, as a key does.
		Host.Click(0f, 0f);
		Host.Wait(0.1f);
		Assert.Equal("Fireflies 1.0", Device.Get<Text>("Version").text);
		Assert.Equal(1f, Device.Get<CanvasGroup>("Logo Overlay").alpha);
		Host.Wait(2.5f);
		Assert.Null(GameObject.Find("Logo Overlay"));
		// Coming back from Credits reopens the menu without the overlay, which only the first menu
		// after the splash shows.
		Host.Press("Credits");
		Host.Press("Back");
		Assert.Equal("Menu", Host.Scene);
		Assert.Null(GameObject.Find("Logo Overlay"));

		Image bar = Device.Get<Image>("Loader Bar");
		Host.Press("Play");
		Host.Frame();
		// The loader fills 0.3 per frame, and the scene changes by the second frame.
		Assert.Equal(0.3f, bar.fillAmount);
		Host.Frame();
		Assert.Equal(0.6f, bar.fillAmount);
		Assert.Equal("Opening", Host.Scene);
		Device.NoErrors();
	}

	[Fact]
	public void Menu_opens_credits_and_the_store_link_and_exit_and_escape_quit()
	{
		Device.Start("Menu");
		Host.Press("More games");
		Assert.Contains("open market://search?q=pub:Example%20Studio", Host.Printed);
		Host.Press("Credits");
		Assert.Equal("Credits", Host.Scene);
		// Escape leaves Credits for the menu, where Exit can then be pressed.
		Host.Key(KeyCode.Escape);
		Host.Press("Exit");
		Assert.True(Host.Quitting);

		Device.Start("Menu");
		// Escape on the menu itself quits, and quit is the last line printed.
		Host.Key(KeyCode.Escape);
		Assert.True(Host.Quitting);
		Assert.Equal("quit", Host.Printed.Last());
	}

	[Fact]
	public void Audio_toggle_silences_the_sounds_and_is_restored_at_the_next_start()
	{
		Device.Start("Splash");
		// A key skips the splash.
		Host.Key(KeyCode.Escape);
		Host.Wait(0.1f);
		Assert.True(Device.Get<Toggle>("Audio").isOn);
		Host.Press("Audio");
		Host.Press("Play");
		Host.Wait(0.1f);
		Assert.Equal("Opening", Host.Scene);
		Assert.DoesNotContain("sound opening music", Host.Printed);

		// keepSettings restarts with the saved audio setting, so the toggle must come back off.
		Device.Start("Splash", keepSettings: true);
		Host.Key(KeyCode.Escape);
		Host.Wait(0.1f);
		Assert.False(Device.Get<Toggle>("Audio").isOn);
		Host.Press("Audio");
		// Audio is turned back on before this start, so the opening music must play again.
		Device.Start("Splash", keepSettings: true);
		Host.Key(KeyCode.Escape);
		Host.Wait(0.1f);
		Host.Press("Play");
		Host.Wait(0.1f);
		Assert.Contains("sound opening music", Host.Printed);
	}

	[Fact]
	public void Credits_scroll_up_and_start_over_and_go_back_to_the_menu()
	{
		Device.Start("Credits");
		ScrollRect scroll = Device.Get<ScrollRect>("Credits Scroll");
		Assert.Equal(1920f, Device.Get<LayoutElement>("Credits Entry 1").preferredHeight);
		Host.Wait(5f);
		// The scroll is partway after 5 s. A later rise of y means it started over.
		float scrolled = scroll.normalizedPosition.y;
		Assert.InRange(scrolled, 0.01f, 0.99f);
		Device.WaitFor(() => scroll.normalizedPosition.y > scrolled, 60f);
		Host.Press("Website");
		Host.Press("Labs website");
		Assert.Equal(new[] { "open http://www.dorberia.com/", "open http://www.dorberia.com/game-labs" }, Host.Printed.Where(l => l.StartsWith("open")));
		Host.Press("Back");
		Assert.Equal("Menu", Host.Scene);
		Host.Press("Credits");
		Host.Key(KeyCode.Escape);
		Assert.Equal("Menu", Host.Scene);
	}

	[Fact]
	public void Opening_fades_its_images_in_turn_then_opens_the_game_and_a_click_skips()
	{
		Device.Start("Opening");
		Host.Wait(1f);
		Assert.Equal(1f, Device.Alpha("Opening Image 1"), 1);
		Assert.Equal(0f, Device.Alpha("Opening Image 2"));
		Host.Wait(2f);
		Assert.True(Device.Alpha("Opening Image 1") <= 0f);
		Assert.InRange(Device.Alpha("Opening Image 2"), 0.01f, 1f);
		Host.Wait(5f);
		Assert.Equal("Game", Host.Scene);

		Device.Start("Opening");
		Host.Wait(1f);
		Host.Click(0f, 0f);
		Host.Wait(0.6f);
		Assert.Equal("Game", Host.Scene);
	}

	[Fact]
	public void Waves_bring_the_sample_then_on_a_click_after_its_loop_the_wave_and_the_label_from_wave_3()
	{
		Device.Start("Game");
		Host.Wait(2f);
		GameObject sample = Device.Tagged("fly").Single();
		// Within 2 s the sample has reached its spot, and the focus light sits over it.
		Assert.True(sample.GetComponent<Movement>().ReachedDestination());
		Assert.Equal(sample.transform.position.x, GameObject.Find("Focus Light").transform.position.x, 1);
		Assert.Equal(0f, Device.Alpha("Wave Label"));
		// A click away from the sample must not end its loop early, so it is still there 1.5 s
		// later.
		Host.Click(0f, -4f);
		Host.Wait(1.5f);
		Assert.True(sample);
		Device.StartWave();
		// Starting a wave removes the sample, and wave 1 brings exactly one firefly.
		Assert.False(sample);
		Assert.Single(Device.Tagged("firefly"));
		Device.CatchAll();
		Device.StartWave();
		Device.CatchAll();
		// After wave 2 is caught, the label shows wave 3 at full alpha.
		Host.Wait(1f);
		Assert.Equal("Wave 3", Device.Get<Text>("Wave Label").text);
		Assert.Equal(1f, Device.Alpha("Wave Label"));
		Device.StartWave();
		Assert.NotEmpty(Device.Others());
		Device.NoErrors();
	}

	[Fact]
	public void Catching_a_firefly_adds_energy_and_a_decoy_takes_it_and_the_last_catch_ends_the_wave()
	{
		Device.Start("Game");
		Device.StartWave();
		Transform flaskLight = GameObject.Find("Flask Light").transform;
		// The flask light starts at 0.75, and a catch brings it to 1.
		Assert.Equal(0.75f, flaskLight.localScale.x);
		// A click on no insect plays no energy sound.
		Host.Click(-3f, -4f);
		Assert.DoesNotContain("sound right energy", Host.Printed);
		Device.ClickOn(Device.Tagged("firefly").Single());
		Assert.True(GameObject.Find("Right"));
		Assert.Contains("sound right energy", Host.Printed);
		Device.WaitFor(() => Host.Printed.Contains("sound electricity"), 5f);
		Assert.Equal(1f, flaskLight.localScale.x);
		Device.WaitFor(() => Device.Tagged("fly").Length == 1, 5f);

		GameObject decoy = Device.WaveWithDecoy();
		Clock clock = Device.Get<Clock>("Clock");
		FieldInfo energy = typeof(Clock).GetField("energy", BindingFlags.Instance | BindingFlags.NonPublic);
		float before = (float)energy.GetValue(clock);
		Device.ClickOn(decoy);
		Assert.True(GameObject.Find("Wrong"));
		Assert.Contains("sound wrong energy", Host.Printed);
		Device.WaitFor(() => !decoy, 5f);
		Assert.Contains("sound electricity wrong", Host.Printed);
		// A decoy takes half a firefly's share. With a max energy of 100 and, for instance, 4
		// fireflies a wave, that is 100 / 4 × 0.5 = 12.5.
		Assert.Equal(before - clock.GetMaxEnergy() / globalVariables.Instance().firefliesOnWave * 0.5f, (float)energy.GetValue(clock), 3);
		Device.NoErrors();
	}

	[Fact]
	public void Clock_takes_a_quarter_each_time_the_wave_timer_runs_out_until_game_over()
	{
		Device.Start("Game");
		Device.StartWave();
		Transform flaskLight = GameObject.Find("Flask Light").transform;
		// Each 20 s run-out takes a quarter: 0.75, then 0.5, then 0.25, then game over on the
		// third.
		Host.Wait(20f);
		Assert.Equal(0.5f, flaskLight.localScale.x);
		Assert.Contains("sound tictac", Host.Printed);
		Host.Wait(20f);
		Assert.Equal(0.25f, flaskLight.localScale.x);
		Assert.Contains("sound tictac broken", Host.Printed);
		Assert.False(GameObject.Find("Game Over"));
		Host.Wait(20f);
		Assert.True(GameObject.Find("Game Over"));
		// Losing in wave 1 shows 1 as the wave reached.
		Assert.Equal("1", Device.Get<Text>("Wave Reached").text);
		Assert.Contains("sound game over", Host.Printed);
		// A background pause after game over leaves time running at 1.
		Host.Pause(true);
		Assert.Equal(1f, Time.timeScale);
		Device.NoErrors();
	}

	[Fact]
	public void Dragonfly_flies_to_a_point_hovers_leaves_and_is_destroyed()
	{
		Device.Start("Game");
		GameObject dragonfly = Device.PlayWavesUntil(() => GameObject.Find("Dragonfly(Clone)"), "dragonfly");
		FieldInfo reached = typeof(Dragonfly).GetField("reachedDestination", BindingFlags.Instance | BindingFlags.NonPublic);
		Device.WaitFor(() => (bool)reached.GetValue(dragonfly.GetComponent<Dragonfly>()), 5f);
		Assert.Contains(globalVariables.Instance().dragonflyFinalPoints, p => Vector3.Distance(p.position, dragonfly.transform.position) < 0.1f);
		Assert.Contains("sound dragonfly wings", Host.Printed);
		Host.Wait(2.5f);
		// The dragonfly is still on screen 2.5 s after reaching its point, between x −4 and 4.
		Assert.InRange(dragonfly.transform.position.x, -4f, 4f);
		Device.WaitFor(() => !dragonfly, 8f);
		Device.NoErrors();
	}

	[Fact]
	public void In_game_menu_pauses_by_button_escape_and_background_and_resumes_restarts_and_exits()
	{
		Device.Start("Game");
		GameObject sample = Device.WaitForSampleLoop();
		Host.Press("Pause");
		Assert.Equal(0f, Time.timeScale);
		// The pause button is hidden while paused, so Find no longer returns it.
		Assert.Null(GameObject.Find("Pause"));
		Host.Press("Resume");
		Assert.Equal(1f, Time.timeScale);
		Host.Wait(1.5f);
		Assert.True(sample);
		Host.Key(KeyCode.Escape);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(GameObject.Find("Pause Menu"));
		Host.Key(KeyCode.Escape);
		Assert.Equal(1f, Time.timeScale);
		// Going to the background pauses the game as well.
		Host.Pause(true);
		Assert.Equal(0f, Time.timeScale);
		Host.Pause(false);
		Host.Press("Restart");
		// Restart reloads Game, so this is the second scene Game line, and time is back at 1.
		Assert.Equal(2, Host.Printed.Count(l => l == "scene Game"));
		Assert.Equal(1f, Time.timeScale);

		// The tutorial is disabled first so the Tutorial button can be seen turning it back on;
		// that button also reloads Game.
		Tutorial.Disable();
		Host.Press("Pause");
		Host.Press("Tutorial");
		Assert.True(Tutorial.IsEnabled);
		Assert.Equal(3, Host.Printed.Count(l => l == "scene Game"));
		Host.Press("Pause");
		Host.Press("Menu");
		Assert.Equal("Menu", Host.Scene);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void Tutorial_fades_the_intro_points_the_hand_until_the_tap_hints_after_wave_1_and_ends_in_wave_2()
	{
		Device.Start("Game");
		Assert.Equal(1f, Device.Alpha("Tutorial Intro"));
		Device.StartWave();
		Host.Wait(3f);
		// 3 s into wave 1 the intro has faded out, and the hand points at the only firefly.
		Assert.Equal(0f, Device.Alpha("Tutorial Intro"));
		GameObject hand = GameObject.Find("Tutorial Hand");
		GameObject firefly = Device.Tagged("firefly").Single();
		Assert.Equal(firefly.transform.position.x, hand.transform.position.x, 1);
		Assert.True(hand.GetComponent<SpriteRenderer>().color.a > 0.5f);
		Device.ClickOn(firefly);
		Host.Wait(1f);
		// The catch hides the hand.
		Assert.False(hand.activeSelf);
		Device.WaitFor(() => Device.Tagged("fly").Length == 1, 5f);
		Host.Wait(1f);
		Assert.Equal(1f, Device.Alpha("Tutorial Last Hint"));
		Assert.True(Tutorial.IsEnabled);
		Device.StartWave();
		// Starting wave 2 ends the tutorial and hides the last hint.
		Assert.False(Tutorial.IsEnabled);
		Assert.Equal(0f, Device.Alpha("Tutorial Last Hint"));
		Device.NoErrors();
	}
}
