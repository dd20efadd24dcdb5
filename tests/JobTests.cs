using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of shared/JOBS.md, in its order, driven as a player does.
public class JobTests : GameTest {

	[Fact]
	public void StartScreenShowsTitleDeathsAndSignThenTheTitleRisesAway () {
		Transform title = Find("title").transform;
		float y = title.position.y;
		Assert.NotEmpty(Text("title"));
		Assert.Equal("you failed 0 times", Text("deaths"));
		Assert.True(player.sign.activeSelf);
		Tap("StartGame");
		// Tap runs two frames, and over those frames the title must rise by exactly 0.02.
		Assert.Equal(y + 0.02f, title.position.y, 4);
		Program.Wait(2);
		Assert.False(title.gameObject.activeSelf);
	}

	[Fact]
	public void StartButtonStartsARun () {
		// Pixel (640, 144) is the centre of the StartGame sign at world (0, -3): (-3/5 + 1) * 360
		// = 144.
		Program.Tap(640, 144);
		Assert.True(PlayerBehaviour.inGame);
		Assert.Equal("Score: 0", Text("scoreshow"));
		Assert.False(player.sign.activeSelf);
		Assert.True(player.rockSpawner.activeSelf && player.lifespawner.activeSelf);
		Assert.Equal(4, player.muteButton.transform.position.y);
	}

	[Fact]
	public void TapJumpsOnceAndLands () {
		Tap("StartGame");
		// A press away from every button makes the player jump.
		Program.Tap(640, 400);
		Assert.True(player.onFly);
		Assert.True(player.rigidbody2D.velocity.y > 7);
		Program.Wait(0.3f);
		float vy = player.rigidbody2D.velocity.y;
		// A second press in mid-air must not add lift, so the upward speed keeps falling.
		Program.Tap(640, 400);
		Assert.True(player.rigidbody2D.velocity.y < vy);
		Program.Wait(2);
		Assert.False(player.onFly);
		Assert.Equal(-2.5f, player.transform.position.y, 2);
	}

	[Fact]
	public void RocksScrollFromTheSpawnerAndScoreWhenPassed () {
		Tap("StartGame");
		GameObject rock = Find("rock");
		WaitFor(() => rock.activeSelf, 3);
		float x = rock.transform.position.x;
		Assert.True(x > 11.9f);
		Engine.Frame();
		// Rocks move at speed -4 scaled by SpeedRate, over one frame of 1/60 s; at a SpeedRate of
		// 1 that is a step of about 0.067.
		Assert.Equal(x - 4 * PlayerBehaviour.SpeedRate / 60, rock.transform.position.x, 3);
		Survive(6);
		Assert.False(rock.activeSelf);
		Assert.Equal(1, ScoreController.Score);
		Assert.Equal("Score: 1", Text("scoreshow"));
	}

	[Fact]
	public void DifficultyRisesEveryDiftime () {
		Tap("StartGame");
		Survive(10.1f);
		// One diftime of 10 s has passed, adding difrate 0.25 to a base SpeedRate of 1, which
		// gives 1.25 and difficulty level 2.
		Assert.Equal(1.25f, PlayerBehaviour.SpeedRate, 3);
		Assert.Equal(2, player.diflevel);
	}

	[Fact]
	public void LifePickupWaitsThenReturnsThePlayerHigher () {
		Tap("StartGame");
		Survive(7.5f);
		GameObject life = Find("life");
		Assert.Equal(12, life.transform.position.x);
		WaitFor(() => X <= -2.5f, 6);
		Program.Tap(640, 400);
		int points = PlayerBehaviour.pontosPlayer, level = player.diflevel;
		Survive(10, () => !life.activeSelf);
		Assert.False(life.activeSelf);
		Assert.Equal(0, X);
		Assert.True(player.transform.position.y > 0);
		// The range allows for one more rock scored while the player was waiting.
		Assert.InRange(PlayerBehaviour.pontosPlayer, points + 10, points + 11);
		Assert.Equal(level + 1, player.diflevel);
	}

	[Fact]
	public void PushedPastTheEdgeEndsTheRun () {
		Tap("StartGame");
		WaitFor(() => PlayerBehaviour.lifeLoss, 8);
		// One more frame lets the game-over labels and the spawners react to lifeLoss.
		Engine.Frame();
		Assert.False(player.rockSpawner.activeSelf || player.lifespawner.activeSelf);
		Assert.Equal(-13, X);
		Assert.Equal(1, PlayerPrefs.GetInt("deathcount"));
		Assert.Equal("Not a single rock?", Text("phrase"));
		Assert.Equal("Score: 0 // High Score: 0", Text("gameoverscore"));
		Assert.Equal("High Score: 0", Text("highscore"));
		Assert.Equal("leaderboard", Text("leaderboard"));
	}

	[Fact]
	public void BeatingTheBestStoresANewHighScore () {
		StartAndScore();
		WaitFor(() => PlayerBehaviour.lifeLoss, 8);
		Engine.Frame();
		int score = ScoreController.Score;
		Assert.Equal(score, PlayerPrefs.GetInt("HighScore"));
		Assert.Equal("Score: " + score + " // New High Score: " + score, Text("gameoverscore"));
		Assert.Equal("New High Score: " + score, Text("highscore"));
		Assert.Equal(Color.yellow, Find("highscore").GetComponent<GUIText>().font.material.color);
		Assert.Equal(Color.yellow, Find("gameoverscore").GetComponent<GUIText>().font.material.color);
		Assert.Equal("A new record!", Text("phrase"));
	}

