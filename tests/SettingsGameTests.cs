using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SettingsGameTests {
	[Fact]
	public void MusicAndSoundStartOnAndHighScoreKeepsTheBest() {
		Player.Start(null);
		var settings = new GameObject("__SettingsGame").AddComponent<SettingsGame>();
		Assert.Equal(1, settings.GetMusicOn());
		Assert.Equal(1, settings.GetSoundOn());
		settings.SetGameScore(300);
		settings.SetGameScore(100);
		Assert.Equal(100, settings.GetGameScore());
		Assert.Equal(300, settings.GetGameHighScore());
	}
}
