using System;
using UnityEngine;
using UnityEngine.UI;

public class UIManager : MonoBehaviour {

	public PetManager petManager;

	[HideInInspector]
	public MainGameManager mainGameManger;

	[HideInInspector]
	public LanguageManager language;

	public AdsManager adsManager;

	private Pet _pet;

	public Slider healthSlider, energySlider, hungerSlider, moodSlider;

	public GameObject footerButtons;

	//BUTTONS ON FOOTER

	public Image foodButton, sleepButton, hygieneButton,activityButton, inventoryButton, infoButton, nameButton;

	public GameObject foodContainer, higyeneContainer, activityContainer, playBoxContainer, inventoryContainer, infoContainer;

	//BUTTONS ON INFO CONTAINER

	public Image roguelikeButton, cartButton, achievementsButton, helpButton, populationButton, staticsButton, aboutButton, settingsButton;

	//POPULATION PANEL

	public Text populationNumber;

	public Animator petAndWorldAnimation;

	public Image healthBarContainer,hungerBarContainer,energyBarContainer;

	public GameObject blackBackground;

	//INFO PANEL

	public Text specie, age, stage, weight, favoriteFood;

	//SETTINGS PANEL INPUT

	public InputField nameOnInput;

	public Text petName, placeHolder;

	//TEXT ON BARS

	public Text healthText, energyText, hungerText, weightText, witnessText;

	//PLAY IMAGES

	public Image[] playImages;

	private Pet.enState _lastStateChecked;

	public AudioSource source;

	public AudioClip buttonPressSound, randomPlaySound;

	public Toggle soundsToggle, notificationToggle;

	public GameObject touchElements;

	public bool inHomeScreen = true;

	void Awake(){
		// Runs in Awake, so petManager must already be assigned in the inspector; language must be
		// a component on this same GameObject.
		this.mainGameManger = petManager.mainGameManager;
		this.language = GetComponent<LanguageManager> ();
	}

	// Use this for initialization
	public void Start () {
		this.adsManager = AdsManager.instance;
		// The pet is cached once here; if GameData.instance.pet is later replaced, this screen
		// keeps showing the old one.
		this._pet = GameData.instance.pet;
		// On a first run the start panel replaces the home screen and the footer is hidden.
		if (GameData.instance.isFirstTime) {
			ShowStartGamePanel ();
		}
		// Sound and notification settings are stored as ints, 1 for on and any other value for
		// off.
		if (GameData.instance.areSoundsOn == 1) {
			soundsToggle.isOn = true;
		} else {
			soundsToggle.isOn = false;
		}
		if (GameData.instance.areNotificationsOn == 1) {
			notificationToggle.isOn = true;
		} else {
			notificationToggle.isOn = false;
		}
		// Seeds the last seen state so the first Update does not treat the starting state as a
		// change.
		this._lastStateChecked = _pet.state;
	}

	// Update is called once per frame
	public void Update () {
		// Bars are refreshed every frame rather than on change events.
		this.RefreshUI ();

		// The back key quits only from the home screen; from any panel or menu it returns to the
		// home screen instead, or to a clean screen where the footer is hidden.
		if (Input.GetKeyDown(KeyCode.Escape)) { 
			if (this.inHomeScreen) {
				Application.Quit ();
			} else if (footerButtons.activeSelf) {
				HomeScreen ();
			} else {
				CleanScreen ();
			}
		}

		//Si el pet cambio de estado, comprueba si el ultimo estado es el mismo que el estado actual de ser diferente 
		//significa que el pet cambio de estado
		if (_lastStateChecked != _pet.state) {	
			this._lastStateChecked = _pet.state;
			SetAllToggleButtonInteractable ();
			ChangeSpriteWhenAction ();
		}

		// The population count is only written while its panel is open.
		if (language.populationPanel.activeSelf) {
			populationNumber.text = _pet.population.ToString ();
		}
	}


	public void RefreshUI()
	{
		healthSlider.value = _pet.healthBar;
		energySlider.value = _pet.energyBar;
		hungerSlider.value = _pet.hungerBar;
		// Mood is the integer-style mean of the three bars, e.g. health 90, energy 60, hunger 30
		// gives 60; it is not read from the pet.
		moodSlider.value = (_pet.healthBar + _pet.energyBar + _pet.hungerBar) / 3;
	}

	public void LoadSprite(Image imageP, string spriteName) {
		// A missing resource does not throw here; Resources.Load returns null and the image simply
		// loses its sprite. The catch only covers a null image.
		try {
			imageP.sprite = Resources.Load<Sprite> (spriteName);
		} catch {
			Debug.Log ("Fail load resource");
		}
	}

