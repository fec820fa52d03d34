/*
 * Runs one driving level scene. Start loads sounds, builds the timers and IMGUI dialogs, wires
 * their click events, sets lives by scene index and slides the level title in with iTween. The
 * title animation chains f1 and then f2, which hands control to the car and starts the game timer.
 * From then on, the pause, restart, exit and main-menu handlers route through PauseGame,
 * ResumeGame and StopGameObjects, which message the selected car's Rotation and CarController.
 * SetGameOverWithCrash ends the run as a crash, a win or time up: it scores the run, writes
 * results to PlayerPrefs and enables a world-space dialogue whose buttons Update picks with a
 * raycast.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;

using ChartboostSDK;

public class GamePlayScript : MonoBehaviour
{
    public GameObject fuelbar;
    /// <summary>
    /// Static, so its value carries over between scene loads. Start resets it only for scenes 9 to
    /// 23 (5 lives, or 3 above scene 13), and DecreaseLife changes it only in that range.
    /// </summary>
    public static int life = 5;
    public GameGUI gameGUI;

	float ti;
    /// <summary>
    /// Cloned in Start from the GameTimer template with a duration of 250. It is paused, resumed
    /// and read for elapsed seconds at game over.
    /// </summary>
    GameTimer gameTimer;

    /// <summary>
    /// Template objects built in Start and then deactivated. CreateTimer and CreateGameTimer clone
    /// them, and lifebar.Animate receives prefab_timer.
    /// </summary>
    GameObject prefab_timer;
    GameObject prefab_game_timer;

    GUISkin skin_font;

    /// <summary>
    /// These are static like life, so they outlive a scene load until ResetGame clears them during
    /// Start.
    /// </summary>
    public static bool isGameOver;
    public static bool isGamePaused;
    public static bool isCrashed;

    /// <summary>
    /// The vehicle being driven. Start finds the object named Car, and SetTruck or nextCar replace
    /// it. Every Pause and isGameStarted message goes to this object.
    /// </summary>
    public static GameObject selectedCar;
	public Camera MainCamera;
    public Camera TrailerCamera;
    SmoothFollow smoothFollowScript;
    Boat boat;
    ArrayList cars_array;

    /// <summary>
    /// Start first reads it from the score key, but ResetGame, called later in Start, replaces it
    /// with the stored cash. CalculateMoney and UnlockCar_Yes_OnClick subtract from it.
    /// </summary>
    int totalcash;
    int totalcoins;
    int highscore;
    /// <summary>
    /// Scene build index. Title textures use level - 3 and per-level arrays use level - 4, so scene
    /// 4 reads array entry 0 and the title l1.
    /// </summary>
    int level;

    /// <summary>
    /// Set only by f2 at the end of the intro, so pause requests before then are ignored.
    /// </summary>
    bool isGameStarted;

    /// <summary>
    /// GUI Dialogs
    /// </summary>
    GamePauseDialog pauseDialog;
    GameOverDialog gameOverDialog;
    ConfirmationExitDialog exitDialog;
    ConfirmationRestartDialog restartDialog;
    UnlockCarDialog unlockCarDialog;
    /// <summary>
    /// Added in Start and set inactive there. OnGUI draws the life count only while it reports
    /// active, and DecreaseLife animates it.
    /// </summary>
    SpritesheetAnimation lifebar;

    Texture2D bg_transparent;


    /// <summary>
    /// Its local x is rescaled in Start to suit the screen's aspect ratio.
    /// </summary>
    public GameObject loading;
    //--------------v 3.0------------

    public GameObject GameOverDialogue;

    /// <summary>
    /// Backgrounds swapped onto GameOverDialogue's sprite for time up, crash and win.
    /// </summary>
    public Sprite timeup;
    public Sprite crashed;
    public Sprite Completed;

    /// <summary>
    /// TextMesh labels on the game-over dialogue that show the score and the elapsed time.
    /// </summary>
    public GameObject Cashshow;
    public GameObject Timeshow;

    /// <summary>
    /// Compared with the object hit by Update's raycast, so they act as the game-over dialogue's
    /// buttons.
    /// </summary>
    public GameObject Mainmenu;
    public GameObject Restart;
    public GameObject Next;


    /// <summary>
    /// The camera whose screen-point ray Update casts to pick those buttons.
    /// </summary>
    public Camera hcamera;
    /// <summary>
    /// Popup animated by CalculateMoney, Disappear and resetScale.
    /// </summary>
    public GameObject deductionMoney;
    /// <summary>
    /// Public, but Start overwrites it with the object named Cube.
    /// </summary>
    public GameObject Cu;

    /// <summary>
    /// Reused by every raycast in Update.
    /// </summary>
    RaycastHit hit;

    //-------------
    int totalCars = 5;

    /// <summary>
    /// Clears the static game flags, reloads cash, zeroes coins and resumes the timer. It
    /// dereferences gameTimer, so Start calls it only after CreateGameTimer.
    /// </summary>
    void ResetGame()
    {
        isGameOver = false;
        isGamePaused = false;
        isCrashed = false;
        totalcash = PlayerPrefs.GetInt("cash", 0);
        totalcoins = 0;
        gameTimer.Resume();
        isGameStarted = false;
    }
	
    [HideInInspector]
    public static bool StopSteer;
    GameObject [] Trailer;
	GameObject selectedtrailer;
    /// <summary>
    /// Static, so Start zeroes it each time a scene loads.
    /// </summary>
    public static int Counter;

    /// <summary>
    /// Punched by iTween when the car crashes.
    /// </summary>
    public Camera Maincam;
    public GameObject trailer;
    public GameObject[] cars;

    /// <summary>
    /// The vehicle that SetTruck makes the driven one.
    /// </summary>
    public GameObject truck;

    AudioClip sound_ignition;
    AudioClip sound_win;
    AudioClip sound_fail;
    AudioClip sound_star;
    AudioClip sound_touch;
    AudioClip sound_crash;
    AudioClip sound_coinMixer;

    /// <summary>
    /// Score computed in SetGameOverWithCrash. A win stores ten times this value as the level's
    /// cash.
    /// </summary>
    int formula;
    int[] Level_BestTime;
    int[] Level_WorstTime;
    int[] CoinDelay_Array;
    Texture2D levelName;

    GameObject coin;
    CoinScript coinScript;

    string selectedTrailername;
    /// <summary>
    /// The order in Start matters: timers first, then dialogs, then ResetGame, which needs
    /// gameTimer, and last the title animation, which starts the f1/f2 chain.
    /// </summary>
    void Start()
    {
        // Visible during play. Each of the three game-over outcomes hides it.
        fuelbar.SetActive(true);
        // Statics keep their values across scene loads, so these counters and flags are reset
        // here.
        Counter = 0;
        loadedCars = 0;
        truckSet = false;
        luggageColl.rotateCam = false;
        level = Application.loadedLevel;
        // The Label object must exist in the scene. Its GUITexture gets Names/l plus (level - 3),
        // so scene 5 loads Names/l2.
        label = GameObject.Find("Label");
        GUITexture lab = (GUITexture)label.GetComponent(typeof(GUITexture));
        lab.texture = (Texture2D)Resources.Load("Names/l" + (level-3), typeof(Texture2D));
		// Each table holds 20 entries and is indexed by loadedLevel - 4, so scenes 4 to 23 have
		// data.
		Level_BestTime = new int[]{15,18,20,23,18,18,25,20,26,19,34,42,30,42,42,32,23,28,44,34};
		Level_WorstTime = new int[]{30,30,30,120,60,30,50,50,55,35,50,50,60,120,120,120,60,60,120,120};
		CoinDelay_Array = new int[]{10,10,10,10,10,17,20,17,18,15,23,21,20,21,30,35,18,20,27,27};
		levelName = (Texture2D)Resources.Load("Names/l" + (level-3), typeof(Texture2D));
		
	
        Screen.orientation = ScreenOrientation.LandscapeLeft;

        PlayerPrefs.SetFloat("gametime", 2000.0f);
        
		sound_ignition = (AudioClip)Resources.Load("Sounds/car1", typeof(AudioClip));
		sound_win = (AudioClip)Resources.Load("Sounds/win", typeof(AudioClip));
		sound_fail = (AudioClip)Resources.Load("Sounds/fail", typeof(AudioClip));
		sound_star = (AudioClip)Resources.Load("Sounds/star", typeof(AudioClip));
		sound_touch = (AudioClip)Resources.Load("Sounds/click", typeof(AudioClip));
		sound_crash = (AudioClip)Resources.Load("Sounds/crash", typeof(AudioClip));
		sound_coinMixer = (AudioClip)Resources.Load("Sounds/coins_mixdown5", typeof(AudioClip));

        // The controller messages in f1, f2 and StopGameObjects all need this lookup to find the
        // car.
        selectedCar = GameObject.Find("Car");

        Cu = GameObject.Find("Cube");

		// Gives audio.PlayOneShot a source on this object, with linear distance falloff.
		gameObject.AddComponent(typeof(AudioSource));
		transform.GetComponent<AudioSource>().rolloffMode = AudioRolloffMode.Linear;

        cars_array = new ArrayList();
        totalcash = PlayerPrefs.GetInt("score",0);
        totalcoins = 0;

		PlayerPrefs.SetInt("car1", 1);
        
		// Components are added by type name. CreateGameTimer clones the GameTimer template while
		// it is still active, so the clone runs; the templates are deactivated afterwards and do
		// not.
		prefab_timer = new GameObject("Timer");
        prefab_timer.AddComponent("Timer");

        prefab_game_timer = new GameObject("GameTimer");
        prefab_game_timer.AddComponent("GameTimer");
        gameTimer = CreateGameTimer(250);

        prefab_game_timer.SetActive(false);
		prefab_timer.SetActive(false);


        /// <summary>
        /// GUI Initialization
        /// </summary>
        gameGUI = new GameGUI();
        // Escape in Update calls the same handler as this GUI pause click.
        gameGUI.MainMenu_Button_Pause_OnClick += new GameGUI.OnClickEvent(MainMenu_Button_Pause_OnClick);

        gameOverDialog = new GameOverDialog();

        // The game-over and pause dialogs share the restart and main-menu handlers.
        gameOverDialog.Button_Restart_OnClick += new GameOverDialog.OnClickEvent(Button_Restart_OnClick);
        gameOverDialog.Button_MainMenu_OnClick += new GameOverDialog.OnClickEvent(Button_MainMenu_OnClick);
        gameOverDialog.Button_Next_OnClick += new GameOverDialog.OnClickEvent(Button_Next_OnClick);
        gameOverDialog.Audio_Star += new GameOverDialog.OnClickEvent(Audio_Star);

        pauseDialog = new GamePauseDialog();
        pauseDialog.Button_Restart_OnClick += new GamePauseDialog.OnClickEvent(Button_Restart_OnClick);
        pauseDialog.Button_Resume_OnClick += new GamePauseDialog.OnClickEvent(Button_Resume_OnClick);
        pauseDialog.Button_MainMenu_OnClick += new GamePauseDialog.OnClickEvent(Button_MainMenu_OnClick);

        // The exit and restart confirmations both fall back to the pause dialog when No is
        // pressed.
        exitDialog = new ConfirmationExitDialog();
        exitDialog.Exit_Button_Yes_OnClick += new ConfirmationExitDialog.OnClickEvent(Exit_Button_Yes_OnClick);
        exitDialog.Exit_Button_No_OnClick += new ConfirmationExitDialog.OnClickEvent(Exit_Button_No_OnClick);

        restartDialog = new ConfirmationRestartDialog();
        restartDialog.Restart_Button_Yes_OnClick += new ConfirmationRestartDialog.OnClickEvent(Restart_Button_Yes_OnClick);
        restartDialog.Restart_Button_No_OnClick += new ConfirmationRestartDialog.OnClickEvent(Restart_Button_No_OnClick);

        // Added by type name and then fetched, so lifebar refers to the component on this object.
        gameObject.AddComponent("SpritesheetAnimation");
        lifebar = (SpritesheetAnimation)gameObject.GetComponent("SpritesheetAnimation");
        lifebar.SetActive(false);

        // LifeBar
        if (level > 8 && level <= 23)
        {
            // Scenes 9 to 13 get 5 lives and scenes 14 to 23 get 3. Any other scene keeps whatever
            // static value was left.
            life = 5;
            if (level > 13)
            {
                life = 3;
            }
        }

        /// <summary>
        /// Resource Images
        /// </summary>
        bg_transparent = (Texture2D)Resources.Load("bg_transparent", typeof(Texture2D));
        

        /// <summary>
        /// GUISkins
        /// </summary>
        skin_font = (GUISkin)Resources.Load("GUISkins/Game Play/Button_Menu", typeof(GUISkin));


        // Runs after CreateGameTimer, because ResetGame resumes gameTimer.
        ResetGame();
			
        /// <summary>
        /// LevelLoad Animation
        /// </summary>
		transform.tag = "GamePlay";
		
        // Slides the title to x = Utils.getX(0.2f). When it arrives, iTween calls f1 on this
        // object, which starts the intro chain.
        iTween.MoveTo(label, iTween.Hash("x", Utils.getX(0.2f), "easetype", "easeInOutBack", "loopType", "none", "oncomplete", "f1", "oncompletetarget", gameObject));
		
		skin_font.label.fontSize = (int)Utils.getY(20);
		
		// Scales x by 480/800 and by the aspect ratio. For x = 100 on a 1280x720 screen: 100 * 0.6
		// * 1.778 = 106.7.
		float x1 = loading.transform.localPosition.x * 480 / 800.0f * Screen.width / Screen.height; 
		
		loading.transform.localPosition = new Vector3(x1, loading.transform.localPosition.y, loading.transform.localPosition.z);

        // Unity Ads is initialised only on Android, with test mode off.
        if (Application.platform == RuntimePlatform.Android)
        {
            Advertisement.Initialize(AdNetworkID_Android.UnityAdsID, false);
        }
	}

	GameObject label;
    GameObject car;
    public GameObject[] trucks;
    public static bool truckSet;
    public static int loadedCars;
    /// <summary>
    /// Makes truck the driven vehicle, enables it and starts its controller. It then parents this
    /// object to the truck at its position, so this object moves with it.
    /// </summary>
    public void SetTruck()
    {
        selectedCar = truck;
        
        truckSet = true;
        selectedCar.SetActive(true);
        selectedCar.GetComponent("CarController").SendMessage("isGameStarted", true);
        transform.position = selectedCar.transform.position;
        transform.parent = selectedCar.transform;
    }
    /// <summary>
    /// Switches control to the object now named Car: its rigidbody becomes dynamic, its controller
    /// starts and the follow camera targets it at height 1.
    /// </summary>
    public void nextCar()
    {

        car = GameObject.Find("Car");
        selectedCar = car;
        selectedCar.rigidbody.isKinematic = false;
        selectedCar.GetComponent("CarController").SendMessage("isGameStarted", true);
        Debug.Log(selectedCar.name);
        MainCamera.gameObject.GetComponent<SmoothFollow>().SetTarget(selectedCar.transform);
        MainCamera.gameObject.GetComponent<SmoothFollow>().height = 1.0f;
        CarController.gearAnimation();
    }
    /// <summary>
    /// Starts at 0. setCam chooses the near camera when it is below 5.
    /// </summary>
    float distt = 0f;
    /// <summary>
    /// Changes the follow camera only while no truck is set: distance 5 and height 3 when distt is
    /// below 5, otherwise distance 6 and height 2.6.
    /// </summary>
    public void setCam()
    {
        if (distt < 5.0f && !truckSet)
        {
            MainCamera.gameObject.GetComponent<SmoothFollow>().distance = 5f;
            MainCamera.gameObject.GetComponent<SmoothFollow>().height = 3f;
        }
        else if (!truckSet)
        {
            MainCamera.gameObject.GetComponent<SmoothFollow>().distance = 6f;
            MainCamera.gameObject.GetComponent<SmoothFollow>().height = 2.6f;
        }

    }

    // ---------------- Level Animation Title ------------ //
    public void f1()
    {
        // Called by iTween when the title arrives. After a 2 s delay it slides the title on to
        // Utils.getX(2.0f) and then calls f2. Meanwhile the ignition plays, the car's controller
        // stays stopped and the game timer resumes.
        iTween.MoveTo(label, iTween.Hash("x", Utils.getX(2.0f), "easetype", "easeInOutBack", "delay", 2.0f, "oncomplete", "f2", "oncompletetarget", gameObject));
        audio.PlayOneShot(sound_ignition);
        selectedCar.GetComponent("CarController").SendMessage("isGameStarted", false);
				ResumeGame();
    }

    /// <summary>
    /// Last step of the intro: hands control to the car, makes its rigidbody dynamic, starts timing
    /// and sets isGameStarted so that pausing becomes possible.
    /// </summary>
    void f2()
    {
        selectedCar.GetComponent("CarController").SendMessage("isGameStarted", true);
				selectedCar.rigidbody.isKinematic = false;
        Rotation.stopsteer = true;
        gameTimer.StartTime();
        isGameStarted = true;
    }

    bool upeerSlopeClosed;
    bool backClosed;

    /// <summary>
    /// Events Callbacks
    /// </summary>
    private IEnumerator ShowAdWhenReady()
    {
        
        // Polls once per frame until Unity Ads reports ready, then shows an ad.
        while (!Advertisement.isReady())
        {
            yield return null;
        }
        Advertisement.Show();
    }
    private void Coin_Tick(int coins)
    {
        // Replaces the coin count rather than adding to it.
        totalcoins = coins;
    }

    private void Audio_Star()
    {
        audio.PlayOneShot(sound_star);
    }

    /// <summary>
    /// Lives count only in scenes 9 to 23; elsewhere it returns false. With life 1 it drops to 0,
    /// the lifebar animates and it returns true. With life already 0 there is no decrement, but it
    /// still returns true.
    /// </summary>
    private bool DecreaseLife()
    {

        if (level > 8 && level <= 23)
        {
            if (life > 0)
            {
                life--;
                lifebar.Animate(4, prefab_timer);
            }
            if (life <= 0)
            {
                return true;
            }
        }
        return false;
    }
    #region GameOverDialog
    /// <summary>
    /// Hides the dialog, asks LeadBolt for an interstitial on Android, then loads the next scene
    /// index.
    /// </summary>
    private void Button_Next_OnClick()
    {
        Play_ButtonClickSound();
        gameOverDialog.Hide();
        if (Application.platform == RuntimePlatform.Android)
        {
            LeadBoltWrapper.LoadInterstitial();
        }
        Application.LoadLevel(Application.loadedLevel + 1);
    }
    #endregion

    #region Restart Dialog
    /// <summary>
    /// Unpauses the car, starts the ad coroutine on Android, then reloads the current scene.
    /// </summary>
    private void Button_Restart_OnClick()
    {
        Play_ButtonClickSound();
        StopGameObjects(false);
        if (Application.platform == RuntimePlatform.Android)
        {
            StartCoroutine(ShowAdWhenReady());
        }
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Shows an AdMob interstitial, restores full volume and the steer flag, then reloads the
    /// scene.
    /// </summary>
    private void Restart_Button_Yes_OnClick()
    {
        AdMob.showInterstitial();

        AudioListener.volume = 1.0f;
        Rotation.stopsteer = true;
        Play_ButtonClickSound();
        Application.LoadLevel(Application.loadedLevel);
    }
    /// <summary>
    /// Returns from the restart confirmation to the pause dialog.
    /// </summary>
    private void Restart_Button_No_OnClick()
    {
        Play_ButtonClickSound();
        restartDialog.Hide();
        pauseDialog.Show();
    }
    #endregion

    #region MainMenu Dialog
    /// <summary>
    /// Increments the rateus counter unless it holds -1, which keeps it fixed; for example, 3
    /// becomes 4. It then sets ad_flag to 2, saves and loads scene 0.
    /// </summary>
    private void Button_MainMenu_OnClick()
    {
        Play_ButtonClickSound();

        if (PlayerPrefs.GetInt("rateus", 0) != -1)
        {
            PlayerPrefs.SetInt("rateus", PlayerPrefs.GetInt("rateus", 0) + 1);
        }

        PlayerPrefs.SetInt("ad_flag", 2);
        PlayerPrefs.Save();

        Application.LoadLevel(0);
    }
    #endregion

    #region Resume Dialog
    /// <summary>
    /// Undoes MainMenu_Button_Pause_OnClick: unpauses the car's components and the timer, then
    /// hides the pause dialog.
    /// </summary>
    private void Button_Resume_OnClick()
    {
        Play_ButtonClickSound();
        Rotation.stopsteer = true;

        StopGameObjects(false);
        AudioListener.volume = 1.0f;
        pauseDialog.Hide();
        isGamePaused = false;
        ResumeGame();
    }
    #endregion

    #region MainMenu Pause
    /// <summary>
    /// Does nothing until f2 has run. Otherwise it shows the pause dialog, sets the static paused
    /// flag and pauses both the timer and the car.
    /// </summary>
    private void MainMenu_Button_Pause_OnClick()
    {
        if (isGameStarted)
        {
            AudioListener.volume = 1.0f;
            Rotation.stopsteer = false;
            Play_ButtonClickSound();
            pauseDialog.Show();
            isGamePaused = true;
            PauseGame();
        }
    }
    #endregion

    #region Exit Dialog
    /// <summary>
    /// Same steps as Button_MainMenu_OnClick: bumps rateus unless it is -1, sets ad_flag, saves and
    /// loads scene 0.
    /// </summary>
    private void Exit_Button_Yes_OnClick()
    {
        Play_ButtonClickSound();

        if (PlayerPrefs.GetInt("rateus", 0) != -1)
        {
            PlayerPrefs.SetInt("rateus", PlayerPrefs.GetInt("rateus", 0) + 1);
        }

        PlayerPrefs.SetInt("ad_flag", 2);
        PlayerPrefs.Save();

        Application.LoadLevel(0);
    }

    /// <summary>
    /// Returns from the exit confirmation to the pause dialog.
    /// </summary>
    private void Exit_Button_No_OnClick()
    {
        Play_ButtonClickSound();
        exitDialog.Hide();
        pauseDialog.Show();
    }
    #endregion

    /// <summary>
    /// Stops the timer and then the car. ResumeGame restarts only the timer, so callers unpause the
    /// car with StopGameObjects(false).
    /// </summary>
    private void PauseGame()
    {
        gameTimer.Pause();
        StopGameObjects(true);
    }

    private void ResumeGame()
    {
        gameTimer.Resume();
    }

    /// <summary>
    /// true pauses and false resumes. selectedCar must carry both Rotation and CarController, since
    /// each component receives the message.
    /// </summary>
    private void StopGameObjects(bool stop)
    {
        selectedCar.GetComponent("Rotation").SendMessage("Pause", stop);
        selectedCar.GetComponent("CarController").SendMessage("Pause", stop);
    }

    #region RateUs Dialog
    private void RateUs_Button_Sure_OnClick()
    {
        Play_ButtonClickSound();
    }
    private void Button_Continue_OnClick()
    {
        Play_ButtonClickSound();
    }
    #endregion

    /// <summary>
    /// GameLogic
    /// </summary>
    private IEnumerator wait()
    {
        // Started by the crash branch. After 3 s it puts the crash sprite on the dialogue, shows
        // children 0 and 2 (not Next) and writes the stored Score and time.
        yield return new WaitForSeconds(3);

        Cashshow.SetActive(true);
        GameOverDialogue.transform.GetChild(0).gameObject.SetActive(true);
        GameOverDialogue.transform.GetChild(2).gameObject.SetActive(true);
        GameOverDialogue.GetComponent<SpriteRenderer>().sprite = crashed;
        Cashshow.GetComponent<TextMesh>().text = PlayerPrefs.GetInt("Score").ToString();
        Timeshow.SetActive(true);
        Timeshow.GetComponent<TextMesh>().text = PlayerPrefs.GetString("time");
        
    }


    /// <summary>
    /// Kinds of crash passed to SetGameOverWithCrash.
    /// </summary>
    public enum StateOfCrash
    {
        /// <summary>
        /// Its value 0 matches the crash branch of SetGameOverWithCrash.
        /// </summary>
        WithObstacle = 0
    }

    /// <summary>
    /// val picks the outcome: 0 is a crash, 1 a win and 2 time up. Any other value still shows the
    /// dialogue and stores the time, but sets no result.
    /// </summary>
    public void SetGameOverWithCrash(int val)
    {
        // Turns off the steer flag and shows the dialogue before any result is set.
        Rotation.stopsteer = false;
        GameOverDialogue.SetActive(true);

		// Elapsed seconds are stored as text and as minutes and seconds. For example, 135 s gives
		// "135 sec", mm = 2 and ss = 15.
		int secs = gameTimer.GetElapsedTime();
		PlayerPrefs.SetString("time", secs + " sec");
		PlayerPrefs.SetInt("mm", secs / 60);
		PlayerPrefs.SetInt("ss", secs % 60);
		Handheld.Vibrate();

        // Example for scene 4 finished in 18 s: levelScore = 100 and timeBonus = (30 - 18) / 60 * 100
        // = 20, so formula = 120 + carscore. timeBonus goes negative once the time exceeds the worst
        // time.
        int levelScore = (Application.loadedLevel - 3) * 100;
        // The index must be 0 to 19, so this throws outside scenes 4 to 23. The int cast
        // truncates: 25 s under the worst time gives 41.67, which becomes 41.
        float timeBonus = ((Level_WorstTime[Application.loadedLevel - 4] - secs) / 60.0f) * 100;
        int carScore = PlayerPrefs.GetInt("carscore");
        int[] lifeBonus = { 25, 50, 100, 100, 100, 100 };

        // Scenes 4 to 8 get no life bonus, which matches DecreaseLife tracking lives only from
        // scene 9.
        if (Application.loadedLevel - 4 <= 4)
        {
            formula = levelScore + (int)timeBonus + carScore;
        }
        else
        {
            // Bonus by lives left: 25 for one, 50 for two, 100 for three or more. With no lives
            // left the one-life bonus still applies. lifeBonus covers up to six lives.
            if (life > 0)
                formula = levelScore + (int)timeBonus + lifeBonus[life - 1] + carScore;
            else
                formula = levelScore + (int)timeBonus + lifeBonus[0] + carScore;
        }
		
	// Set by each of the three outcomes, so at most one Chartboost interstitial is requested on
	// Android.
	bool showFlag = false;
		/*************LOSE CHECK*********/

        if (val == (int)StateOfCrash.WithObstacle)
        {
            // Crash: shakes this object, punches the main camera, stops the car and its sounds,
            // zeroes the level's cash and leaves the dialogue contents to wait, which runs 3 s
            // later.
            fuelbar.SetActive(false);

            isCrashed = true;

            audio.PlayOneShot(sound_crash);
            iTween.ShakeRotation(gameObject, iTween.Hash("x", 1f, "y", 0, "time", 0.5f));
            iTween.ShakePosition(gameObject, iTween.Hash("x", 0.1f, "y", 0.1f, "time", 0.5f));
            selectedCar.GetComponent("CarController").SendMessage("isGameStarted", false);
            iTween.PunchPosition(Maincam.gameObject, iTween.Hash("amount", new Vector3(5f, 0f, 5f), "time", 0.5f));
            // Started by name, so it depends on the coroutine method being called wait.
            StartCoroutine("wait");
            selectedCar.GetComponent("CarController").SendMessage("stopAllSounds");
            StopGameObjects(true);
            isCrashed = true;

            isGameOver = true;
            audio.PlayOneShot(sound_fail);
            // For scene 6 this writes 0 to cash_level2.
            PlayerPrefs.SetInt("cash_level" + (Application.loadedLevel - 4), 0);
            PlayerPrefs.Save();
            showFlag = true;
        }
        /*********WIN**********/
        else if (val == 1)
        {
            // Win: stops the car, shows the Completed sprite with children 0 and 2, and records
            // progress and cash.
            fuelbar.SetActive(false);

            StopGameObjects(true);
            selectedCar.GetComponent("CarController").SendMessage("isGameStarted", false);

            GameOverDialogue.GetComponent<SpriteRenderer>().sprite = Completed;
            GameOverDialogue.transform.GetChild(0).gameObject.SetActive(true);
            GameOverDialogue.transform.GetChild(2).gameObject.SetActive(true);

            // Child 1, the Next button, is shown only below scene 23.
            if (Application.loadedLevel < 23)
            {
                GameOverDialogue.transform.GetChild(1).gameObject.SetActive(true);
            }

                // levels holds the highest unlocked level number, with a default of 1. Winning
                // scene 6 (level 3) while levels is 3 or less sets it to 4; replaying an earlier
                // level leaves it alone.
                if (PlayerPrefs.GetInt("levels", 1) <= Application.loadedLevel - 3)
                {                    
                    PlayerPrefs.SetInt("levels", Application.loadedLevel - 3 + 1);                    
                }
                // For formula 120 this stores 1200.
                PlayerPrefs.SetInt("cash_level" + (Application.loadedLevel - 4), formula * 10);
                
            PlayerPrefs.Save();

            isGameOver = true;
            isCrashed = false;


            Cashshow.SetActive(true);
            // ScoreCalculate adds 1000 to the stored Score on every win and displays the new
            // total.
            Cashshow.GetComponent<TextMesh>().text = ScoreCalculate().ToString();
            Timeshow.SetActive(true);
            Timeshow.GetComponent<TextMesh>().text = PlayerPrefs.GetString("time");
            PlayerPrefs.Save();
            showFlag = true;
            audio.PlayOneShot(sound_win);
        }
        /***************TIMEUP*********/
        else if (val == 2)
        {
            // Time up: shows the timeup sprite without Next, zeroes the level's cash and shows the
            // stored Score and time.
            fuelbar.SetActive(false);

            isGameOver = true;
            selectedCar.GetComponent("CarController").SendMessage("isGameStarted", false);

            GameOverDialogue.GetComponent<SpriteRenderer>().sprite = timeup;
            GameOverDialogue.transform.GetChild(0).gameObject.SetActive(true);
            GameOverDialogue.transform.GetChild(2).gameObject.SetActive(true);
            StopGameObjects(true);

            PlayerPrefs.SetInt("cash_level" + (Application.loadedLevel - 4), 0);
            PlayerPrefs.Save();


            audio.PlayOneShot(sound_fail);
            Cashshow.SetActive(true);
            Cashshow.GetComponent<TextMesh>().text = PlayerPrefs.GetInt("Score").ToString();
            Timeshow.SetActive(true);
            Timeshow.GetComponent<TextMesh>().text = PlayerPrefs.GetString("time");

            showFlag = true;
        }
       
        if(showFlag && Application.platform == RuntimePlatform.Android)
        {
            CBExternal.showInterstitial(CBLocation.Default);
            
            showFlag = false;

        }
        
        PlayerPrefs.Save();
    }
    #region Update
    /// <summary>
    /// Each frame it ticks the game-over dialog, handles Escape, then raycasts from hcamera under
    /// the mouse and, on a left press, acts on whichever dialogue button was hit.
    /// </summary>
    void Update()
    {
        if (gameOverDialog.isShown)
        {
            gameOverDialog.Update();
        }

        // Pause menu
        if (!isGameOver && Input.GetKeyDown(KeyCode.Escape))
        {
            // Blocked once the game is over. Before the intro ends, the handler itself ignores the
            // request.
            MainMenu_Button_Pause_OnClick();
        }

        //--------------v 3.0------------

        Ray ray = hcamera.ScreenPointToRay(Input.mousePosition);

        if (Physics.Raycast(ray, out hit))
        {
            if (Input.GetMouseButtonDown(0))
            {
                if (hit.collider.gameObject == Restart)
                {
                    Button_Restart_OnClick();
                }
                 if (hit.collider.gameObject == Mainmenu)
                 {
                    Button_MainMenu_OnClick();
                }
                if (hit.collider.gameObject == Next)
                {
                    Button_Next_OnClick();
                }
            }
        }
    }

    #endregion


    /// <summary>
    /// Create Timer
    /// </summary>
    Timer CreateTimer(int delay_)
    {
        // Clones the Timer template. Once Start has deactivated the template, clones made here
        // start inactive as well.
        GameObject go = (GameObject)Instantiate(prefab_timer, Vector3.zero, Quaternion.identity);
        Timer timer = (Timer)go.GetComponent("Timer");
        timer.SetTimeDuration(delay_);
        return timer;
    }

    /// <summary>
    /// Called in Start while the template is still active, then given its duration.
    /// </summary>
    GameTimer CreateGameTimer(int delay_)
    {
        GameObject go = (GameObject)Instantiate(prefab_game_timer, Vector3.zero, Quaternion.identity);
        GameTimer game_timer = (GameTimer)go.GetComponent("GameTimer");
        game_timer.SetTimeDuration(delay_);
        return game_timer;
    }
	float distttt = 0f;
	/// <summary>
	/// Charges 500 when stored cash exceeds 500 and the car is not parked. Cash of 800 drops to
	/// 300, while exactly 500 is not charged. The popup scales to 0.4 over 0.5 s, Disappear grows
	/// it to 0.6, and resetScale hides it.
	/// </summary>
	public void CalculateMoney(){



		if(PlayerPrefs.GetInt("cash") > 500 && !Detection.carIsParked){
			audio.PlayOneShot(sound_crash);
			deductionMoney.SetActive(true);

			iTween.ScaleTo(deductionMoney.gameObject, iTween.Hash("scale",new Vector3(0.4f,0.4f,0.4f),"time",0.5f,"oncomplete","Disappear","oncompletetarget",this.gameObject));
			totalcash  = totalcash  - 500;
			PlayerPrefs.SetInt("cash",PlayerPrefs.GetInt("cash")-500);
		}



	}
	

    /// <summary>
    /// Final step of the popup chain. It leaves the scale at 0.6, so the next charge animates from
    /// 0.6 down to 0.4.
    /// </summary>
    private void resetScale()
    {
        deductionMoney.SetActive(false);
        
    }

    private void Disappear()
    {
        iTween.ScaleTo(deductionMoney.gameObject, iTween.Hash("scale", new Vector3(0.6f, 0.6f, 0.6f), "time", 0.5f, "oncomplete", "resetScale", "oncompletetarget", this.gameObject));
    }

    #region OnGUI
    /// <summary>
    /// IMGUI pass each frame: GameGUI, the score, the life count while lifebar is active, then each
    /// open dialog over a full-screen transparent backdrop, followed by the unlock and hint panels.
    /// </summary>
    void OnGUI()
    {
        gameGUI.OnGUI();
        GUI.skin = skin_font;
        skin_font.label.normal.textColor = Color.white;
        // Reset every frame from Utils.getX(16), replacing the size set in Start.
        skin_font.label.fontSize = (int)Utils.getX(16);

        // Score
        GUI.Label(new Rect(Utils.getX(40), Utils.getY(85), 200, 100), "" + PlayerPrefs.GetInt("Score", 0));
        // Life
        if (lifebar.IsActive())
        {
            GUI.Label(new Rect(Utils.getX(630), Utils.getY(57), 200, 100), "x " + life);
        }


        // Applies to the dialog drawing that follows.
        GUI.depth = 1;
        // Pause Dialog
        if (pauseDialog.isShown)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
            pauseDialog.OnGUI();
        }
        // Exit Dialog
        if (exitDialog.isShown)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
            exitDialog.OnGUI();
        }
        // Restart Dialog
        if (restartDialog.isShown)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
            restartDialog.OnGUI();
        }
        // Car Unlock Dialog
        if (unlockCarDialog != null)
        {
            // An open confirmation takes precedence. Otherwise showUnlockDialog decides which
            // panel GUI_CarUnlock draws.
            if (unlockCarDialog.isShown)
            {
                unlockCarDialog.OnGUI();
            }
            else if (showUnlockDialog > 0)
            {
                GUI_CarUnlock();
            }
        }
        // Car Hint Dialog
        if (showHintDialog)
        {
            GUI_CarHint();
        }
    }

    /// <summary>
    /// 0 shows no panel, 1 the unlock offer and 2 the use-it panel after buying.
    /// </summary>
    int showUnlockDialog;
    bool showHintDialog = false;

    Texture2D texture_dialog_carUnlock;
    Texture2D texture_dialog_carHint;
    Texture2D texture_Bike;

    
    Texture2D texture_dialog_sureUnlock;

    Texture2D texture_dialog_useit;

    GUISkin button_Ok;
    GUISkin button_Dismiss;
    GUISkin button_UnlockIt;
    GUISkin button_GetIt;
    GUISkin button_UseIt;
    GUISkin button_Later;
    GUISkin skin_font_hint;

    /// <summary>
    /// Price and name of the affordable car, filled by loadCarUnlockDialog from the checkCarUnlock
    /// keys.
    /// </summary>
    int unlockedCash;
    int unlockedCoins;
    string unlockedName;

    #region Car Hint
    /// <summary>
    /// Shows a car hint when the driven car is behind for the level, otherwise pauses and replays
    /// the title slide.
    /// </summary>
    private void LoadHintDialog()
    {
        
        texture_Bike = null;
        skin_font_hint = (GUISkin)Resources.Load("GUISkins/Hint/Skin_Font", typeof(GUISkin));
        skin_font_hint.label.fontSize = (int)Utils.getX(20);

        int lev = Application.loadedLevel - 4;
        // Takes the last character of the car's name as its number, so Car2 gives 2. int.Parse
        // throws if that character is not a digit.
        int selCar = int.Parse(selectedCar.name[selectedCar.name.Length - 1].ToString());
      
        // Branch order matters. Car 1 at lev 7 gets bus2. Car 2 at lev 12, or at lev 18, gets
        // bus3, since the second test wins. Car 3 at lev 18 gets bus4.
        if (selCar < 2 && lev > 4 && lev <= 9)
        {
            texture_Bike = (Texture2D)Resources.Load("Help/bus2", typeof(Texture2D));
            showHintDialog = true;
        }
        else if (selCar < 3 && lev > 9)
        {
            texture_Bike = (Texture2D)Resources.Load("Help/bus3", typeof(Texture2D));
            showHintDialog = true;
        }
        else if (selCar < 4 && lev > 16)
        {
            texture_Bike = (Texture2D)Resources.Load("Help/bus4", typeof(Texture2D));
            showHintDialog = true;
        }
        if (showHintDialog)
        {
            button_Ok = (GUISkin)Resources.Load("GUISkins/Hint/CarHint/Button_Ok", typeof(GUISkin));
            button_GetIt = (GUISkin)Resources.Load("GUISkins/Hint/CarHint/Button_GetIt", typeof(GUISkin));
            texture_dialog_carHint = (Texture2D)Resources.Load("Help/dialog_can_hint", typeof(Texture2D));

            PauseGame();
            // Showing the hint resets this scene's play count.
            PlayerPrefs.SetInt("level_play_count" + level, 0);
        }
        else
        {
            PauseGame();
            // Puts the label back at local x 0.2 and slides it again, so iTween calls f1 once
            // more.
            float startX = 0.2f;
			label.transform.localPosition = new Vector3(startX, label.transform.localPosition.y, label.transform.localPosition.z);
            iTween.MoveTo(label, iTween.Hash("x", Utils.getX(startX), "easetype", "easeInOutBack", "loopType", "none", "oncomplete", "f1", "oncompletetarget", gameObject));
        }
    }
    #endregion

    #region Car Unlock
    /// <summary>
    /// checkCarUnlock receives the stored cash and coins. A non-empty name means a car can be
    /// unlocked, so the assets load and the confirm dialog is created. An empty name skips straight
    /// to the next scene.
    /// </summary>
    private void loadCarUnlockDialog()
    {
        if ((unlockedName = CarSelectionSceneScript.checkCarUnlock(PlayerPrefs.GetInt("cash"), PlayerPrefs.GetInt("coins"))) != string.Empty)
        {
            showUnlockDialog = 1;
            
            texture_dialog_carUnlock = (Texture2D)Resources.Load("Help/dialog_can_unlock", typeof(Texture2D));
            texture_dialog_useit = (Texture2D)Resources.Load("Help/dialog_useit", typeof(Texture2D));

            button_UnlockIt = (GUISkin)Resources.Load("GUISkins/Hint/CarUnlock/Button_UnlockIt", typeof(GUISkin));
            button_Dismiss = (GUISkin)Resources.Load("GUISkins/Hint/CarUnlock/Button_Dismiss", typeof(GUISkin));
            button_UseIt = (GUISkin)Resources.Load("GUISkins/Hint/CarUnlock/Button_UseIt", typeof(GUISkin));
            button_Later = (GUISkin)Resources.Load("GUISkins/Hint/CarUnlock/Button_Later", typeof(GUISkin));

            texture_Bike = (Texture2D)Resources.Load("Help/" + PlayerPrefs.GetString("checkCarUnlock_Name"), typeof(Texture2D));

            unlockedCash = PlayerPrefs.GetInt("checkCarUnlock_Cash");
            unlockedCoins = PlayerPrefs.GetInt("checkCarUnlock_Coins");

            unlockCarDialog = new UnlockCarDialog();
            unlockCarDialog.UnlockCar_Yes_OnClick += new UnlockCarDialog.OnClickEvent(UnlockCar_Yes_OnClick);
            unlockCarDialog.UnlockCar_No_OnClick += new UnlockCarDialog.OnClickEvent(UnlockCar_No_OnClick);
        }
        else
        {
            Application.LoadLevel(Application.loadedLevel + 1);
        }
    }

    /// <summary>
    /// Deducts the price and clamps at zero: cash of 300 against a 500 price stores 0. Marks the
    /// named key and car&lt;n&gt; as unlocked, then switches to panel 2.
    /// </summary>
    public void UnlockCar_Yes_OnClick()
    {
		audio.PlayOneShot(sound_coinMixer);
        PlayerPrefs.SetInt(unlockedName, 1);
        totalcash = totalcash - unlockedCash;
        // totalcoins is this scene's count, zeroed by ResetGame and replaced only by Coin_Tick,
        // not the stored coin total.
        totalcoins = totalcoins - unlockedCoins;
        if (totalcash < 0)
        {
            totalcash = 0;
        }
        PlayerPrefs.SetInt("cash", totalcash);
        if (totalcoins < 0)
        {
            totalcoins = 0;
        }
        PlayerPrefs.SetInt("coins", totalcoins);
        PlayerPrefs.SetInt("car" + PlayerPrefs.GetInt("checkCarUnlock_car"), 1);

        showUnlockDialog = 2;
        PlayerPrefs.Save();
        unlockCarDialog.Hide();
        
    }

    /// <summary>
    /// Leaves showUnlockDialog at 1, so the offer panel is drawn again.
    /// </summary>
    public void UnlockCar_No_OnClick()
    {
        unlockCarDialog.Hide();
        Play_ButtonClickSound();
    }

    /// <summary>
    /// Centres on the carUnlock texture. Screen.width / 2 is integer division, so a width of 1281
    /// gives 640.
    /// </summary>
    private void GUI_CarUnlock()
    {
        /// <summary>
        /// Unlock Car
        /// </summary>
        float x_ = Screen.width / 2 - Utils.getX(texture_dialog_carUnlock.width) / 2;
        float y_ = Screen.height / 2 - Utils.getY(texture_dialog_carUnlock.height) / 2;

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
        if (showUnlockDialog == 1)
        {
            GUI.DrawTexture(new Rect(x_, y_, Utils.getX(texture_dialog_carUnlock.width), Utils.getY(texture_dialog_carUnlock.height)), texture_dialog_carUnlock);
            
            GUI.DrawTexture(new Rect(x_ + Utils.getX(40), y_ + Utils.getY(70), Utils.getX(texture_Bike.width), Utils.getY(texture_Bike.height)), texture_Bike);

            // Dismiss goes on to the next scene, and UnlockIt opens the confirmation dialog.
            GUI.skin = button_Dismiss;
            if (GUI.Button(new Rect(x_ + Utils.getX(230), y_ + Utils.getY(280), Utils.getX(button_Dismiss.button.active.background.width), Utils.getY(button_Dismiss.button.active.background.height)), ""))
            {
                Play_ButtonClickSound();
                Application.LoadLevel(Application.loadedLevel + 1);
            }

            GUI.skin = button_UnlockIt;
            if (GUI.Button(new Rect(x_ + Utils.getX(80), y_ + Utils.getY(280), Utils.getX(button_UnlockIt.button.active.background.width), Utils.getY(button_UnlockIt.button.active.background.height)), ""))
            {
                Play_ButtonClickSound();
                showHintDialog = false;
                unlockCarDialog.Show();
            }

            // Labels with the car's cash and coin price.
            GUI.skin = skin_font_hint;
            GUI.Label(new Rect(x_ + Utils.getX(280), y_ + Utils.getY(100), 200, 100), "" + unlockedCash);
            GUI.Label(new Rect(x_ + Utils.getX(280), y_ + Utils.getY(145), 200, 100), "" + unlockedCoins);
        }
        else if (showUnlockDialog == 2)
        {
            // Panel 2 reuses the offset computed from the carUnlock texture.
            GUI.DrawTexture(new Rect(x_, y_, Utils.getX(texture_dialog_useit.width), Utils.getY(texture_dialog_useit.height)), texture_dialog_useit);
            GUI.skin = button_Dismiss;
            if (GUI.Button(new Rect(x_ + Utils.getX(240), y_ + Utils.getY(270), Utils.getX(button_Dismiss.button.active.background.width), Utils.getY(button_Dismiss.button.active.background.height)), ""))
            {
                Play_ButtonClickSound();
                Application.LoadLevel(Application.loadedLevel + 1);
            }

            GUI.skin = button_UseIt;
            if (GUI.Button(new Rect(x_ + Utils.getX(70), y_ + Utils.getY(270), Utils.getX(button_UnlockIt.button.active.background.width), Utils.getY(button_UnlockIt.button.active.background.height)), ""))
            {
                Play_ButtonClickSound();
                showHintDialog = false;
                Debug.Log(PlayerPrefs.GetInt("checkCarUnlock_car"));
                // Copies the unlocked car's settings from the checkCarUnlock keys into the active
                // car keys, saves and loads the next scene.
                PlayerPrefs.SetString("selected_car", PlayerPrefs.GetString("checkCarUnlock_selected_car"));                
                PlayerPrefs.SetInt("steer", PlayerPrefs.GetInt("checkCarUnlock_steer"));                
                PlayerPrefs.SetInt("engine", PlayerPrefs.GetInt("checkCarUnlock_engine"));
                PlayerPrefs.SetInt("carscore", PlayerPrefs.GetInt("checkCarUnlock_carscore"));
                PlayerPrefs.SetInt("fourwheeldrive", PlayerPrefs.GetInt("checkCarUnlock_fourwheeldrive"));

                PlayerPrefs.Save();
                Application.LoadLevel(Application.loadedLevel + 1);
            }
        }
    }

    /// <summary>
    /// Draws the hint centred on its texture. Ok clears both flags and replays the title slide,
    /// which leads to f1.
    /// </summary>
    private void GUI_CarHint()
    {
        float x_ = Screen.width / 2 - Utils.getX(texture_dialog_carHint.width) / 2;
        float y_ = Screen.height / 2 - Utils.getY(texture_dialog_carHint.height) / 2;

        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bg_transparent);
        GUI.DrawTexture(new Rect(x_, y_, Utils.getX(texture_dialog_carHint.width), Utils.getY(texture_dialog_carHint.height)), texture_dialog_carHint);
        GUI.DrawTexture(new Rect(x_ + Utils.getX(100), y_ + Utils.getY(170), Utils.getX(texture_Bike.width), Utils.getY(texture_Bike.height)), texture_Bike);
        GUI.skin = button_Ok;
        if (GUI.Button(new Rect(Screen.width / 2 - Utils.getX(button_Ok.button.active.background.width)/2, y_ + Utils.getY(240), Utils.getX(button_Ok.button.active.background.width), Utils.getY(button_Ok.button.active.background.height)), ""))
        {
            Play_ButtonClickSound();
            showHintDialog = false;
            showUnlockDialog = 0;
            iTween.MoveTo(label, iTween.Hash("x", Utils.getX(0.2f), "easetype", "easeInOutBack", "loopType", "none", "oncomplete", "f1", "oncompletetarget", gameObject));
        }
    }
    #endregion

    /// <summary>
    /// Adds 1000 to the stored Score and saves it: 0 becomes 1000 and 2500 becomes 3500.
    /// </summary>
    private int ScoreCalculate()
    {
        int score = (PlayerPrefs.GetInt("Score") == 0) ? 1000 : 1000 + PlayerPrefs.GetInt("Score");

        PlayerPrefs.SetInt("Score", score);
        return score;

    }
    #endregion

    /// <summary>
    /// Played through the AudioSource added in Start.
    /// </summary>
    void Play_ButtonClickSound()
    {
        audio.PlayOneShot(sound_touch);
    }
}
