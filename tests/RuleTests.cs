/*
 * Checks game rules end to end: each test taps named objects, waits for `PlayerBehaviour.lifeLoss`
 * or for time to pass, then reads on-screen texts, `PlayerPrefs` and static flags. Tests that
 * score rely on `StartAndScore`, and tests that only lose rely on tapping `StartGame`.
 */
using UnityEngine;
using Xunit;

// The rules the jobs rest on, related cases together.
public class RuleTests : GameTest {

	[Fact]
	public void ABeatenBestIsKeptAndARandomPhraseShown () {
		PlayerPrefs.SetInt("HighScore", 5);
		StartAndScore();
		WaitFor(() => PlayerBehaviour.lifeLoss, 8);
		Engine.Frame();
		// The run did not beat the stored 5, so the stored best stays 5.
		Assert.Equal(5, PlayerPrefs.GetInt("HighScore"));
		Assert.Equal("High Score: 5", Text("highscore"));
		Assert.Equal(Color.white, Find("highscore").GetComponent<GUIText>().font.material.color);
		GameOverController c = Find("phrase").GetComponent<GameOverController>();
		Assert.Contains(Text("phrase"), new[] { c.frase1, c.frase2, c.frase3, c.frase4, c.frase5 });
	}

	[Fact]
	public void ANewHighScoreIsClearedByPlayAgain () {
		StartAndScore();
		WaitFor(() => PlayerBehaviour.lifeLoss, 8);
		// The best is captured after the first run, because the second run after Reset scores
		// nothing.
		int best = ScoreController.Score;
		Tap("Reset");
		WaitFor(() => PlayerBehaviour.lifeLoss, 8);
		Engine.Frame();
		// A score of 0 still shows the first run's high score and picks the fixed no-rocks phrase,
		// not a random one.
		Assert.Equal("Score: 0 // High Score: " + best, Text("gameoverscore"));
		Assert.Equal("Not a single rock?", Text("phrase"));
		Assert.Equal(best, PlayerPrefs.GetInt("HighScore"));
	}

	[Fact]
	public void DeathCountTakesTheSingularForOneOnly () {
		PlayerPrefs.SetInt("deathcount", 1);
		Engine.Frame();
		// Only a count of exactly 1 drops the plural "s".
		Assert.Equal("you failed 1 time", Text("deaths"));
		PlayerPrefs.SetInt("deathcount", 2);
		Engine.Frame();
		Assert.Equal("you failed 2 times", Text("deaths"));
	}

	[Fact]
	public void GameOverButtonsAndResetDoNothingDuringARun () {
		Tap("StartGame");
		Program.Wait(4);
		PlayerBehaviour.pontosPlayer = 3;
		// Moving the player to x = -4 makes any reset visible through X.
		player.transform.position = new Vector3(-4, -2.5f, 0);
		Tap("Reset");
		Tap("OpenLeaderboard");
		Assert.Equal(-4, X);
		Assert.Equal(3, PlayerBehaviour.pontosPlayer);
		Assert.False(PlayerBehaviour.killrocks);
		Assert.False(leaderboardscript.tryedlog);
	}

	[Fact]
	public void ADisabledColliderTakesNoTap () {
		Tap("StartGame");
		WaitFor(() => PlayerBehaviour.lifeLoss, 8);
		// The game is over here, so only the disabled collider can explain an ignored tap.
		Find("leaderboard").GetComponent<BoxCollider>().enabled = false;
		Tap("OpenLeaderboard");
		Assert.False(leaderboardscript.tryedlog);
	}

	[Fact]
	public void DifficultyStopsAtItsMaximumAndRestartsOnGameOver () {
		player.diftime = 1;
		Tap("StartGame");
		Survive(5.5f);
		// Difficulty has reached its cap of level 4 and speed rate 1.75 within 5.5 seconds.
		Assert.Equal(4, player.diflevel);
		Assert.Equal(1.75f, PlayerBehaviour.SpeedRate, 3);
		WaitFor(() => PlayerBehaviour.lifeLoss, 8);
		Assert.Equal(1, PlayerBehaviour.SpeedRate);
	}

	[Fact]
	public void NoAdAfterARunWithoutScore () {
		Tap("StartGame");
		WaitFor(() => PlayerBehaviour.lifeLoss, 8);
		// The extra second gives any delayed ad time to show before the check.
		Program.Wait(1);
		Assert.False(GoogleMobileAdsPlugin.bannerShown);
		Assert.Equal(0, GoogleMobileAdsPlugin.interstitialsShown);
	}
}