	[Fact]
	public void ScoringRunShowsTheBannerAndRollsTheInterstitialOnce () {
		StartAndScore();
		// Reseeding after scoring fixes the random roll that decides whether the interstitial
		// shows.
		UnityEngine.Random.seed = 2;
		WaitFor(() => PlayerBehaviour.lifeLoss, 8);
		Program.Wait(1);
		Assert.True(GoogleMobileAdsPlugin.bannerShown);
		Assert.Equal(1, GoogleMobileAdsPlugin.interstitialsShown);
		// After an interstitial is shown, another one has already been requested.
		Assert.True(GoogleMobileAdsPlugin.interstitialRequested);
		Tap("Reset");
		Assert.False(GoogleMobileAdsPlugin.bannerShown);
	}

	[Fact]
	public void PlayAgainRespawnsClearsRocksAndChangesTheScene () {
		StartAndScore();
		WaitFor(() => PlayerBehaviour.lifeLoss, 8);
		Tap("Reset");
		Assert.Equal(new Vector3(0, -2.5f, 0), player.transform.position);
		Assert.Equal(0, ScoreController.Score);
		Assert.DoesNotContain(Engine.objects, o => o.activeSelf && o.name == "rock");
		Color sky = player._MainCamera.camera.backgroundColor;
		Assert.Contains(sky, new[] { player.cameradia, player.cameranoite, player.camerapordosol });
		WaitFor(() => Find("rock").activeSelf, 3);
	}

	[Fact]
	public void MuteIsSavedAndRememberedAtTheNextStart () {
		Tap("Mute");
		Assert.True(AudioListener.pause);
		Assert.Equal(0, PlayerPrefs.GetInt("muted"));
		Assert.True(player.muteButton.GetComponent<Animator>().GetBool("mutebool"));
		// Clear forgets the objects but keeps PlayerPrefs, so the rebuilt scene's Start reads the
		// saved mute state.
		Engine.Clear();
		AudioListener.pause = false;
		Program.Build();
		Engine.Frame();
		Assert.True(AudioListener.pause);
	}

	[Fact]
	public void EscapeAsksBeforeQuitting () {
		Program.Escape();
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("label \"Are you sure you want to exit the game?\" at (640, 540)", GUI.drawn);
		// GUI buttons are hit in screen pixels with y counted from the bottom. The frames still
		// run while timeScale is 0, so the dialog answers the tap.
		Program.Tap(640, 315);
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(GUI.drawn);
		Program.Escape();
		Program.Tap(640, 405);
		Assert.True(Application.quit);
	}

	[Fact]
	public void LeaderboardAndAchievementsTrySignInAndAskForTheUI () {
		StringWriter log = new StringWriter();
		System.Console.SetOut(log);
		Tap("StartGame");
		WaitFor(() => PlayerBehaviour.lifeLoss, 8);
		Tap("OpenLeaderboard");
		Assert.Equal("leaderboards (need login)", Text("leaderboard"));
		Tap("OpenConquistas");
		System.Console.SetOut(new StreamWriter(System.Console.OpenStandardOutput()) { AutoFlush = true });
		Assert.Contains("leaderboard UI asked for", log.ToString());
		Assert.Contains("achievements UI asked for", log.ToString());
		Tap("Reset");
		WaitFor(() => PlayerBehaviour.lifeLoss, 8);
		Engine.Frame();
		Assert.Equal("leaderboard", Text("leaderboard"));
	}

	[Fact]
	public void CloudsDriftAtTheirOwnSpeedAndHide () {
		CloudBehaviour cloud = Find("cloud").GetComponent<CloudBehaviour>();
		Assert.InRange(cloud.speed, cloud.minspeed, cloud.maxspeed);
		float x = cloud.transform.position.x;
		// With SpeedRate at 2, one second of frames moves the cloud by twice its own speed.
		PlayerBehaviour.SpeedRate = 2;
		Program.Wait(1);
		Assert.Equal(x + 2 * cloud.speed, cloud.transform.position.x, 2);
		WaitFor(() => !cloud.gameObject.activeSelf, 16);
		Assert.InRange(cloud.transform.position.x, -12.1f, -12);
	}

	[Fact]
	public void EditorTogglesActOnlyInTheEditor () {
		PlayerPrefs.SetInt("HighScore", 7);
		Tap("StartGame");
		// Outside the editor, the next frame must ignore all three toggles.
		player.kill = player.pause = player.resetHighScore = true;
		Engine.Frame();
		Assert.Equal(0, X);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(7, PlayerPrefs.GetInt("HighScore"));
		Application.isEditor = true;
		Engine.Frame();
		Assert.Equal(-10, X);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, PlayerPrefs.GetInt("HighScore"));
		// The kill toggle leaves the player at x -10, and one more frame ends the run.
		Engine.Frame();
		Assert.True(PlayerBehaviour.lifeLoss);
	}
}
