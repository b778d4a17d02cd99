using System.Collections;
using UnityEngine;

public class ActionCoroutines : MonoBehaviour
{

	public enum enPlayItem { cardio, meditation, muscle, virus, game };

	//the play item drawn for the current play
	[HideInInspector]
	public enPlayItem RndPlayItem;

	private PetManager _petManager;
	private Pet _pet;
	private UIManager _uiManager;
	private IndicatorManager _indicatorManager;

	//--start
	//takes the pet, the UI and the indicators from the PetManager on this same object

	//--coroutines
	//each action sets its state, shows its container and changes the pet at once,
	//waits actionTimeSec seconds, then hides it all and leaves the pet idle

	private void Start()
	{
		_petManager = GetComponent<PetManager>();
		_pet = _petManager.pet;
		_uiManager = _petManager.uiManager;
		_indicatorManager = _petManager.indicatorManager;
	}

	public IEnumerator EatingCoroutine(string foodName, int hungerPoints, int weightPoints, int happyPoints, int healthPoints)
	{
		_pet.state = Pet.enState.eating;
		_indicatorManager.foodContainer.SetActive(true);

		_pet.AddHunger(hungerPoints);
		_uiManager.ActiveHungerText(hungerPoints);
		_pet.AddWeight(weightPoints);
		_uiManager.ActiveWeightText(weightPoints);
		// The happy points go to the energy bar.
		_pet.AddEnergy(happyPoints);
		_uiManager.ActiveEnergyText(happyPoints);
		_pet.AddHealth(healthPoints);
		_uiManager.ActiveHealthText(healthPoints);

		// Eating people costs the population the food's hunger points.
		if(foodName == "witness"){
			_pet.AddPopulation(-hungerPoints);
			_uiManager.ActiveWitnessText(-hungerPoints);
		}

		yield return new WaitForSeconds(_pet.actionTimeSec);
		EndAction(_indicatorManager.foodContainer);
	}

	public IEnumerator HealingCoroutine()
	{
		_pet.state = Pet.enState.healing;
		_indicatorManager.healContainer.SetActive(true);

		_pet.sick = 0;
		_pet.AddHealth(20);
		_uiManager.ActiveHealthText(20);
		// TopIndicators only ever switches the sickness indicator on.
		_indicatorManager.sicknessIndicator.SetActive(false);

		yield return new WaitForSeconds(_pet.actionTimeSec);
		EndAction(_indicatorManager.healContainer);
	}

	public IEnumerator CleaningCoroutine()
	{
		_pet.state = Pet.enState.cleaning;
		_indicatorManager.cleanContainer.SetActive(true);

		// LogicScreenElements only switches the poop on, so it is hidden here.
		_pet.poopOnScreen = 0;
		_indicatorManager.poopContainer.SetActive(false);

		yield return new WaitForSeconds(_pet.actionTimeSec);
		EndAction(_indicatorManager.cleanContainer);
	}

	public IEnumerator BathingCoroutine()
	{
		_pet.state = Pet.enState.bathing;
		_indicatorManager.bathContainer.SetActive(true);

		_pet.stinkOnScreen = 0;
		_indicatorManager.stinkContainer.SetActive(false);

		yield return new WaitForSeconds(_pet.actionTimeSec);
		EndAction(_indicatorManager.bathContainer);
	}

	/// <summary>
	/// The item is drawn before the first yield, since the image roulette reads it as soon as Play
	/// returns; two seconds let the roulette stop on it before its activity shows.
	/// </summary>
	public IEnumerator PlayingCoroutine()
	{
		_pet.state = Pet.enState.playing;
		RndPlayItem = (enPlayItem)Random.Range(0, 5);

		yield return new WaitForSeconds(2);

		_indicatorManager.PlayShowActivity(RndPlayItem);
		_pet.AddEnergy(-10);
		_uiManager.ActiveEnergyText(-10);
		_pet.AddWeight(-5);
		_uiManager.ActiveWeightText(-5);

		yield return new WaitForSeconds(_pet.actionTimeSec);
		_indicatorManager.PlayHideActivity();
		EndAction(null);
	}

	/// <summary>
	/// Marks the named bar ("hungerBar", "healthBar" or "energyBar"; "" names none) while PetManager
	/// plays the negative animation.
	/// </summary>
	public IEnumerator NegativeAnswerCoroutine(string barName)
	{
		_pet.state = Pet.enState.negativeAnswer;

		switch (barName)
		{
			case "hungerBar": _uiManager.hungerBarContainer.enabled = true; break;
			case "healthBar": _uiManager.healthBarContainer.enabled = true; break;
			case "energyBar": _uiManager.energyBarContainer.enabled = true; break;
		}

		yield return new WaitForSeconds(_pet.actionTimeSec);
		_uiManager.CleanBarsContainersImages();
		_pet.state = Pet.enState.idle;
	}

	//hides the action's container and texts; back in idle, PetManager plays the mood again
	private void EndAction(GameObject container)
	{
		if(container != null){
			container.SetActive(false);
		}
		_uiManager.CleanTextIndicators();
		_pet.state = Pet.enState.idle;
	}

}
