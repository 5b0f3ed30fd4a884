/*
 * Boots the game the way the host program does, drives it with the host's typed commands (click,
 * press, release, wait, back, hit, tap), and checks the scene name, the drawn items, the printed
 * lines and the objects' state. Every test shares the static Player and Host state, so each one
 * first calls Start to boot again; the tests cannot run in parallel for the same reason. Play
 * builds on Start to reach the Gameplay scene. Printed consumes the captured output, so each call
 * returns only the lines printed since the previous call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game as the host starts it, driven by the host's typed lines.
public class GameTests {
	/// <summary>
	/// Collects everything the game prints (sounds, ads, opened links, log lines) so the tests can
	/// assert on it.
	/// </summary>
	StringWriter output = new StringWriter();

	void Start() {
		// The output is redirected before Boot so that lines printed while booting, such as the
		// main menu's ad request, are captured.
		Console.SetOut(output);
		Host.Boot();
		// A fixed seed, set after Boot, is meant to make monkey routes and timings the same on
		// every run.
		UnityEngine.Random.seed = 7;
	}

	void Play() {
		Start();
		// The click hits the Play button. In the timing the Play test checks, the fade takes about
		// 1.8 s and Loading about 0.3 s, so 3.5 s is enough to land in Gameplay.
		Do("click 500 200", "wait 3.5");
		Assert.Equal("Gameplay", Player.scene);
	}

	static void Do(params string[] lines) {
		foreach (var line in lines)
			Host.Do(line);
	}

	string Printed() {
		var text = output.ToString();
		// Clearing the buffer means a later Printed call sees only newer output; calling it and
		// ignoring the result discards old lines.
		output.GetStringBuilder().Clear();
		return text;
	}

	/// <summary>
	/// This is a substring match over what the last frame drew, so a quoted label like "Score 100"
	/// must appear exactly.
	/// </summary>
	static bool Drew(string item) => Player.drawn.Any(d => d.Contains(item));
	static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
	static SettingsGame Settings => Find<SettingsGame>("__SettingsGame");
	/// <summary>
	/// Counts the paper instances that exist at this moment; a scored hit removes its paper.
	/// </summary>
	static int Papers => Player.objects.Count(o => o.name == "Paper(Clone)");

	[Fact]
	public void SettingsStartWithMusicAndSoundOnAndKeepTheBestScore() {
		Start();
		Assert.Equal(1, Settings.GetMusicOn());
		Assert.Equal(1, Settings.GetSoundOn());
		Settings.SetGameScore(300);
		// Only the current score follows the last call; the high score keeps the larger value,
		// here 300 over 100.
		Settings.SetGameScore(100);
		Assert.Equal(100, Settings.GetGameScore());
		Assert.Equal(300, Settings.GetGameHighScore());
	}

	[Fact]
	public void MainMenuPlaysMusicAsksForAnAdAndDrawsButtonsAndHighscoreAboveTen() {
		Start();
		var music = Find<AudioSource>("__MusicGame");
		Assert.True(music.isPlaying && music.loop);
		Assert.Equal("Music1", music.clip.name);
		Assert.Contains("ad: GoogleMobileAdsObj", Printed());
		Assert.True(Drew("Button btnPlay") && Drew("Button btnMoreGames") && Drew("Button btnExit") && Drew("RepeatButton btnInfo"));
		Assert.False(Drew("Highscore"));
		Settings.SetGameScore(11);
		// Going to Loading and back rebuilds the main menu, so the new score of 11 is drawn.
		Do("click 500 200", "back");
		Assert.True(Drew("\"Highscore 11\""));
	}

	[Fact]
	public void PlayFadesToLoadingThenResetsTheGameAndLoadsGameplay() {
		Start();
		Settings.SetGameScore(300);
		Settings.SetForceValue(0.5f);
		Do("click 500 200");
		Assert.Contains("sound: ButtonClick", Printed());
		Assert.True(Drew("Texture Fade"));
		Do("wait 1.8");
		Assert.Equal("Loading", Player.scene);
		Do("wait 0.3");
		Assert.Equal("Gameplay", Player.scene);
		Assert.Equal(0, Settings.GetGameScore());
		Assert.Equal(0, Settings.GetForceValue());
	}

	[Fact]
	public void MusicToggleIsSavedAndStopsAndStartsTheMusic() {
		Start();
		var music = Find<AudioSource>("__MusicGame");
		Do("click 700 150");
		Assert.Equal(0, Settings.GetMusicOn());
		Assert.False(music.isPlaying);
		Do("click 700 150");
		Assert.Equal(1, Settings.GetMusicOn());
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void SoundToggleIsSavedAndSilencesTheSounds() {
		Start();
		Do("click 700 60");
		Assert.Equal(0, Settings.GetSoundOn());
		Printed();
		Do("click 500 200");
		Assert.DoesNotContain("sound:", Printed());
	}

	[Fact]
	public void MoreGamesOpensTheStore() {
		Start();
		Do("click 50 300");
		Assert.Contains("open https://play.google.com/store/apps/developer?id=Example+Games+Studio", Printed());
	}

	[Fact]
	public void InfoShowsThePictureWhileHeld() {
		Start();
		Do("press 720 250");
		Assert.True(Drew("Texture Information"));
		Do("release");
		Assert.False(Drew("Texture Information"));
	}

	[Fact]
	public void ExitButtonAndBackKeyQuit() {
		Start();
		Do("click 700 400");
		Assert.True(Player.quit);
		Start();
		Do("back");
		Assert.True(Player.quit);
	}

	[Fact]
	public void BackKeyOnLoadingReturnsToMainmenu() {
		Start();
		Do("click 500 200", "back");
		Assert.Equal("Mainmenu", Player.scene);
	}

	[Fact]
	public void HoldingRunsTheForceBarAndLettingGoThrowsOnePaperEvery0_8Seconds() {
		Play();
		var slider = Find<UISlider>("ForceBar");
		Do("press", "wait 1");
		var force = slider.sliderValue;
		Assert.InRange(force, 0.45f, 0.6f);
		Assert.Equal(force, Settings.GetForceValue());
		Do("release");
		var paper = GameObject.Find("Paper(Clone)");
		Assert.Equal(GameObject.Find("ThrowPoint").transform.position.ToString(), paper.transform.position.ToString());
		// The throw force grows with the bar value, for example 0.5 gives 7300 + 550 = 7850.
		Assert.Equal(7300 + force * 1100, paper.rigidbody.force.z, 0.01f);
		Assert.Equal(0, slider.sliderValue);
		// A second throw straight away is refused while the first paper counts as just thrown;
		// only after 0.8 s does another press and release add a paper.
		Do("press", "release");
		Assert.Equal(1, Papers);
		Do("wait 0.8", "press", "release");
		Assert.Equal(2, Papers);
	}

	[Fact]
	public void ForceBarStaysBetweenZeroAndOneAndTurnsAtEachEnd() {
		Play();
		var slider = Find<UISlider>("ForceBar");
		Do("press");
		var values = new List<float>();
		for (int i = 0; i < 150; i++) {
			Player.Frame();
			values.Add(slider.sliderValue);
		}
		Assert.Equal(1, values.Max());
		// After the bar reaches 1 it must fall back all the way to 0, which shows it turns at both
		// ends.
		Assert.Equal(0, values.Skip(values.IndexOf(1)).Min());
		Assert.True(values.Last() > 0 && values.Last() < 1);
		Assert.Equal(values.Last(), Settings.GetForceValue());
	}

	[Fact]
	public void PaperHittingAMonkeyScoresAndChasesItOffButMissesDoNothing() {
		Play();
		// A hit on a banana is a miss: the paper stays and the score is still 0.
		Do("press", "release", "hit Banana0");
		Assert.Equal(1, Papers);
		Assert.True(Drew("\"Score 0\""));
		Do("hit Monkey1");
		Assert.Equal(0, Papers);
		Assert.True(Drew("\"Score 100\""));
		Assert.Contains("sound: Hit", Printed());
		Assert.True(GameObject.Find("Monkey1Sparkle").activeInHierarchy);
		Assert.True(Find<NavMeshAgent>("Monkey1").speed > 2);
	}

	[Fact]
	public void MonkeyWalksToTheBasketPicksABananaAndCarriesItOff() {
		Start();
		Do("click 500 200");
		while (Player.scene != "Gameplay")
			Player.Frame();
		var monkey = Find<MonkeyActivity>("Monkey1");
		var stops = new List<Vector3>();
		// A stop is recorded each time monkeyJourney changes. The frame cap of 3000 ends the loop
		// if six stops are never reached.
		for (int journey = 1, frames = 0; stops.Count < 6 && frames < 3000; frames++) {
			Player.Frame();
			if (monkey.monkeyJourney == journey)
				continue;
			journey = monkey.monkeyJourney;
			stops.Add(monkey.transform.position);
			if (stops.Count == 3) {
				Assert.True(monkey.bananaInHand.renderer.enabled);
				var left = monkey.availableBananas.Count(b => b.activeInHierarchy && b.renderer.enabled);
				// At the third stop the monkey holds a banana, and the count of visible bananas is
				// below six and matches the label.
				Assert.True(left < 6 && Drew($"Label pBananaStyle \"{left}\""));
			}
		}
		bool At(Vector3 place, GameObject[] points) => points.Any(p => (p.transform.position - place).magnitude < 0.01f);
		Assert.True(At(stops[0], monkey.generatePoint) && At(stops[1], monkey.angleMonkey) && At(stops[2], new[] { monkey.targetBanana }));
		// The fourth stop is not checked; the monkey leaves by the angle point and then its
		// generate point.
		Assert.True(At(stops[4], monkey.angleMonkey) && At(stops[5], monkey.generatePoint));
		Assert.False(monkey.bananaInHand.renderer.enabled);
		Assert.Contains(monkey.availableBananas, b => !b.activeInHierarchy);
	}

	[Fact]
	public void GameIsOverWhenTheLastBananaIsTaken() {
		Play();
		// The loop is capped at 300 seconds so a game that never ends still fails the test.
		for (int seconds = 0; seconds < 300 && Player.scene == "Gameplay"; seconds++)
			Do("wait 1");
		Assert.Equal("GameOver", Player.scene);
		Assert.Contains("-Monkey picked banana: 0", Printed());
	}

	[Fact]
	public void AThirdMonkeyJoinsAfter30Seconds() {
		Play();
		// These waits bracket the moment the third monkey is added.
		Do("wait 28");
		Assert.Null(GameObject.Find("Monkey3"));
		Do("wait 1");
		Assert.Contains("Increasing Difficulty", Printed());
		Assert.NotEqual(0, Find<MonkeyActivity>("Monkey3").monkeyJourney);
	}

	[Fact]
	public void PauseStopsTimeAndOffersResumeReplayAndMainmenu() {
		Play();
		Do("click 40 40");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Drew("Texture PauseBackground") && Drew("Button btnResume"));
		Assert.Contains("ad: StartAppInterstitialAd", Printed());
		var monkey = GameObject.Find("Monkey1").transform;
		var place = monkey.position.ToString();
		// While the game is paused, neither time passing nor a touch may move a monkey or throw a
		// paper.
		Do("wait 1", "press", "release");
		Assert.Equal(place, monkey.position.ToString());
		Assert.Equal(0, Papers);
		Do("click 600 200");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Drew("Button btnPause"));
		Do("click 40 40", "click 400 200");
		Assert.Equal("Loading", Player.scene);
		Do("wait 2.5", "click 40 40", "click 200 200");
		Assert.Equal("Mainmenu", Player.scene);
		// Pressing back from the pause menu goes to the main menu and must also restore the time
		// scale to 1.
		Do("click 500 200", "wait 2.5", "click 40 40", "back");
		Assert.Equal("Mainmenu", Player.scene);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void GameOverButtonReturnsToMainmenu() {
		Start();
		// The test loads the scene directly and taps the button by name, without playing a game
		// through.
		Player.Load("GameOver");
		Do("tap BtnMainmenu");
		Assert.Equal("Mainmenu", Player.scene);
	}
}
