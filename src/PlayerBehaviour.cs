/*
 * Drives the player and the whole game loop through static flags that the display, obstacle and
 * button scripts read. StartGame sets inGame, and each Update works out lifeLoss from the player's
 * x. The first alive frame starts the spawners and the difficulty timer, and the first dead frame
 * runs the game-over steps. Reset returns the player to spawn and clears the per-run latches so
 * the cycle can repeat. The same flow handles jumping via a click latched in Update and consumed
 * in FixedUpdate, and it also manages ads, the exit dialog, the mute preference and a random scene
 * change on each reset.
 */
using UnityEngine;

public class PlayerBehaviour : MonoBehaviour {

	public Transform mesh;
	private Animator animationPlayer;
	public bool onFly;
	public int jumpForce;
	Vector2 aspect;
	
	/// <summary>
	/// Shared death flag, recomputed each in-game frame from the player's x. The display scripts
	/// show or blank their text from it.
	/// </summary>
	public static bool lifeLoss;
	/// <summary>
	/// Inspector mirror of lifeLoss, copied at the end of each Update.
	/// </summary>
	public bool lifeLOSS;
	public static bool inGame;
	public static bool trapReset;
	public static bool scoreReset;
	public bool pause;
	public static bool animChooser;
	public bool kill;
	public bool resetHighScore;
	public bool MudarCenario;
	
	public static bool killrocks;
	
	public int ROCKALIVE;
	
	public bool isLifeEnabled;
	
	public static float spawnX;
	public static float spawnY;
	
	/// <summary>
	/// Global speed multiplier applied by clouds and obstacles. It grows with difficulty and life
	/// pickups and is restored to its starting value on death.
	/// </summary>
	public static float SpeedRate;
	public int cenario;
	
	public bool isDifEnabled;
	public int diflevel;
	public int maxdiflevel;
	public float diftime;
	public float difrate;
	
	public float timetoreset;
	private Vector3 btJointPos1;
	private Vector3 btJointPos2;
	/// <summary>
	/// Y position used for the mute button while not in a run.
	/// </summary>
	public float numeroJointPos2;
	
	/// <summary>
	/// Seeds SpeedRate at Start. After that, Update overwrites it from SpeedRate every frame, so
	/// editing it during play has no effect.
	/// </summary>
	public float SpeedRateEditor;
	private float startspeedrate;
	
	private bool AdActive;
	
	public Vector3 _SkyPositionDay;
	public Vector3 _SkyPositionNoon;
	public Color cameranoite;
	public Color cameradia;
	public Color camerapordosol;
	public Color lightNoon;
	
	public GameObject _MainCamera;
	public GameObject _SunLight;
	public GameObject _Sky;
	public GameObject _LensFlare;
	
	public GameObject playagain;
	public GameObject sign;
	
	private bool click;
	private bool firstplay;
	
	/// <summary>
	/// One-shot latches, 0 until their step has run; Reset sets them back to 0.
	/// </summary>
	private int adWarned;
	private int interstitialRolled;
	private int runStarted;
	private int gameOverDone;
	
	public GameObject leaderboard;
	public GameObject achievements;
	public GameObject muteButton;
	public GameObject rockSpawner;
	public GameObject lifespawner;
	
	private Animator muteanim;
	
	int InterestialDisplayed = 0;

	public static int pontosPlayer;
	
	public GUISkin skin;
	/// <summary>
	/// 1 while the exit dialog is open; OnGUI draws the dialog only then.
	/// </summary>
	int exitDialog = 0;
	
	public static int rockAlive;
	
	public static int dificultlevel;
	
	public static double positionX;
	public static double positionY;

