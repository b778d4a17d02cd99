/*
 * Shows the pet's state on scene objects every frame: the poop and stink objects, three alert
 * icons with a shared backdrop, and the stage containers. Start reaches the pet through PetManager
 * and MainGameManager, so both must already be set up. The stage layout is redone only when the
 * stage differs from the last one applied. The day or night icon is chosen once from the clock at
 * Start. Play activity visuals are shown and hidden on request.
 */
using System;
using UnityEngine;

public class IndicatorManager : MonoBehaviour
{

	[HideInInspector]
	public PetManager petManager;
	[HideInInspector]
	private Pet _pet;
	[HideInInspector]
	public MainGameManager mainGameManger;

	public GameObject foodContainer;

	public GameObject indicatorContainer;

	public GameObject actionContainer;

	public GameObject playContainer;
	public GameObject playPray;
	public GameObject playDestroyCity;
	public GameObject playSinkBoat;
	public GameObject playNightmare;
	public GameObject playVirus;

	public GameObject healContainer;

	public GameObject poopContainer;

	public GameObject stinkContainer;

	public GameObject cleanContainer;

	public GameObject bathContainer;

	public GameObject weightIndicator;

	public GameObject sicknessIndicator;

	public GameObject peopleIndicator;

	public GameObject babyContainer;

	public GameObject adolescentContainer;

	public GameObject adultContainer;

	//indicadores de dia y noche
	public GameObject sun;
	public GameObject midSun;
	public GameObject moon;
	/// <summary>
	/// Current hour, 0 to 23, set by ChangeIndicatorDayOrNight.
	/// </summary>
	public int theTime;

	// Componentes
	private SpriteRenderer indicatorSprite;

	//variables de control
	private Pet.enStage _lastStageChecked;

	//--start
	//se inializan las variables de control
	//se asigna el indicador de dia o noche
	//se asigna la etapa en la que se encuentra el cthulhu

	//--update
	//Logica  de pantalla que debe de cumplirse cada Update
	//Verifica si la etapa actual cambio y cambia la etapa si es necesario

	private void Start()
	{

		petManager = GetComponent<PetManager>();

		mainGameManger = petManager.mainGameManager;

		_pet = mainGameManger.pet;

		indicatorSprite = indicatorContainer.GetComponent<SpriteRenderer>();


		ChangeIndicatorDayOrNight();
		ChangeStage();
		// Storing the stage after ChangeStage lets Update skip the layout until the stage changes.
		_lastStageChecked = _pet.stage;

	}

	void Update()
	{

		LogicScreenElements();

		if(_lastStageChecked != _pet.stage){
			ChangeStage();
			_lastStageChecked = _pet.stage;
		}

	}

	//--LogicScreenElements
	//verifica si las cacas y el listerine estan activos, sino activarlos
	public void LogicScreenElements()
	{
		// Only turns these on. HideAllObjectsOnScreen turns them off, but this runs again on the
		// next frame, so they come back while the pet flags stay 1.
		if(_pet.poopOnScreen == 1 && !poopContainer.activeSelf)
			poopContainer.SetActive(true);

		if(_pet.stinkOnScreen == 1 && !stinkContainer.activeSelf)
			stinkContainer.SetActive(true);

		TopIndicators();
	}

	public void TopIndicators()
	{

		// No alert icon changes until MainGameManager reports it is initialized.
		if(!mainGameManger.isInitialize)
			return;

		// Sickness is only shown here, never hidden, unlike the weight and population icons.
		if(_pet.sick == 1 && !sicknessIndicator.activeSelf)
			sicknessIndicator.SetActive(true);

		if(_pet.weightAlert == 1 && !weightIndicator.activeSelf)
			weightIndicator.SetActive(true);
		else if(_pet.weightAlert == 0 && weightIndicator.activeSelf)
			weightIndicator.SetActive(false);

		if(_pet.populationAlert == 1 && !peopleIndicator.activeSelf)
			peopleIndicator.SetActive(true);
		else if(_pet.populationAlert == 0 && peopleIndicator.activeSelf)
			peopleIndicator.SetActive(false);


		// The two checks are complements, so the backdrop sprite is on exactly when at least one
		// of the three icons is active.
		if(sicknessIndicator.activeSelf  || peopleIndicator.activeSelf  || weightIndicator.activeSelf ){
			if(indicatorSprite.enabled == false){
				indicatorSprite.enabled = true;
			}
		}


		if(!sicknessIndicator.activeSelf  && !peopleIndicator.activeSelf  && !weightIndicator.activeSelf ){
			if(indicatorSprite.enabled == true){
				indicatorSprite.enabled = false;
			}
		}
	}