	/// <summary>
	/// Sirve para inhabilitar todos las ventanas
	/// </summary>
	public void CleanScreen(){
		ClosePanels ();
		CloseContainers ();
		SetToDefaultImageButtonOnContainers ();
		SetToDefaultImageButtonFooter ();
		blackBackground.SetActive (false);
		// Must run after the footer icons are reset, or the sleeping icon would be overwritten by
		// the default one.
		KeepSleepButtonActive ();
		// The banner is only shown from the info menu, so every clean screen hides it.
		adsManager.HideBanner ();
	}

	public void HomeScreen(){
		CleanScreen ();
		inHomeScreen = true;
		touchElements.SetActive (true);
		// Repeats the CleanScreen step so the home screen does not depend on CleanScreen's
		// contents.
		blackBackground.SetActive (false);
		footerButtons.SetActive (true);
	}

	private void ClosePanels(){
		language.startRoguelikePanel.SetActive (false);
		language.achievementsPanel.SetActive (false);
		language.IAPPanel.SetActive (false);
		language.helpPanel.SetActive (false);
		language.populationPanel.SetActive (false);
		language.staticsPanel.SetActive (false);
		language.aboutPanel.SetActive (false);
		language.settingsPanel.SetActive (false);
		language.renameNamePanel.SetActive (false);
		language.deepSleepPanel.SetActive (false);
		language.waitForConnectionPanel.SetActive (false);
		language.purchaseFailedPanel.SetActive (false);
		language.thanksForPurchasePanel.SetActive (false);
	}

	private void CloseContainers(){
		foodContainer.SetActive (false);
		higyeneContainer.SetActive (false);
		activityContainer.SetActive (false);
		playBoxContainer.SetActive (false);
		inventoryContainer.SetActive (false);
		infoContainer.SetActive (false);
	}

	private void SetToDefaultImageButtonOnContainers(){
		LoadSprite (staticsButton, "staticsIcon");
		LoadSprite (aboutButton, "aboutIcon");
		LoadSprite (settingsButton, "settingsIcon");
		LoadSprite (populationButton, "populationIcon");
		LoadSprite (helpButton, "helpIcon");
		LoadSprite (cartButton, "cart");
		LoadSprite (achievementsButton, "achievements");
		LoadSprite (roguelikeButton, "gameIcon");
	}

	private void SetToDefaultImageButtonFooter(){
		LoadSprite (foodButton, "foodIcon");
		LoadSprite (infoButton, "infoIcon");
		LoadSprite (hygieneButton, "hygieneIcon");
		LoadSprite (activityButton, "playIcon");
		LoadSprite (inventoryButton, "inventory");
		LoadSprite (sleepButton, "sleepIcon");
	}

	private void SetToActiveImageButtonFooter(){
		LoadSprite (foodButton, "foodIconInactive");
		LoadSprite (infoButton, "infoIconInactive");
		LoadSprite (hygieneButton, "hygieneIconInactive");
		LoadSprite (activityButton, "playIconInactive");
		LoadSprite (inventoryButton, "inventoryInactive");
		LoadSprite (sleepButton, "sleepIconInactive");
	}

	/// <summary>
	/// Establece la pantalla SIN el pet
	/// </summary>
	private void SetBackgroundPanels(){
		this.ClosePanels ();
		this.SetToDefaultImageButtonOnContainers ();
		// Leaving the home screen makes the back key close panels instead of quitting.
		this.inHomeScreen = false;
		this.touchElements.SetActive (false);
		this.blackBackground.SetActive (true);
	}

	/// <summary>
	/// The sleep action outlasts menu changes, so its icon is reapplied after any reset.
	/// </summary>
	public void KeepSleepButtonActive(){
		if (_pet.state == Pet.enState.sleeping)
			LoadSprite (sleepButton, "sleepIconActive");
	}



	//*******PANELS**********

	public void ShowStartGamePanel(){
		this.SetBackgroundPanels ();
		language.startGamePanel.SetActive (true);
		// Start and game-over panels hide the footer so no other menu can be opened over them.
		footerButtons.SetActive (false);
	}

	public void ShowGameOverPanel(){
		this.SetBackgroundPanels ();
		language.gameOverPanel.SetActive (true);
		footerButtons.SetActive (false);
	}

	public void ShowRogueLikePanel(){
		this.SetBackgroundPanels ();
		LoadSprite (roguelikeButton, "gameIconActive");
		language.startRoguelikePanel.SetActive (true);
	}

	public void ShowAchievementsPanel(){
		this.SetBackgroundPanels ();
		LoadSprite (achievementsButton, "achievementsActive");
		language.achievementsPanel.SetActive (true);
	}