	void Start () {
		muteanim = muteButton.GetComponent<Animator>();
			animationPlayer = mesh.GetComponent<Animator>();
		_MainCamera.camera.aspect = 1.7f;
		
		// Base font sizes are authored for a 1280-wide screen; at 640 wide, a size of 30 becomes
		// 15. Buttons and labels share the result.
		int normalizedSize = Screen.width * skin.button.fontSize / 1280;
		skin.button.fontSize = normalizedSize;
		skin.label.fontSize = normalizedSize;
		
		// Two mute-button positions: the authored one, used during a run, and the same x and z at
		// y = numeroJointPos2, used on the start and game-over screens.
		btJointPos1 = muteButton.transform.position;
		muteButton.transform.position = new Vector3(btJointPos1.x, numeroJointPos2, btJointPos1.z);
		btJointPos2 = muteButton.transform.position;
		
		SpeedRate = SpeedRateEditor;
		startspeedrate = SpeedRateEditor;

		// In "muted", 0 means audio paused and 1 means playing. The first launch stores 1.
		if( !PlayerPrefs.HasKey("muted") ) {
			PlayerPrefs.SetInt("muted", 1);
			PlayerPrefs.Save();
		}
		
		if(PlayerPrefs.GetInt("muted") == 0) {
			AudioListener.pause = true;
			muteanim.SetBool("mutebool", true);
		}
		
		if(PlayerPrefs.GetInt("muted") == 1) {
			AudioListener.pause = false;
			muteanim.SetBool("mutebool", false);
		}
		rockSpawner.SetActive(false);
		if(isLifeEnabled == true){
			lifespawner.SetActive(false);
		}
		pause = false;
		inGame = false;
		killrocks = false;
		rigidbody2D.velocity = Vector2.zero;
		// Spawn point is captured here; Reset and the life pickup place the player relative to it.
		spawnX = this.transform.position.x;
		spawnY = this.transform.position.y;
		Debug.Log("spawnX = " + spawnX + " spawnY = " + spawnY);
		InterestialDisplayed = 0;
		pontosPlayer = 0;
		
		adWarned = 0;
		interstitialRolled = 0;
		runStarted = 0;
		gameOverDone = 0;
		diflevel = 1;
		
		GoogleMobileAdsPlugin.CreateBannerView("YOUR_ADMOB_BANNER_AD_UNIT_ID",GoogleMobileAdsPlugin.AdSize.SmartBanner,false);

		// The request flag is true only in the editor.
		if(Application.isEditor){
			GoogleMobileAdsPlugin.RequestBannerAd(true);
		}
		else{
			GoogleMobileAdsPlugin.RequestBannerAd(false);
		}
		
		GoogleMobileAdsPlugin.CreateInterstitial("YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID");

		if(Application.isEditor){
			GoogleMobileAdsPlugin.RequestInterstitial(true);
		}
		else{
			GoogleMobileAdsPlugin.RequestInterstitial(false);
		}
	}
	
	void Update () {
		dificultlevel = diflevel;
		
		// Escape freezes time; OnGUI then offers to quit or resume.
		if( Input.GetKey( KeyCode.Escape ) ) {
			Time.timeScale = 0;
			exitDialog = 1;
		}
		
		if (inGame) {
			animationPlayer.SetBool("callJump",onFly);
			Vector3 pos = transform.position;
			positionX = this.transform.position.x;
			positionY = this.transform.position.y;
			// Death is purely positional. After Over moves the player to x = -13, this keeps
			// lifeLoss true every frame until Reset puts the player back at spawn.
			if (pos.x < -9.5) {
				lifeLoss = true;
			} else {
				
				lifeLoss = false;
			}
			
			if(lifeLoss == false){
				// The click is latched here and consumed in FixedUpdate, where the jump velocity
				// is applied.
				if(Input.GetMouseButtonDown(0)){
					click = true;
				}
				
				// Runs once per run; without runStarted the repeating difficulty invoke would be
				// registered every frame.
				if(runStarted == 0){
					
	// First fires after diftime seconds, then every diftime seconds, until CancelInvoke runs on
	// death.
	if(isDifEnabled == true && diflevel < maxdiflevel){InvokeRepeating("DifficultyIncrease",diftime,diftime);}
					
					sign.SetActive(false);
					muteButton.transform.position = btJointPos1;
					rockSpawner.SetActive(true);
				if(isLifeEnabled == true){
					lifespawner.SetActive(true);
				}
					runStarted = runStarted + 1;
				}
			}
			// gameOverDone makes the game-over steps, including the death count, run once per death.
			if(lifeLoss == true && gameOverDone == 0){
				CancelInvoke();
				sign.SetActive(true);
				rockSpawner.SetActive(false);
				if(isLifeEnabled == true){
					lifespawner.SetActive(false);
				}
				// Difficulty speed-ups are discarded; the next run starts at the initial rate.
				SpeedRate = startspeedrate;
				gameOverDone = gameOverDone + 1;
				Over();
				
			}
			
		}else{
			sign.SetActive(true);
		}
		SpeedRateEditor = SpeedRate;
		// Mute state is reapplied from prefs every frame, so the stored value is what decides the
		// audio.
		if(PlayerPrefs.GetInt("muted") == 0) {
			AudioListener.pause = true;
			muteanim.SetBool("mutebool", true);
		}
		
		if(PlayerPrefs.GetInt("muted") == 1) {
			AudioListener.pause = false;
			muteanim.SetBool("mutebool", false);
		}
		
		ROCKALIVE = rockAlive;
		lifeLOSS = lifeLoss;
		if(Application.isEditor){
		if(kill == true){
			// (-10, 0) is past the -9.5 death line, so the next Update starts the game-over path.
			transform.position = new Vector2 (-10,0);
			kill = false;
		}
		
		if(pause == true){
			pause = false;
			Pause();
		}
			
			if(resetHighScore == true){
				PlayerPrefs.SetInt("HighScore",0);
				resetHighScore = false;
				Debug.Log("Higs Score set to 0");
			}
			
		}
		
		Advertisement();
	}
	void OnGUI(){
		if(exitDialog == 1){
		GUI.skin = skin;
		GUI.Box(new Rect(0,0,Screen.width,Screen.height),string.Empty);
		GUI.Label(new Rect(Screen.width*1/4,Screen.height*1/6,Screen.width*2/4,Screen.height*1/6),"Are you sure you want to exit the game?");
		if(GUI.Button(new Rect(Screen.width/4,Screen.height*3/8,Screen.width/2,Screen.height/8),"Yes")){
			Application.Quit();
		}
		if(GUI.Button(new Rect(Screen.width/4,Screen.height*4/8,Screen.width/2,Screen.height/8),"No")){
			exitDialog = 0;
			Time.timeScale = 1;
		}
	}
	}
		/// <summary>
		/// Each call adds difrate until maxdiflevel. For example, with rate 1, difrate 0.1 and
		/// maxdiflevel 5, the rate reaches 1.4 at level 5. Further invokes do nothing.
		/// </summary>
		void DifficultyIncrease () {
		if(diflevel < maxdiflevel && isDifEnabled == true){
			SpeedRate = SpeedRate + difrate;
			diflevel = diflevel + 1;
		}
}

