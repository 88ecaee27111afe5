/*
 * Registers five scene builders with Host, and each builder creates GameObjects by hand, adds
 * components and fills in their public fields and event listeners. Host runs a builder on every
 * load of its scene with its building flag set, so no Awake or OnEnable reaches any script until
 * the builder returns. Only then are the new active root objects woken, which is why a builder can
 * wire its fields in any order. Objects refer to one another directly: the Game scene hands its
 * one Clock to the global variables, the interaction and the wave manager. The insect and
 * dragonfly prefabs are taken out of the scene with KeepOut, so only their copies get messages.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's five scenes in code, as the engine would load them from the scene files: only
/// the objects, components and field values that the scripts read. Sprites and clips are blank
/// placeholders. In the world, one screen unit is one world unit and the camera sits at 0, 0.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		// Register has to run before Host.Start, because Start loads its first scene by name, and
		// a name that was never added prints an error and loads nothing.
		Host.Player = typeof(Scenes).Assembly;
		// AddScene replaces any builder already stored under the same name. The builder runs again
		// on every load, so each visit to a scene gets new objects.
		Host.AddScene("Splash", Splash);
		Host.AddScene("Menu", Menu);
		Host.AddScene("Credits", Credits);
		Host.AddScene("Opening", Opening);
		Host.AddScene("Game", Game);
	}

	private static void Splash()
	{
		Make("Audio Manager").AddComponent<AudioManager>();
		SplashScene splash = Make("Splash").AddComponent<SplashScene>();
		splash.sceneToLoad = "Menu";
		LogoAnimationController logos = Make("Logos").AddComponent<LogoAnimationController>();
		logos.timeStart = 0.5f;
		logos.timeBetweenEach = 0.5f;
		logos.timeEnd = 0.5f;
		// The event object is created here, before AddListener is called on it. When the logo
		// controller raises the event, the splash's BypassSplash runs.
		logos.onAnimationEnded = new UnityEvent();
		logos.onAnimationEnded.AddListener(splash.BypassSplash);
		foreach (string name in new[] { "First Logo", "Second Logo" })
		{
			// Each logo becomes a child of Logos. Its Image starts fully transparent, with an
			// alpha of 0.
			GameObject logo = Make(name, 0f, 0f, logos.gameObject);
			Logo(logo).color = Alpha(0f);
			LogoAnimation animation = logo.AddComponent<LogoAnimation>();
			animation.timeFadeIn = 1f;
			animation.timeOn = 1f;
			animation.timeFadeOut = 1f;
		}
		// The Game Logo gets its Image and LogoSelector but no LogoAnimation, and its colour is
		// left as it is.
		Logo(Make("Game Logo"));
	}

	private static void Menu()
	{
		// The global:: prefix is needed here because, inside Scenes, the plain name Menu refers to
		// the Menu method rather than to the Menu script type.
		global::Menu menu = Make("Menu").AddComponent<global::Menu>();
		GameLoader loader = Make("Loader").AddComponent<GameLoader>();
		loader.sceneToLoad = "Opening";
		loader.loaderFill = Make("Loader Bar", 0f, -3f).AddComponent<Image>();
		// The bar starts empty. The loader's own code is the only thing that fills it.
		loader.loaderFill.fillAmount = 0f;
		// The four buttons share x = 0 and run down the screen at y = 1, 0, -1 and -2. A press
		// command finds a button by its name and taps at its position.
		Button("Play", loader.LoadGame, 0f, 1f);
		Button("Credits", menu.LoadCredits, 0f, 0f);
		Button("More games", menu.LoadMoreGames, 0f, -1f);
		Button("Exit", menu.Exit, 0f, -2f);
		GameObject audio = Make("Audio", 2f, 4.5f);
		// The Toggle and the AudioButton sit on the same object. A press flips the toggle's isOn
		// and then passes the new value to ToggleAudio.
		audio.AddComponent<Toggle>().onValueChanged.AddListener(audio.AddComponent<AudioButton>().ToggleAudio);
		GameObject version = Make("Version", 0f, -4.5f);
		version.AddComponent<Text>();
		version.AddComponent<AppVersionNumber>();
		GameObject overlay = Make("Logo Overlay");
		overlay.AddComponent<CanvasGroup>();
		overlay.AddComponent<SplashToMenuTransition>().timeToFadeOut = 1f;
		// The logo copy is a child of the overlay, whose CanvasGroup the transition script has on
		// hand to fade out over one second.
		Logo(Make("Game Logo", 0f, 0f, overlay));
	}

	private static void Credits()
	{
		CreditsScreen credits = Make("Credits").AddComponent<CreditsScreen>();
		credits.sceneToGoBackTo = "Menu";
		// The two website buttons sit side by side at the bottom, at x = -1 and x = 1, with the
		// Back button at the top left.
		Button("Back", credits.ExitCredits, -2f, 4.5f);
		Button("Website", credits.OpenDorbeRiaWebsite, -1f, -4.5f);
		Button("Labs website", credits.OpenDorbeRiaLabsWebsite, 1f, -4.5f);
		GameObject scroll = Make("Credits Scroll");
		ScrollRect scrollRect = scroll.AddComponent<ScrollRect>();
		scrollRect.content = Make("Content", 0f, 0f, scroll).transform;
		scroll.AddComponent<CreditsScroll>();
		for (int i = 1; i <= 3; i++)
		{
			// The entries are children of the scroll's content, and the loop's range of 1 to 3
			// gives them the names Credits Entry 1 to 3.
			GameObject entry = Make("Credits Entry " + i, 0f, 0f, scrollRect.content.gameObject);
			entry.AddComponent<LayoutElement>();
			entry.AddComponent<CreditsElement>();
		}
	}

	private static void Opening()
	{
		GameObject opening = Make("Opening");
		opening.AddComponent<AudioSource>();
		OpeningSequence sequence = opening.AddComponent<OpeningSequence>();
		// The images, imageAnimators and timeToStartFadeOut arrays are each given three entries,
		// one per opening image, so that index i refers to the same picture in all three.
		sequence.images = new Image[3];
		sequence.imageAnimators = new Animator[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject image = Make("Opening Image " + (i + 1));
			sequence.images[i] = image.AddComponent<Image>();
			sequence.images[i].color = Alpha(0f);
			sequence.imageAnimators[i] = image.AddComponent<Animator>();
		}
		sequence.blackBackground = Make("Black Background").AddComponent<Image>();
		sequence.blackBackground.color = Color.black;
		sequence.timeToStartFadeOut = new[] { 1.5f, 1.5f, 1.5f };
		sequence.fadeInSpeed = 2f;
		sequence.fadeOutSpeed = 2f;
		sequence.alphaToStartFadeIn = 0f;
		// Clip makes this clip 8 seconds long, which is 44100 × 8 = 352800 samples.
		sequence.openingClip = Clip("opening music", 8f);
		sequence.gameplayScene = "Game";
	}

	private static void Game()
	{
		GameObject camera = Make("Main Camera");
		// The MainCamera tag is the one that marks a camera as the scene's main camera.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		ScreenShake shaker = camera.AddComponent<ScreenShake>();

		GameObject black = Make("Black Screen");
		black.AddComponent<Image>().color = Color.black;
		black.AddComponent<StartingBlackScreen>().fadeOutSpeed = 1f;

		globalVariables globals = Make("Global Variables").AddComponent<globalVariables>();
		globals.flickeringSpeed = 0.3f;
		// Three columns of four spots; spot 5 (index 4), in the middle, is where the sample rests.
		globals.finalPos = new Transform[12];
		for (int i = 0; i < globals.finalPos.Length; i++)
		{
			// For i = 0 this gives x = -2, y = 3, and for i = 11 it gives x = 2·2 − 2 = 2, y = 3 −
			// 2·3 = -3. The spots therefore span x in {-2, 0, 2} and y in {3, 1, -1, -3}.
			globals.finalPos[i] = Make("Spot " + (i + 1), 2f * (i % 3) - 2f, 3f - 2f * (i / 3)).transform;
		}
		globals.spawnPoints = new[] { Make("Spawn Left", -4f, -1f).transform, Make("Spawn Right", 4f, -1f).transform, Make("Spawn Bottom", 0f, -6f).transform };
		globals.dragonflyFinalPoints = new[] { Make("Dragonfly Point 1", -1f, 4f).transform, Make("Dragonfly Point 2", 0f, 4.5f).transform, Make("Dragonfly Point 3", 1f, 4f).transform };
		globals.flaskPosition = Make("Flask", 2.5f, -4.5f).transform;

		GameObject gameOver = Make("Game Over");
		// Wave Reached must remain Game Over's first child, because the Clock reads its Text
		// through GetChild(0) further down.
		Label(Make("Wave Reached", 0f, 0f, gameOver), "", 1f);

		GameObject clockObject = Make("Clock", 0f, 4f);
		clockObject.AddComponent<AudioSource>();
		Clock clock = clockObject.AddComponent<Clock>();
		clock.maxEnergy = 100f;
		clock.lightInitialScale = 1f;
		// The flask light is placed on the same spot as the flask position, 2.5, -4.5.
		clock.flaskLight = Make("Flask Light", 2.5f, -4.5f);
		clock.flaskLightColour = clock.flaskLight.AddComponent<SpriteRenderer>();
		clock.GameOver = gameOver;
		clock.gameOverText = gameOver.transform.GetChild(0).GetComponent<Text>();
		GameObject spinningLights = Make("Spinning Lights", 0f, 4f);
		spinningLights.AddComponent<SpriteRenderer>();
		clock.spiningLights = spinningLights.AddComponent<Animator>();
		clock.lightningEffect = Make("Lightning Effect", 0f, 4f).AddComponent<Animator>();
		clock.screwsAnimator = Make("Screws", 0f, 4f).AddComponent<Animator>();
		clock.minuteHandPivot = Make("Minute Hand", 0f, 4f).transform;
		clock.hourHandPivot = Make("Hour Hand", 0f, 4f).transform;
		clock.hourHandSpeed = 30f;
		clock.hourHandNextAngle = 30f;
		clock.firstColor = new Color(1f, 0.9f, 0.4f);
		clock.secondColor = new Color(1f, 0.6f, 0.2f);
		clock.thirdColor = new Color(1f, 0.2f, 0.1f);
		clock.electricity = Clip("electricity");
		clock.electricityWrong = Clip("electricity wrong");
		clock.gearSounds = new[] { Clip("gear 1"), Clip("gear 2") };
		clock.gameOverClip = Clip("game over");
		// The mechanism sound has its own object and its own looping AudioSource, kept apart from
		// the AudioSource on the Clock object.
		clock.clockMechanism = Make("Clock Mechanism", 0f, 4f).AddComponent<AudioSource>();
		clock.clockMechanism.loop = true;
		clock.tictacNormalSound = Clip("tictac");
		clock.tictacBrokenSound = Clip("tictac broken");
		// This clip lasts 3 seconds, which is 132300 samples.
		clock.tictacStopSound = Clip("tictac stop", 3f);
		globals.clock = clock;

		GameObject interactionObject = Make("Interaction");
		interactionObject.AddComponent<AudioSource>();
		Interaction interaction = interactionObject.AddComponent<Interaction>();
		interaction.screenShaker = shaker;
		interaction.myClock = clock;
		// Label returns the Text component, so .gameObject is taken to store the objects
		// themselves. Both are then switched off and start hidden.
		interaction.right = Label(Make("Right", 0f, -3.5f), "right", 1f).gameObject;
		interaction.wrong = Label(Make("Wrong", 0f, -3.5f), "wrong", 1f).gameObject;
		interaction.right.SetActive(false);
		interaction.wrong.SetActive(false);
		interaction.flashTime = 0.5f;
		// The chained assignment gives each shake the same size on x and y.
		interaction.softShakeX = interaction.softShakeY = 0.05f;
		interaction.softShakeRepeatTime = 0.05f;
		interaction.softShakeDuration = 0.2f;
		interaction.hardShakeX = interaction.hardShakeY = 0.2f;
		interaction.hardShakeRepeatTime = 0.05f;
		interaction.hardShakeDuration = 0.4f;
		interaction.rightEnergy = Clip("right energy");
		interaction.wrongEnergy = Clip("wrong energy");
		globals.interaction = interaction;

		GameObject label = Make("Wave Label", 0f, 2.5f);
		// The wave label starts with empty text and an alpha of 0.
		Label(label, "", 0f);
		WaveCounterText waveCounter = label.AddComponent<WaveCounterText>();
		waveCounter.speed = 2f;

		GameObject focusLight = Make("Focus Light");
		focusLight.AddComponent<SpriteRenderer>().color = Alpha(0f);
		FirstFireflyFocus focus = focusLight.AddComponent<FirstFireflyFocus>();
		focus.maxAlpha = 0.6f;
		// This object is an inactive root when the load finishes, and the load wakes only active
		// roots. Its Awake and OnEnable therefore wait until something switches it on.
		focusLight.SetActive(false);

		GameObject hand = Make("Tutorial Hand");
		hand.AddComponent<SpriteRenderer>().color = Alpha(0f);
		TutorialHand tutorialHand = hand.AddComponent<TutorialHand>();
		hand.SetActive(false);
		TutorialStep1 intro = Make("Tutorial Intro", 0f, -2f).AddComponent<TutorialStep1>();
		// Only the first step's text starts visible, with an alpha of 1. The other two steps start
		// at an alpha of 0.
		intro.graphics = new MaskableGraphic[] { Label(intro.gameObject, "Catch the fireflies that blink like the sample", 1f) };
		intro.speed = 1f;
		TutorialStep2 tapHint = Make("Tutorial Tap", 0f, -2f).AddComponent<TutorialStep2>();
		tapHint.graphics = new MaskableGraphic[] { Label(tapHint.gameObject, "Tap the firefly", 0f) };
		tapHint.tutorialHand = tutorialHand;
		tapHint.speed = 2f;
		TutorialStep3 lastHint = Make("Tutorial Last Hint", 0f, -2f).AddComponent<TutorialStep3>();
		lastHint.graphics = new MaskableGraphic[] { Label(lastHint.gameObject, "Insects that blink another pattern take energy away", 0f) };
		lastHint.speed = 2f;
		TutorialManager tutorialManager = Make("Tutorial Manager").AddComponent<TutorialManager>();
		// A private [SerializeField] field, set the way the engine sets it.
		typeof(TutorialManager).GetField("tutorialSteps", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(tutorialManager, new TutorialStep[] { intro, tapHint, lastHint });

		GameObject waves = Make("Wave Manager");
		WaveManager waveManager = waves.AddComponent<WaveManager>();
		waveManager.patterns = waves.AddComponent<Pattern>();
		waveManager.myClock = clock;
		waveManager.waveCounter = waveCounter;
		waveManager.tutorialManager = tutorialManager;
		waveManager.focus = focus;
		// The prefabs are built inside the scene build like any other object, and Insect and
		// Dragonfly then pull them out of the scene.
		waveManager.prefab = Insect();
		waveManager.dragonFly = Dragonfly();

		InGameMenu inGameMenu = Make("In-Game Menu").AddComponent<InGameMenu>();
		inGameMenu.sceneToGoBackTo = "Menu";
		inGameMenu.gameplayScene = "Game";
		// The tutorial scene is the Game scene itself, so showing the tutorial loads the same
		// scene again.
		inGameMenu.tutorialScene = "Game";
		inGameMenu.gameOverScreen = gameOver;
		inGameMenu.pauseButton = Button("Pause", inGameMenu.Pause, 2.5f, 4.5f);
		inGameMenu.pauseMenu = Make("Pause Menu");
		// These four buttons are children of the pause menu, so switching the menu off hides them
		// too.
		Button("Resume", inGameMenu.Unpause, 0f, 1f, inGameMenu.pauseMenu);
		Button("Restart", inGameMenu.Restart, 0f, 0f, inGameMenu.pauseMenu);
		Button("Menu", inGameMenu.ExitToMenu, 0f, -1f, inGameMenu.pauseMenu);
		Button("Tutorial", inGameMenu.DisplayTutorial, 0f, -2f, inGameMenu.pauseMenu);
		inGameMenu.pauseMenu.SetActive(false);
		// Game Over is switched off last. The Clock has already been given its text, and Game
		// Over's child is hidden along with it.
		gameOver.SetActive(false);
	}

	/// <summary>The insect prefab: the sample, fireflies, decoys and steady lights are all copies of it.</summary>
	private static GameObject Insect()
	{
		GameObject insect = Make("Insect", -4f, 3f);
		insect.AddComponent<SpriteRenderer>();
		insect.AddComponent<AudioSource>();
		// The 0.5 radius is the area in which the insect's collider can be hit.
		insect.AddComponent<CircleCollider2D>().radius = 0.5f;
		insect.AddComponent<Animator>().transitions["go"] = "swim";
		Movement movement = insect.AddComponent<Movement>();
		movement.firstFireflyInSpeed = 3f;
		movement.firstFireflyOutSpeed = 5f;
		movement.moveToTargetSpeed = 4f;
		movement.timeToSelfdestruct = 1f;
		movement.sinSpeed = 1f;
		movement.firstFireflyClip = new[] { Clip("sample arrives 1"), Clip("sample arrives 2"), Clip("sample arrives 3") };
		movement.fireflyEnters = Clip("insects arrive");
		movement.fireflyLeaves = Clip("insects leave");
		GameObject glow = Make("Light", -4f, 3f, insect);
		glow.AddComponent<SpriteRenderer>().color = Alpha(0.25f);
		GameObject bigLight = Make("Big Light", -4f, 3f, insect);
		SpriteRenderer bigLightColor = bigLight.AddComponent<SpriteRenderer>();
		bigLightColor.color = new Color(1f, 1f, 0.6f, 0.1f);
		Lightning lightning = insect.AddComponent<Lightning>();
		lightning.darknessIntensity = 0.1f;
		lightning.lightObject = glow;
		lightning.megaLightColor = bigLightColor;
		lightning.movement = movement;
		// The first tick colour uses the same green values as rightFirefly further down.
		lightning.firstTicColor = new Color(0.6f, 1f, 0.6f);
		BugEnergy energy = insect.AddComponent<BugEnergy>();
		energy.bigLight = bigLight;
		energy.fireflyLight = glow;
		energy.rightFirefly = new Color(0.6f, 1f, 0.6f);
		energy.wrongFirefly = new Color(1f, 0.4f, 0.4f);
		// KeepOut also takes the Light and Big Light children out of the scene.
		return Host.KeepOut(insect);
	}

	private static GameObject Dragonfly()
	{
		GameObject dragonfly = Make("Dragonfly", -5f, 4f);
		dragonfly.AddComponent<SpriteRenderer>();
		dragonfly.AddComponent<AudioSource>();
		Dragonfly flight = dragonfly.AddComponent<Dragonfly>();
		flight.speed = 3f;
		flight.sinSpeed = 1f;
		flight.timeOnScreen = 3f;
		flight.timeToSelfDestruct = 3f;
		flight.flyingSound = new[] { Clip("dragonfly wings") };
		return Host.KeepOut(dragonfly);
	}

	private static GameObject Make(string name, float x = 0f, float y = 0f, GameObject parent = null)
	{
		// The x and y arguments are world coordinates, not offsets from the parent, which is why
		// children repeat their parent's spot.
		var go = new GameObject(name);
		go.transform.parent = parent?.transform;
		go.transform.position = new Vector3(x, y, 0f);
		return go;
	}

	/// <summary>A button whose onClick calls a script's public method, as wired in the editor.</summary>
	private static GameObject Button(string name, UnityAction onClick, float x, float y, GameObject parent = null)
	{
		GameObject button = Make(name, x, y, parent);
		Label(button, name, 1f);
		button.AddComponent<Button>().onClick.AddListener(onClick);
		return button;
	}

	private static Text Label(GameObject go, string text, float alpha)
	{
		Text label = go.AddComponent<Text>();
		label.text = text;
		label.color = Alpha(alpha);
		return label;
	}

	/// <summary>An Image with a LogoSelector that picks the portrait or landscape placeholder.</summary>
	private static Image Logo(GameObject go)
	{
		Image image = go.AddComponent<Image>();
		LogoSelector selector = go.AddComponent<LogoSelector>();
		// The two sprites are blank and differ only in their names, the object's name plus
		// portrait or landscape.
		selector.logoPortrait = new Sprite { name = go.name + " portrait" };
		selector.logoLandscape = new Sprite { name = go.name + " landscape" };
		return image;
	}

	private static AudioClip Clip(string name, float seconds = 1f)
	{
		// The clip is mono at 44100 Hz with seconds × 44100 samples, and the cast truncates the
		// count. The default of 1 second gives 44100 samples.
		return AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);
	}

	private static Color Alpha(float alpha)
	{
		// The colour is opaque white apart from its alpha, which is used for text, logos and
		// lights.
		return new Color(1f, 1f, 1f, alpha);
	}
}