	public void ShowIAPPanel(){
		this.SetBackgroundPanels ();
		LoadSprite (cartButton, "cartActive");
		language.IAPPanel.SetActive (true);
		// Both purchase buttons are hidden first so exactly one of them ends up visible.
		ClearAllButtonsOnIAPPanel ();
		if (GameData.instance.removeAdsWasPurchased) {
			// The button is found from the parent of the already-purchased object in both
			// branches, so that one Button controls purchase state.
			language.alreadyPurchasedButtonAds.GetComponentInParent<Button> ().interactable = false;
			language.alreadyPurchasedButtonAds.SetActive (true);
		} else {
			language.alreadyPurchasedButtonAds.GetComponentInParent<Button> ().interactable = true;
			language.removeAdsButton.SetActive (true);
		}
	}

	public void ShowHelpPanel(){
		this.SetBackgroundPanels ();
		ClosePanels ();
		language.helpPanel.SetActive (true);
		LoadSprite (helpButton, "helpIconActive");
	}

	public void ShowPopulationPanel(){
		this.SetBackgroundPanels ();
		language.populationPanel.SetActive (true);
		LoadSprite (populationButton, "populationIconActive");
		if (_pet.moodState == Pet.enMoodState.angry) {
			petAndWorldAnimation.Play ("eatingWorld");
		} else {
			petAndWorldAnimation.Play ("smilingWorld");
		}
	}

	public void ShowStaticsPanel(){
		// Info text is refreshed before showing, since it is not updated every frame.
		RefreshInfoPanel ();
		SetBackgroundPanels ();
		language.staticsPanel.SetActive (true);
		LoadSprite (staticsButton, "staticsIconActive");
	}

	public void ShowAboutUsPanel(){
		SetBackgroundPanels ();
		LoadSprite (aboutButton, "aboutIconActive");
		language.aboutPanel.SetActive (true);
	}

	public void ShowSettingsPanel(){
		this.SetBackgroundPanels ();
		LoadSprite (settingsButton, "settingsIconActive");
		language.settingsPanel.SetActive (true);
	}

	public void ShowWaitingForConnectionPanel() {
		SetBackgroundPanels ();
		footerButtons.SetActive (false);
		language.waitForConnectionPanel.SetActive (true);
	}

	public void ShowThanksForPurchasePanel() {
		this.SetBackgroundPanels ();
		// Replaces the waiting panel when the purchase result arrives.
		language.waitForConnectionPanel.SetActive (false);
		language.thanksForPurchasePanel.SetActive (true);
	}

	public void ShowPurchaseFailedPanel() {
		this.SetBackgroundPanels ();
		language.waitForConnectionPanel.SetActive (false);
		language.purchaseFailedPanel.SetActive (true);
	}

	public void ShowDeepSleepPanel(){
		// Swaps the statistics panel for the deep-sleep panel without SetBackgroundPanels, so the
		// dark background and footer stay as they are.
		this.PlayPressedButtonSound ();
		language.staticsPanel.SetActive (false);
		language.deepSleepPanel.SetActive (true);
	}

	public void ShowRenamePanel(){
		this.SetBackgroundPanels ();
		ClosePanels ();
		language.renameNamePanel.SetActive (true);
		// The current name goes into the placeholder, so the field starts empty.
		SetActualNameOnInput ();
	}
		
	/// <summary>
	/// Funcion para cerrar el panel de dormir timed
	/// </summary>
	public void CloseDeepSleepPanel(){
		this.PlayPressedButtonSound ();
		language.deepSleepPanel.SetActive (false);
		language.staticsPanel.SetActive (true);
	}



	//**********BUTTONS PRESS******************

	public void CloseButton(){
		this.PlayPressedButtonSound ();
		HomeScreen ();
	}

	public void FoodButtonToggle(){
		PlayPressedButtonSound ();
		// Each toggle closes its own menu if open; otherwise it clears every other menu and panel
		// before opening its own.
		if (foodContainer.activeSelf) {
			foodContainer.SetActive (false);
			LoadSprite (foodButton, "foodIcon");
		} else {
			this.CleanScreen ();
			foodContainer.SetActive (true);
			LoadSprite (foodButton, "foodIconActive");
		}
	}

	public void HygieneButtonToggle(){
		PlayPressedButtonSound ();
		if (higyeneContainer.activeSelf) {
			higyeneContainer.SetActive (false);
			LoadSprite (hygieneButton, "hygieneIcon");
		} else {
			this.CleanScreen ();
			higyeneContainer.SetActive (true);
			LoadSprite (hygieneButton, "hygieneIconActive");
		}
	}