	void FixedUpdate () {
		// onFly can only stay true while it was already true and the vertical velocity is
		// non-zero. Once the velocity reads exactly zero, it clears and remains false until a jump
		// sets it again.
		if (rigidbody2D.velocity.y != 0 && onFly) {
			onFly = true;
		} else {
			onFly = false;
		}
		if(click == true){
			click = false;
			// Jumps are accepted only while grounded, alive and in a run. Otherwise the latched
			// click is simply dropped.
			if (onFly == false && lifeLoss == false && inGame == true) {
				rigidbody2D.velocity = Vector2.zero;
				rigidbody2D.velocity = new Vector2(0,jumpForce);
				onFly = true;
			}
		
		}

	}

	public void StartGame() {
		inGame = true;
		// Starting airborne means no jump is taken until physics first reports zero vertical
		// velocity.
		onFly = true;
		rigidbody2D.velocity = Vector2.zero;
		Debug.Log("Game Start");
	}
	
	void Advertisement () {
		if(!Application.isEditor){
			if(inGame == true){
				// The banner shows only on the game-over screen after a run that scored. It is
				// hidden otherwise, including before a run starts.
				if(lifeLoss == true && ScoreController.Score > 0){
					GoogleMobileAdsPlugin.ShowBannerView();
					if(interstitialRolled == 0){
						// Random.Range(1, 101) yields 1 to 100, so 56 of 100 rolls show the
						// interstitial. Whether shown or not, the roll happens once per death
						// because of interstitialRolled.
						if(Random.Range(1,101) >= 45){GoogleMobileAdsPlugin.ShowInterstitial();
						InterestialDisplayed += 1;
						// A new interstitial is created and requested right after showing, so one
						// is loading for the next death.
						GoogleMobileAdsPlugin.CreateInterstitial("YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID");
							if(Application.isEditor){
									GoogleMobileAdsPlugin.RequestInterstitial(true);
								}
								else{
									GoogleMobileAdsPlugin.RequestInterstitial(false);
								}
						}
						
						interstitialRolled = interstitialRolled + 1;
					}
				}
				else{
					GoogleMobileAdsPlugin.HideBannerView();
				}
			}
			else{
				GoogleMobileAdsPlugin.HideBannerView();
			}
		}
		else if(adWarned == 0){
			Debug.LogWarning("Ad not activated on this plataform!");
			adWarned = adWarned + 1;
		}
	}
	
	void Over () {
		muteButton.transform.position = btJointPos2;
		Vector3 pos = transform.position;
		// x = -13 is beyond the -9.5 death line, which keeps lifeLoss true until Reset.
		pos.x = -13;
		pos.y = -2;
		transform.position = pos;
		animChooser = true;
		Debug.Log("Game Over!");
		deathcount.deaths = deathcount.deaths + 1;
		// The running death count is persisted immediately.
		PlayerPrefs.SetInt("deathcount",deathcount.deaths);
		PlayerPrefs.Save();
	}
	
	public void OpenConquistas(){
		if(lifeLoss == true){
		Debug.Log("opening achviemen gui if loged");
		// Show is called right after Authenticate without checking its result. A reported failure
		// sets tryedlog, which the leaderboard label uses to show that login is needed.
		Social.localUser.Authenticate ((bool successAUT) => 
	    {
		if(successAUT == false)
		{leaderboardscript.tryedlog = true;
			
		}
	    });
		Social.ShowAchievementsUI();
		}
	}
	public void OpenLeaderboard(){
		if(lifeLoss == true){
		Debug.Log("opening leaderboard gui if loged");
		Social.localUser.Authenticate ((bool successAUT) => 
	    {
		if(successAUT == false)
		{leaderboardscript.tryedlog = true;

		}
	    });
		Social.ShowLeaderboardUI();
		}
	}
	
