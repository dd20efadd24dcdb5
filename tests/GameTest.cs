using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's scene afresh; the game keeps its state in statics, reset here.
public abstract class GameTest {

	protected readonly PlayerBehaviour player;

	protected GameTest () {
		Engine.Clear();
		PlayerPrefs.DeleteAll();
		Application.isEditor = false;
		AudioListener.pause = false;
		UnityEngine.Random.seed = 1;
		PlayerBehaviour.lifeLoss = PlayerBehaviour.trapReset = false;
		PlayerBehaviour.positionX = 0;
		ScoreController.Score = ScoreController.iscore = 0;
		ScoreController.NewHighScorenotification = false;
		GoogleMobileAdsPlugin.bannerShown = false;
		GoogleMobileAdsPlugin.interstitialsShown = 0;
		player = Program.Build();
		Engine.Frame();
	}

	protected static GameObject Find (string name) { return Engine.objects.First(o => o.name == name); }
	protected static string Text (string name) { return Find(name).GetComponent<GUIText>().text; }
	protected float X { get { return player.transform.position.x; } }

	// Taps the centre of the button that calls method.
	protected static void Tap (string method) {
		Vector3 c = Program.Pixel(Engine.objects.First(o => o.GetComponent<button>() && o.GetComponent<button>().MethodToCall == method).transform.position);
		Program.Tap(c.x, c.y);
	}

	protected static void WaitFor (Func<bool> condition, float seconds) {
		for(int i = (int) (seconds * 60); i > 0 && !condition(); i--) Engine.Frame();
		Assert.True(condition());
	}

	// Plays for the given seconds, or until done, jumping each rock as it comes near.
	protected void Survive (float seconds, Func<bool> done = null) {
		for(int i = (int) (seconds * 60); i > 0 && (done == null || !done()); i--) {
			if(!player.onFly && Engine.objects.Any(o => o.activeSelf && o.name == "rock" && o.transform.position.x - X > 2.2f && o.transform.position.x - X < 3.5f)) {
				Program.Tap(640, 400);
				i--;
			} else {
				Engine.Frame();
			}
		}
	}

	protected void StartAndScore () {
		Tap("StartGame");
		Survive(12, () => ScoreController.Score > 0);
	}
}