	public void ActivityButtonToggle(){
		PlayPressedButtonSound ();
		if (activityContainer.activeSelf) {
			activityContainer.SetActive (false);
			LoadSprite (activityButton, "playIcon");
		} else {
			this.CleanScreen ();
			activityContainer.SetActive (true);
			LoadSprite (activityButton, "playIconActive");
		}
	}

	public void InventoryButtonToggle(){
		PlayPressedButtonSound ();
		if (inventoryContainer.activeSelf) {
			// Closing inventory returns fully to the home screen because opening it also opened
			// the store panel.
			HomeScreen ();
			inventoryContainer.SetActive (false);
			LoadSprite (inventoryButton, "inventory");
		} else {
			this.CleanScreen ();
			inventoryContainer.SetActive (true);
			LoadSprite (inventoryButton, "inventoryActive");
			// Called after CleanScreen, since CleanScreen would close the store panel again.
			ShowIAPPanel ();
		}
	}

	public void InfoButtonToggle(){
		PlayPressedButtonSound ();
		if (infoContainer.activeSelf) {
			HomeScreen ();
			infoContainer.SetActive (false);
			LoadSprite (infoButton, "infoIcon");
		} else {
			this.CleanScreen ();
			infoContainer.SetActive (true);
			LoadSprite (infoButton, "infoIconActive");
			this.ShowStaticsPanel ();
			// The banner is shown last because CleanScreen above hides it.
			adsManager.ShowBanner ();
		}
	}

	public void SetAllToggleButtonInteractable(){
		
		// While sleeping the buttons are left as they were, so the footer stays usable during
		// sleep.
		if (_pet.state == Pet.enState.sleeping)
			return;
		
		// Buttons are enabled only while idle; any other action locks the whole footer, including
		// rename.
		bool x = false;
		if (_pet.state == Pet.enState.idle) {
			x = true;
		}
		hygieneButton.GetComponent<Button> ().interactable = x;
		foodButton.GetComponent<Button> ().interactable = x;
		activityButton.GetComponent<Button> ().interactable = x;
		sleepButton.GetComponent<Button> ().interactable = x;
		infoButton.GetComponent<Button> ().interactable = x;
		inventoryButton.GetComponent<Button> ().interactable = x;
		nameButton.GetComponent<Button> ().interactable = x;
		if (!x) {
			// A locked footer shows the inactive icon set; ChangeSpriteWhenAction then marks the
			// active action.
			SetToActiveImageButtonFooter ();
		} else {
			SetToDefaultImageButtonFooter ();
		}
	}

	public void OnClickRemoveAdsButton(){
		PlayPressedButtonSound ();
		Soomla.Store.StoreManager.instance.PurchaseProduct ();
	}

	public void OnClickRestorePurchaseButton(){
		PlayPressedButtonSound ();
		Soomla.Store.StoreManager.instance.RestorePurchasedProducts ();
	}

	public void OnClickDeepSleepButton(){
		GameData.instance.EnterDeepSleepMode();
	}

	/// <summary>
	/// Funcion para actualizar el sprite de los botones cuando el pet esta realizando una accion.
	/// </summary>
	public void ChangeSpriteWhenAction () {
		// States not listed leave the icons unchanged.
		switch (_pet.state) {
			case Pet.enState.eating:
				LoadSprite (foodButton, "foodIconActive");
				break;
			case Pet.enState.sleeping:
				LoadSprite (sleepButton, "sleepIconActive");
				break;
			case Pet.enState.cleaning:
				LoadSprite (hygieneButton, "hygieneIconActive");
				break;
			case Pet.enState.playing:
				LoadSprite (activityButton, "playIconActive");
				// The play box is opened here but not closed when playing ends; CleanScreen closes
				// it.
				playBoxContainer.SetActive (true);	//Activate the PlayBox
				break;
			// Healing shares the hygiene button's active icon.
			case Pet.enState.healing:
				LoadSprite (hygieneButton, "hygieneIconActive");
				break;
		}
	}

	/// <summary>
	/// Actualizar la informacion del pet del panel de INFORMACION
	/// </summary>
	public void RefreshInfoPanel(){
		specie.text = "SPECIE: " + _pet.specie.ToString ().ToUpper();
		age.text = "AGE: " + _pet.age.ToString () + " CENTURIES";
		weight.text = "WEIGHT: " + _pet.weight.ToString() + " Tons";
		stage.text = "STAGE: " + _pet.stage.ToString ().ToUpper ();
		// favoriteFood is a string, so a null value would throw here.
		favoriteFood.text = "FAV FOOD: " + _pet.favoriteFood.ToUpper ();
	}