	public void Reset () {
		// Acts only on the game-over screen; at other times the call is ignored.
		if(lifeLoss == true){
		Debug.Log("game reseting...");
		if(MudarCenario == true){
		Cenario();
		}
		// Obstacles still on screen disable themselves on their next Update.
		killrocks = true;
		onFly = true;
		trapReset = true;
		scoreReset = true;
		leaderboardscript.tryedlog = false;
		ScoreController.NewHighScorenotification = false;
		click = false;
		diflevel = 1;
		rockAlive = 0;
		pontosPlayer = 0;
		adWarned = 0;
		interstitialRolled = 0;
		runStarted = 0;
		// Clearing the latches lets the next run restart spawners and the difficulty timer, and
		// lets the next death run Over and roll an ad again.
		gameOverDone = 0;
		ScoreController.iscore = 0;
		Vector3 pos = transform.position;
		pos.x = spawnX;
		pos.y = spawnY;
		// Returning to spawn means the next Update's position check keeps lifeLoss false.
		transform.position = pos;
		Debug.Log("spawned");
		lifeLoss = false;}
	}
	void Cenario () {
	// Random.Range(1, 7) gives 1 to 6, and each scene owns two values, so each is picked with
	// chance 1/3.
	cenario = Random.Range(1,7);
	if(cenario == 1 | cenario == 4){
		CenarioNoite();
	}
	if(cenario == 2 | cenario == 5){
		CenarioDia();
	}
	if(cenario == 3 | cenario == 6){
		CenarioPorDoSol();
	}
	}
	void CenarioDia () {
		Debug.Log("**CENARIO** mudando para dia");
		_Sky.transform.position = _SkyPositionDay;
		_MainCamera.camera.backgroundColor = cameradia;
		_SunLight.light.intensity = 0.16f;
		_SunLight.light.color = Color.white;
		SpriteRenderer skyrender = _Sky.GetComponent<SpriteRenderer>();
		skyrender.enabled = true;
		_LensFlare.SetActive(true);
	}
	void CenarioNoite () {
		Debug.Log("**CENARIO** mudando para noite");
		_Sky.transform.position = _SkyPositionDay;
		_MainCamera.camera.backgroundColor = cameranoite;
		_SunLight.light.intensity = 0.13f;
		_SunLight.light.color = Color.white;
		SpriteRenderer skyrender = _Sky.GetComponent<SpriteRenderer>();
		skyrender.enabled = false;
		_LensFlare.SetActive(false);
	}
		void CenarioPorDoSol () {
		Debug.Log("**CENARIO** mudando para por do sol");
		_Sky.transform.position = _SkyPositionNoon;
		_MainCamera.camera.backgroundColor = camerapordosol;
		_SunLight.light.intensity = 0.15f;
		_SunLight.light.color = lightNoon;
		SpriteRenderer skyrender = _Sky.GetComponent<SpriteRenderer>();
		skyrender.enabled = true;
		_LensFlare.SetActive(true);
	}
	void Pause () {
		Debug.Log("starting pause/unpause");
		// Toggles between stopped and normal time; any other scale becomes 0.
		Time.timeScale = Time.timeScale > 0 ?  0 : 1;
		
		
		Debug.Log("paused/unpaused");
	}
	public void Mute() {
		if(!AudioListener.pause) {
			AudioListener.pause = true;
			// Stores 0 for paused audio and 1 for playing, the same encoding Start and Update read
			// back.
			PlayerPrefs.SetInt("muted", 0);
			muteanim.SetBool("mutebool", true);
			PlayerPrefs.Save();
		}
		else {
			AudioListener.pause = false;
			PlayerPrefs.SetInt("muted", 1);
			muteanim.SetBool("mutebool", false);
			PlayerPrefs.Save();
		}
	}
	
	void OnCollisionEnter2D(Collision2D col) {
		// A life pickup sends the player 3 units above spawn and speeds the game like a difficulty
		// step, but without the maxdiflevel cap. It also removes the pickup and awards 10 points.
		if(col.collider.tag == "life" && isLifeEnabled == true){
			Vector3 pos = transform.position;
		pos.x = spawnX;
		pos.y = spawnY + 3;
		transform.position = pos;
			SpeedRate = SpeedRate + difrate;
			diflevel = diflevel + 1;
			col.gameObject.SetActive(false);
			pontosPlayer += 10;
		}
		
	}
	
}
