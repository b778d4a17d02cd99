/*
 * Stores the pet and the settings in PlayerPrefs and makes up for the time the app spent closed.
 * Awake keeps one instance alive across scenes, loads, and starts the pet's per-second loop unless
 * isFirstTime is set. Save writes the pet's bars, counters and traits plus a timestamp, then runs
 * the live pet forward to schedule Android reminders. Load turns the stored timestamp into elapsed
 * seconds in _totalSecond and replays that span on the pet. Both simulations work on the same Pet
 * and both check the inDeepSleep key, which turns them off.
 */
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class GameData : MonoBehaviour {

	public Pet pet;
	/// <summary>
	/// True only when Load finds no saved timestamp; while it is true the living loop is not
	/// started.
	/// </summary>
	public bool isFirstTime;
	public bool clearPref = false;
	public bool removeAdsWasPurchased;

	[HideInInspector]
	public GoogleAnalyticsV3 googleAnalytics;

	private int _logOffSeconds;
	public DateTime currentDate;
	private DateTime _oldDate;
	/// <summary>
	/// Seconds between the last Save and the latest Load; a save at 10:00:00 loaded at 10:30:00
	/// gives 1800, which RecoveryCuroutineStates replays.
	/// </summary>
	private double _totalSecond;
	public string version = "2.0.3";

	public int areSoundsOn;
	public int areNotificationsOn;
	private int notiId;

	public static GameData instance = null;

	/// <summary>
	/// Both end flags are false only while their simulation runs and are set back to true when it
	/// returns.
	/// </summary>
	public bool hasRecoveryModeEnded = true;

	public bool hasPredictiveCoroutinesEnded = true;

    private void Awake() {

		googleAnalytics = GoogleAnalyticsV3.instance;

	    pet = GetComponent<Pet>(); 

        // Singleton: a duplicate instance destroys its own object and goes no further.
        if (instance == null) {
            instance = this;
        }else if(instance != this) {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);

		// Load runs before WakeUpDeepSleepMode so its recovery still sees inDeepSleep set and does
		// not replay a deep-sleep absence; the flag is cleared only afterwards.
		Load();

		WakeUpDeepSleepMode();

		if(!isFirstTime){
			pet.StartLiving();
		}

		StartGoogleAnalytics();
		SetGoogleAnalyticsScreen("Main Menu");

	}

	private void Start(){
		NotificationsInit();
	}

	private void NotificationsInit(){
		ClearAllNotifications();
		CancelAllNotifications();
	}

	private void OnApplicationQuit(){

		if(PlayerPrefs.GetInt("isInitializeGame") == 1){
			StopGoogleAnalytics();
			Save();
			pet.StopAllPetCoroutines();
		}

	}

	public void OnApplicationPause(bool paused){

		if(paused){
			if(PlayerPrefs.GetInt("isInitializeGame") == 1){
				Save();
				// Stopping the loop matters because resume calls StartLiving again, which would
				// otherwise add a second per-second loop.
				pet.StopAllPetCoroutines();
			}
		}else{
			// On resume, data is reloaded and offline time is simulated before the living loop
			// restarts; as in Awake, a pet that has not hatched yet does not tick.
			Load();
			if(!isFirstTime){
				pet.StartLiving();
			}
		}

	}

    public void Save() {
		if(!clearPref){

		hasPredictiveCoroutinesEnded = false;

		PlayerPrefs.SetInt("areSoundsOn", areSoundsOn);
		PlayerPrefs.SetInt("areNotificationsOn", areNotificationsOn);
		PlayerPrefs.SetString("version",version);

		PlayerPrefs.SetString("namePet", pet.namePet);
		PlayerPrefs.SetInt("hungerBar", pet.hungerBar);
		PlayerPrefs.SetInt("energyBar", pet.energyBar);
		PlayerPrefs.SetInt("healthBar", pet.healthBar);
		PlayerPrefs.SetInt("poopOnScreen", pet.poopOnScreen);
		PlayerPrefs.SetInt("stinkOnScreen", pet.stinkOnScreen);
		PlayerPrefs.SetInt("specie", (int)pet.specie);
		PlayerPrefs.SetInt("stage", (int)pet.stage);
		PlayerPrefs.SetInt("age", pet.age);
		PlayerPrefs.SetFloat("weight", pet.weight);
		PlayerPrefs.SetInt("population", pet.population);
		PlayerPrefs.SetString("favoriteFood", pet.favoriteFood);
		PlayerPrefs.SetInt("sick", pet.sick);
		PlayerPrefs.SetInt("weightAlert", pet.weightAlert);

		PlayerPrefs.SetInt("logOffSeconds", _logOffSeconds);


		PlayerPrefs.SetInt("hungerTimeCounter", pet.hungerTimeCouter);
		PlayerPrefs.SetInt("healthTimeCounter", pet.healthTimeCounter);
		PlayerPrefs.SetInt("energyTimeCounter", pet.energyTimeCounter);
		PlayerPrefs.SetInt("poopOnScreenTimeCounter", pet.poopOnScreenTimeCounter);
		PlayerPrefs.SetInt("stinkOnScreenTimeCounter", pet.stinkOnScreenTimeCounter);
		PlayerPrefs.SetInt("ageTimeCounter", pet.ageTimeCounter);

		// Only sleeping is stored as it is; any other state, dead included, is stored as 0, which
		// Load maps back to idle.
		if(pet.state == Pet.enState.sleeping){
			PlayerPrefs.SetInt("state", (int)pet.state);
		}else{
			PlayerPrefs.SetInt("state", 0);
		}




		// The moment of saving, as DateTime.ToBinary text; Load treats its presence as proof of a
		// save and subtracts it from the current time.
		PlayerPrefs.SetString("timeLapseOff", DateTime.Now.ToBinary().ToString());

		// aqui es para que se guarde el tiempo de las notificaciones aun en los bajones de rendimiento
		try
		{
			// Runs after all keys are written because it advances the in-memory pet by simulated
			// time; the pet keys keep the values written above, and resume reloads them through
			// Load.
			PredictiveCoroutineStates();
			hasPredictiveCoroutinesEnded = true;
		}catch{
			Debug.Log("Horrible things happened!");
			hasPredictiveCoroutinesEnded = true;
		}



		} // End ClearPref
 
    }

    public void Load() {

		CancelAllNotifications();

		if(clearPref){
				Debug.Log("Se borraron lo datos");
				PlayerPrefs.DeleteAll();
			return;
		}

		// A stored timestamp means an earlier save exists; without one this is a first run with
		// both settings on.
		if(PlayerPrefs.GetString("timeLapseOff") != string.Empty){
	
			_logOffSeconds= PlayerPrefs.GetInt("logOffSeconds");
			currentDate = DateTime.Now;

			long binaryDate = Convert.ToInt64(PlayerPrefs.GetString("timeLapseOff"));
			DateTime oldDate = DateTime.FromBinary(binaryDate);
			TimeSpan elapsedTime = currentDate.Subtract(oldDate);

			_totalSecond = elapsedTime.TotalSeconds;


			isFirstTime = false;

			areSoundsOn = PlayerPrefs.GetInt("areSoundsOn", 1);
			areNotificationsOn = PlayerPrefs.GetInt("areNotificationsOn", 1);


			pet.namePet = PlayerPrefs.GetString("namePet");
			pet.hungerBar = PlayerPrefs.GetInt("hungerBar");
			pet.energyBar = PlayerPrefs.GetInt("energyBar");
			pet.healthBar = PlayerPrefs.GetInt("healthBar");
			pet.weight = PlayerPrefs.GetFloat("weight");
			pet.population = PlayerPrefs.GetInt("population");
			pet.age = PlayerPrefs.GetInt("age");
			pet.favoriteFood = PlayerPrefs.GetString("favoriteFood");
			pet.sick = PlayerPrefs.GetInt("sick");
			pet.weightAlert = PlayerPrefs.GetInt("weightAlert");
			pet.poopOnScreen = PlayerPrefs.GetInt("poopOnScreen");
			pet.stinkOnScreen = PlayerPrefs.GetInt("stinkOnScreen");
			pet.specie = (Pet.enSpecie) Enum.ToObject(typeof(Pet.enSpecie), PlayerPrefs.GetInt("specie"));
			pet.stage = (Pet.enStage) Enum.ToObject(typeof(Pet.enStage), PlayerPrefs.GetInt("stage"));
			pet.state = (Pet.enState) Enum.ToObject(typeof(Pet.enState), PlayerPrefs.GetInt("state"));

			pet.hungerTimeCouter = PlayerPrefs.GetInt("hungerTimeCounter");
			pet.healthTimeCounter = PlayerPrefs.GetInt("healthTimeCounter");
			pet.energyTimeCounter = PlayerPrefs.GetInt("energyTimeCounter");
			pet.poopOnScreenTimeCounter = PlayerPrefs.GetInt("poopOnScreenTimeCounter");
			pet.stinkOnScreenTimeCounter = PlayerPrefs.GetInt("stinkOnScreenTimeCounter");
			pet.ageTimeCounter = PlayerPrefs.GetInt("ageTimeCounter");

			RecoveryCuroutineStates();

		}else{
			isFirstTime = true;
			areSoundsOn = 1;
			areNotificationsOn = 1;

		}

		//el 0 es el FoodCanvas
		GameObject.Find("VPContainer").transform.GetChild(0).gameObject.SetActive(true);
		

	}

	public void CreateNotification(string alertAction, string message, int seconds){
		try{
			// Ids count up so CancelAllNotifications can later cancel the whole range 1..notiId;
			// the counter is stored before scheduling.
			notiId = notiId + 1;
			PlayerPrefs.SetInt("notiId", notiId);
			Area730.Notifications.NotificationBuilder builder = new Area730.Notifications.NotificationBuilder(
				notiId, alertAction, message
			);
			// The delay is in milliseconds, so a request of 86400 seconds becomes 86,400,000.
			builder
				.setTicker(alertAction)
				.setDefaults(-1) // -1 = all defaults
				.setAlertOnlyOnce(true)
				.setDelay(seconds*1000)
				.setRepeating(false)
				.setAutoCancel(false)
				.setInterval(0) // 0 = ONLY_ONCE
				.setColor("#85bc71")
			;
		
			Area730.Notifications.AndroidNotifications.scheduleNotification(builder.build());

		}catch(Exception e){
			Debug.Log("Fatal error while setting notifications" + e);
		}
		Debug.Log("Notification: " + alertAction + message + "in " + seconds + "seconds");
	}

	public void ClearAllNotifications(){
		Area730.Notifications.AndroidNotifications.clearAll();
		Debug.Log("Removed All Notifications");
	}

	public void CancelAllNotifications(){
		// Reads the counter from PlayerPrefs, cancels each id from 1 up to it, then resets it to 0
		// so the next CreateNotification issues id 1; a stored 0 cancels nothing.
		notiId = PlayerPrefs.GetInt("notiId");

		if(notiId > 0){
			for (int i = 1; i <= notiId; i++) {
				Area730.Notifications.AndroidNotifications.cancelNotification(i);
			}
			PlayerPrefs.SetInt("notiId", 0);
		}

		Debug.Log("Cacelled All Notifications");
	}

    /// <summary>
    /// Each analytics wrapper catches any exception, including a NullReferenceException when no
    /// GoogleAnalyticsV3 instance exists, so analytics cannot stop Awake or the quit path.
    /// </summary>
    public void StartGoogleAnalytics()
    {
        try
        {
            googleAnalytics.StartSession();
        }
        catch
        {
			Debug.Log("Fatal analytics error");
        }
    }

    public void StopGoogleAnalytics()
    {
        try
        {
            googleAnalytics.StopSession();
        }
        catch
        {
            Debug.Log("Fatal analytics error");
        }
    }

    public void SetGoogleAnalyticsScreen(string screen)
    {
        try
        {
            googleAnalytics.LogScreen(new AppViewHitBuilder().SetScreenName(screen));
        }
        catch
        {
            Debug.Log("Fatal analytics error");
        }
    }

	/// <summary>
	/// Setting inDeepSleep makes the Save run by quitting skip PredictiveCoroutineStates, so the
	/// three reminders at 24, 48 and 71 hours (255600 / 3600 = 71) stay scheduled; the next Load
	/// also skips recovery.
	/// </summary>
	public void EnterDeepSleepMode(){
		PlayerPrefs.SetInt("inDeepSleep", 1);

		CancelAllNotifications();

		if(areNotificationsOn == 1){
			//alerta de 24 horas
			CreateNotification(	"I need you to wake me up!",
								"I’ve been sleeping all day",
								86400);
			//alerta de 48 horas
			CreateNotification(	"I need you to wake me up!",
								"I’ve been sleeping for two days now",
								172800);

			//alerta de 71 horas
			CreateNotification(	"I need you to wake me up!",
								"Do not leave me dreaming forever",
								255600);
		}
		Application.Quit();

	}

	public void WakeUpDeepSleepMode(){
		PlayerPrefs.SetInt("inDeepSleep", 0);
	}

	private int _loopOptimizer = 10;

	public void RecoveryCuroutineStates(){

		if(PlayerPrefs.GetInt("inDeepSleep") == 1){
			return;
		}


		hasRecoveryModeEnded = false;


		// Three days is 259200 seconds; at or beyond that the pet is set dead without any
		// simulation.
		if(_totalSecond >= 3 * 24 * 60 * 60){
			pet.state = Pet.enState.dead;
			hasRecoveryModeEnded = true;
			return;
		}

		// i is compared with a double, so 1805 seconds gives 180.5 and i runs from 0 to 180: 181
		// blocks, or 1810 simulated seconds. Even 0 seconds runs one block.
		for (int i = 0; i <= _totalSecond/_loopOptimizer; i++) {
			pet.LivingLogics(_loopOptimizer);
			if(pet.state == Pet.enState.dead){
				hasRecoveryModeEnded = true;
				return;
			}

			// Caps the replay at 4321 blocks, or 43,210 seconds, so any gap between about 12 hours
			// and three days is cut to that.
			if(i >= 4320){
				break;
			}
		}

		hasRecoveryModeEnded = true;

	}

	public void PredictiveCoroutineStates(){

		// In deep sleep the reminders that EnterDeepSleepMode scheduled are left as they are.
		if(PlayerPrefs.GetInt("inDeepSleep") == 1){
			return;
		}

		CancelAllNotifications();

		// With notifications off, an empty hunger or health bar, or an angry pet, old reminders
		// are cancelled and none are scheduled.
		if(areNotificationsOn == 0 ||
			pet.hungerBar == 0 ||
			pet.healthBar == 0 ||
			pet.moodState == Pet.enMoodState.angry){

			return;
		}


		// totalTime counts the blocks finished before the current one. A condition first met at i
		// = 57 gives a 570-second delay, and one met on the first block fires at once.
		int totalTime = 0;
		bool onceHunger = false;
		bool onceSick = false;

		// Runs up to 4321 ten-second blocks on the live pet. Hunger and sickness reminders fire
		// once each, while an angry mood schedules one reminder and ends the look-ahead.
		for (int i = 0; i <= 4320; i++) {
			pet.LivingLogics(_loopOptimizer);

			if(pet.moodState == Pet.enMoodState.angry){
				CreateNotification(	"Cthulhu is in bad mood!",
									"He's started eating poeple",
									totalTime * _loopOptimizer);
				break;
			}

			if(pet.hungerBar <= 10 && !onceHunger){
				onceHunger = true;
				CreateNotification(	"Cthulhu is hungry!",
									"you should feed him",
									totalTime * _loopOptimizer);
			}

			if(pet.sick == 1 && !onceSick){
				onceSick = true;
				CreateNotification(	"Cthulhu is sick!",
									"He feels bad",
									totalTime * _loopOptimizer);
			}
			totalTime++;
		}

	}


}