	/// <summary>
	/// Sirve para guardar como nombre del pet el nombre que el usuario escribio en el input nameOnInput.
	/// </summary>
	public void UserInputName() {
		// The raw input text is passed on, even if empty.
		petManager.SetName (nameOnInput.text);
	}

	/// <summary>
	/// Sirve para actualizar el placeholder con el nombre del pet
	/// </summary>
	public void SetActualNameOnInput() {
		placeHolder.text = _pet.namePet;
	}

	/// <summary>
	/// Sirve para actualizar el text del pet en el UI.
	/// </summary>
	public void UpdateName() {
		petName.text = _pet.namePet;
	}

	public void PlayPressedButtonSound(){
		source.PlayOneShot (buttonPressSound);
	}

	/// <summary>
	/// Sirve para mutear el volumen del juego.
	/// </summary>
	public void Mute(){
		// Stores the setting and applies it to the global listener volume in one step: 1 for on, 0
		// for mute.
		AudioListener.volume = GameData.instance.areSoundsOn = soundsToggle.isOn ? 1 : 0;
	}

	/// <summary>
	/// Sirve para activar/descativar las notificaciones.
	/// </summary>
	public void Notifications() {
		GameData.instance.areNotificationsOn = notificationToggle.isOn ? 1 : 0;
	}

	/// <summary>
	/// Sirve para aceptar el cambio de nombre, dale click al boton.
	/// </summary>
	public void OnClickRenameButton () {
		// CloseButton returns to the home screen first; the name is then saved and shown.
		CloseButton ();
		UserInputName ();
		UpdateName ();
	}

	public void OnClickAcceptButtonOnFailedPurchased(){
		// ShowIAPPanel does not bring back the footer that the waiting panel hid, so it is
		// restored here.
		ShowIAPPanel ();
		footerButtons.SetActive (true);
	}

	/// <summary>
	/// Sirve para limpiar los botones del panel IAP.
	/// </summary>
	private void ClearAllButtonsOnIAPPanel(){
		language.removeAdsButton.SetActive (false);
		language.alreadyPurchasedButtonAds.SetActive (false);
	}

	/// <summary>
	/// Desabilitar los contenedores de las barras.
	/// </summary>
	public void CleanBarsContainersImages() {
		hungerBarContainer.enabled = false;
		healthBarContainer.enabled = false;
		energyBarContainer.enabled = false;
	}

	/// <summary>
	/// Limpiar los textos que indican cambios en las barras del pet.
	/// </summary>
	public void CleanTextIndicators(){
		healthText.gameObject.SetActive (false);
		energyText.gameObject.SetActive (false);
		hungerText.gameObject.SetActive (false);
		weightText.gameObject.SetActive (false);
		witnessText.gameObject.SetActive (false);
	}

	/// <summary>
	/// Muestra el text del cambio de peso del pet.
	/// </summary>
	public void ActiveWeightText(int value){
		weightText.gameObject.SetActive (true);
		// Only positive values get a plus sign; negatives already carry a minus, and 0 shows as "0
		// Tons".
		weightText.text = (value > 0) ? "+" + value.ToString () + " Tons" : value.ToString () + " Tons";
	}

	/// <summary>
	/// Muestra el text del cambio de testigos del pet.
	/// </summary>
	public void ActiveWitnessText(int value){
		witnessText.gameObject.SetActive (true);
		// Same sign rule as the weight text: 3 shows "+3 Witness", -2 shows "-2 Witness".
		witnessText.text = (value > 0) ? "+" + value.ToString () + " Witness" : value.ToString () + " Witness";
	}

	/// <summary>
	/// Muestra el text del cambio de la barra de salud del pet.
	/// </summary>
	public void ActiveHealthText(int value){
		healthText.gameObject.SetActive (true);
		// Positive changes get a plus sign, e.g. 5 shows "+5"; zero shows "0".
		healthText.text = (value > 0) ? "+" + value.ToString () : value.ToString ();
	}

	/// <summary>
	/// Muestra el text del cambio de la barra de energia del pet.
	/// </summary>
	public void ActiveEnergyText(int value){
		energyText.gameObject.SetActive (true);
		energyText.text = (value > 0) ? "+" + value.ToString () : value.ToString ();
	}

	/// <summary>
	/// Muestra el text del cambio de la barra de hambre del pet.
	/// </summary>
	public void ActiveHungerText(int value){
		hungerText.gameObject.SetActive (true);
		hungerText.text = (value > 0) ? "+" + value.ToString () : value.ToString ();
	}
}