	public void HideAllObjectsOnScreen(){
		poopContainer.SetActive(false);
		stinkContainer.SetActive(false);

		petManager.uiManager.footerButtons.SetActive(false);

		petManager.uiManager.CleanScreen();

		indicatorSprite.enabled = false;
		sicknessIndicator.SetActive(false);
		peopleIndicator.SetActive(false);
		weightIndicator.SetActive(false);
	}

	public void PlayShowActivity(ActionCoroutines.enPlayItem item){
		
		// Opens the container and one activity object. Objects shown earlier stay active until
		// PlayHideActivity, and an unlisted item shows the container alone.
		playContainer.SetActive(true);

		switch (item)
		{
		case ActionCoroutines.enPlayItem.cardio:
			playDestroyCity.SetActive(true);
			break;

		case ActionCoroutines.enPlayItem.meditation:
			playPray.SetActive(true);
			break;

		case ActionCoroutines.enPlayItem.muscle:
			playSinkBoat.SetActive(true);
			break;

		case ActionCoroutines.enPlayItem.virus:
			playVirus.SetActive(true);
			break;

		case ActionCoroutines.enPlayItem.game:
			playNightmare.SetActive(true);
			break;

		default:
			break;
		}

	}
	public void PlayHideActivity(){
		
		playDestroyCity.SetActive(false);
		playPray.SetActive(false);
		playSinkBoat.SetActive(false);
		playVirus.SetActive(false);
		playNightmare.SetActive(false);

		playContainer.SetActive(false);
	}

	//--ChangeStage
	//verifica cual es la etapa actual y activa los indicadores que correspondan
	public void ChangeStage()
	{
		// Reads the same Pet that _pet holds through MainGameManager. Baby keeps its container at
		// y 7; older stages move it to y 56 and add the other containers one by one.
		switch (GameData.instance.pet.stage)
		{
			case Pet.enStage.Baby:
			babyContainer.transform.localPosition = new Vector3(30,7,0);


			adolescentContainer.SetActive(false);
			adultContainer.SetActive(false);
				break;

			case Pet.enStage.Adolescence:
			babyContainer.transform.localPosition = new Vector3(30,56,0);

			adolescentContainer.SetActive(true);
			adultContainer.SetActive(false);
				break;

			case Pet.enStage.Adulthood:
			babyContainer.transform.localPosition = new Vector3(30, 56, 0);

			adolescentContainer.SetActive(true);
			adultContainer.SetActive(true);
				break;

			default:
				break;
		}

	}

	public void ChangeIndicatorDayOrNight()
	{
		// The hour comes from the two-digit HH text: 00 to 05 and 19 to 23 show the moon, 06 to 07
		// and 18 the mid sun, 08 to 17 the sun. At 18:30 the text reads 18, so the mid sun shows.
		theTime = Int32.Parse(DateTime.Now.ToString("HH"));
		if(theTime >= 0 && theTime < 6) {
			// Each branch first hides all three icons, so only one stays on.
			DisableDayOrNightObj();
			moon.SetActive(true);
		} else if(theTime >= 6 && theTime < 8) {
			DisableDayOrNightObj();
			midSun.SetActive(true);
		} else if(theTime >= 8 && theTime < 18) {
			DisableDayOrNightObj();
			sun.SetActive(true);
		} else if(theTime >= 18 && theTime < 19) {
			DisableDayOrNightObj();
			midSun.SetActive(true);
		} else if(theTime >= 19) {
			DisableDayOrNightObj();
			moon.SetActive(true);
		}


	}

	public void DisableDayOrNightObj()
	{
		midSun.SetActive(false);
		sun.SetActive(false);
		moon.SetActive(false);
	}




}
