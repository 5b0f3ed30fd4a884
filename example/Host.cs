// The host's part of the Unity player: the objects kept across scenes, each scene's objects built in code,
// and the typed lines (click, press, release, back, wait, hit, tap) turned into touches, keys and frames.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host {
	/// <summary>
	/// Set by a bare press, a touch on the game field rather than a GUI control, so that release
	/// knows whether to send OnPress(false) to the camera or to let a held GUI pointer go.
	/// </summary>
	static bool fieldPressed;

	/// <summary>
	/// Player.Start must come first, as it clears the object list and saved values; the kept
	/// objects made next survive every Load, and __SettingsGame exists before the first Frame runs
	/// the sound and music scripts' Start.
	/// </summary>
	public static void Boot() {
		Player.Start(Build);
		Kept("__SettingsGame").AddComponent<SettingsGame>();
		var sounds = Kept("__SoundsGame");
		sounds.AddComponent<AudioSource>();
		var soundsGame = sounds.AddComponent<SoundsGame>();
		soundsGame.buttonClickSound = Named<AudioClip>("ButtonClick");
		soundsGame.throwSound = Named<AudioClip>("Throw");
		soundsGame.successHitSound = Named<AudioClip>("SuccessHit");
		soundsGame.hitSound = Named<AudioClip>("Hit");
		var music = Kept("__MusicGame");
		music.AddComponent<AudioSource>();
		music.AddComponent<MusicGame>().musicClips = new[] { Named<AudioClip>("Music0"), Named<AudioClip>("Music1") };
		Kept("FadeInOut").AddComponent<FadeInOut>().fadeTexture = Named<Texture>("Fade");
		Kept("GoogleMobileAdsObj").AddComponent<InterstitialAds>();
		Kept("StartAppInterstitialAd").AddComponent<InterstitialAds>();
		Player.Load("Mainmenu");
		Player.Frame();
	}

	/// <summary>
	/// Marked kept, the object is skipped when Player.Load clears the previous scene.
	/// </summary>
	static GameObject Kept(string name) {
		var o = new GameObject(name);
		Object.DontDestroyOnLoad(o);
		return o;
	}

	// Missing art and sound: blank placeholders with names.
	static T Named<T>(string name) where T : Object, new() => new T { name = name };

	static GameObject At(string name, float x, float z) {
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, 0, z);
		return o;
	}

	/// <summary>
	/// Called by Player.Load once the old scene's objects are gone; a name not listed here leaves
	/// only the kept objects.
	/// </summary>
	static void Build(string scene) {
		if (scene == "Mainmenu")
			new GameObject("Mainmenu").AddComponent<Mainmenu>().informationButtonTexture = Named<Texture>("Information");
		else if (scene == "Loading")
			new GameObject("Loading").AddComponent<Loading>();
		else if (scene == "GameOver")
			new GameObject("BtnMainmenu").AddComponent<ButtonClickAction>();
		else if (scene == "Gameplay")
			BuildGameplay();
	}

	// The basket stands at the origin, the throw point in front of it, the monkeys come from behind.
	static void BuildGameplay() {
		// Six bananas in a row around the basket: x = i * 0.2 - 0.5 gives -0.5, -0.3, and so on up
		// to 0.5, all at z 0.
		var bananas = Enumerable.Range(0, 6).Select(i => At("Banana" + i, i * 0.2f - 0.5f, 0)).ToArray();
		foreach (var banana in bananas)
			banana.AddComponent<Renderer>();
		var camera = At("Main Camera", 0, -10);
		camera.AddComponent<Camera>();
		var forceBar = new GameObject("ForceBar");
		forceBar.AddComponent<UISlider>();
		forceBar.AddComponent<SliderBar>();
		var paper = new GameObject("Paper");
		paper.AddComponent<Rigidbody>();
		paper.AddComponent<PaperActivity>();
		// Instantiate copies it into the scene as Paper(Clone), which the hit line looks for; left
		// out of the list, the original is never found, started or updated.
		Player.objects.Remove(paper); // a prefab, not in the scene
		var playerActivity = camera.AddComponent<PlayerActivity>();
		playerActivity.forceBarControl = forceBar;
		playerActivity.objectToThrow = paper;
		playerActivity.throwPoint = At("ThrowPoint", 0, -8);
		playerActivity.availableBananas = bananas;
		camera.AddComponent<ThrowController>();
		var pause = new GameObject("PauseController").AddComponent<PauseController>();
		pause.objectsEffecting = camera;
		pause.bgPause = Named<Texture>("PauseBackground");
		// Spawn points at x -6, -3, 0, 3, 6 and z 6; angle points at x -3.5 to 3.5 in steps of 1,
		// z 2.5.
		var generatePoints = Enumerable.Range(0, 5).Select(i => At("GeneratePoint" + i, i * 3 - 6, 6)).ToArray();
		var anglePoints = Enumerable.Range(0, 8).Select(i => At("AnglePoint" + i, i - 3.5f, 2.5f)).ToArray();
		var basketPoint = At("BasketPoint", 0, 0.5f);
		var monkeys = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			monkeys[i] = At("Monkey" + (i + 1), i * 6 - 6, 8);
			monkeys[i].AddComponent<NavMeshAgent>();
			monkeys[i].AddComponent<Animator>();
			var monkey = monkeys[i].AddComponent<MonkeyActivity>();
			monkey.monkeyNumber = i + 1;
			monkey.generatePoint = generatePoints;
			monkey.angleMonkey = anglePoints;
			monkey.targetBanana = basketPoint;
			monkey.availableBananas = bananas;
			monkey.bananaInHand = new GameObject(monkeys[i].name + "Banana");
			monkey.bananaInHand.AddComponent<Renderer>().enabled = false;
			monkey.sparkleBanana = new GameObject(monkeys[i].name + "BasketSparkle");
			monkey.sparkleMonkey = new GameObject(monkeys[i].name + "Sparkle");
			monkey.sparkleBanana.SetActive(false);
			monkey.sparkleMonkey.SetActive(false);
		}
		// The third monkey starts inactive, so the frame loop, Find and PrintScreen skip it;
		// IncreaseDifficulty is handed it.
		monkeys[2].SetActive(false);
		new GameObject("IncreaseDifficulty").AddComponent<IncreaseDifficulty>().difficultMonkeys = new[] { monkeys[2] };
	}

	// One typed line: its touch or key, then the frames that follow it (two, or S seconds' worth for wait).
	public static void Do(string line) {
		// Extra spaces are dropped; an empty line has no first word and falls to the usage text,
		// which returns without running frames.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		var frames = 2;
		switch (words.FirstOrDefault()) {
			case "click":
			// The when guard sends press with coordinates here, as a GUI pointer; click sets
			// released, so a Button under the pointer fires in the first frame only, as Frame
			// clears released after it.
			case "press" when words.Length == 3:
				Player.pointer = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
				Player.held = words[0] == "press";
				Player.released = !Player.held;
				break;
			case "press":
				fieldPressed = true;
				Camera.main.gameObject.SendMessage("OnPress", true);
				break;
			// Without a field press, a held GUI press becomes a release at the pointer, so press X
			// Y then release acts as a click there; either way nothing stays held.
			case "release":
				if (fieldPressed)
					Camera.main.gameObject.SendMessage("OnPress", false);
				else
					Player.released = Player.held;
				fieldPressed = Player.held = false;
				break;
			case "back":
				Player.back = true;
				break;
			case "wait":
				// Thirty frames per second: wait 1.5 runs 45 frames and wait 0.01 runs none; with
				// timeScale 0 these frames add no game time.
				frames = (int)(float.Parse(words[1]) * 30);
				break;
			case "hit":
				// The last clone in the list is the latest throw; Find sees only active objects,
				// so an unknown or inactive NAME gives a collision with a null gameObject.
				var paper = Player.objects.LastOrDefault(o => o.name == "Paper(Clone)");
				if (paper == null)
					Console.WriteLine("no paper thrown");
				else
					paper.SendMessage("OnCollisionEnter", new Collision(GameObject.Find(words[1])));
				break;
			case "tap":
				GameObject.Find(words[1]).SendMessage("OnClick");
				break;
			default:
				Console.WriteLine("lines: click X Y | press X Y | press | release | back | wait S | hit NAME | tap NAME");
				return;
		}
		for (int i = 0; i < frames && !Player.quit; i++)
			Player.Frame();
	}

	/// <summary>
	/// Shows what the last frame's OnGUI drew, then each active object that moves, those with a
	/// NavMeshAgent or a Rigidbody, with the summed force for papers.
	/// </summary>
	public static void PrintScreen() {
		Console.WriteLine("[" + Player.scene + "]");
		foreach (var item in Player.drawn)
			Console.WriteLine("  " + item);
		// What NGUI and the 3D view would show: the force bar, the monkeys and the thrown papers.
		foreach (var o in Player.objects.Where(o => o.activeInHierarchy)) {
			var slider = o.GetComponent<UISlider>();
			if (slider != null)
				Console.WriteLine($"  Slider {o.name} {slider.sliderValue:0.00}");
			if (o.GetComponent<NavMeshAgent>() != null || o.rigidbody != null)
				Console.WriteLine($"  {o.name} at {o.transform.position}" + (o.rigidbody != null ? " force " + o.rigidbody.force : ""));
		}
	}
}
