/*
 * Holds the pet's bars, timers and flags, and LivingLogics moves them forward by a block of
 * seconds. The live coroutine calls it with 1 every second; GameData calls it with 10 to replay
 * time spent away or to look ahead. Each timed rule adds the block to its counter, acts once the
 * counter reaches its period, and resets the counter to 0. Bars change through the Add methods,
 * which clamp them to 0..100.
 */
using System.Collections;
using UnityEngine;


public class Pet : MonoBehaviour
{
	public enum enMoodState {none, exited, happy, sad, angry};
	public enum enState { idle, sleeping, eating, healing, cleaning, bathing, playing, dead, negativeAnswer, touching, none };
	public enum enSpecie { Cthulhu };
	public enum enStage { Baby, Adolescence, Adulthood};

	public int hungerModifier = 1;
	public int energyModifier = 1;
	public int healthModifier = 1;

	public int ageTimeSec = 12 * 60 * 60; // 12 horas
	public int hungerTimeSec = 160; // 160 segundos
	public int healthTimeSec = 160; // 160 segundos
	public int energyTimeSec = 160; // 160 segundos

	public int poopOnScreenTimeSec = 2 * 60 * 60; // cada dos horas
	public int stinkOnScreenTimeSec = 4 * 60 * 60; // cada cuatro horas

	public int ageTimeCounter;
	public int hungerTimeCouter;
	public int healthTimeCounter;
	public int energyTimeCounter;
	public int poopOnScreenTimeCounter;
	public int stinkOnScreenTimeCounter;
	[HideInInspector]
	public int actionTimeSec = 3;

	public int hungerBar;
	public int energyBar;
	public int healthBar;
	public int moodBar;
	public int sick;
	public int weightAlert;
	public int populationAlert;
	public int poopOnScreen;
	public int stinkOnScreen;
	public string favoriteFood;
	public string namePet;
	public int population;
	public int age;
	public float weight;

	public string[] foodsArray = new string[3] {"triton","fish","witness"};

	public enMoodState moodState;
	public enStage stage;
	public enSpecie specie;
	public enState state;


	public IEnumerator InitLivingCoroutines()
	{
		
		while(true)
		{
			LivingLogics(1);
			yield return new WaitForSeconds(1f);
		}
	 
	}

	public void LivingLogics(int blockTime){
		HungerLogic(blockTime);
		HealthLogic(blockTime);
		EnergyLogic(blockTime);
		AgeLogic(blockTime);
		PoopLogic(blockTime);
		// Mood is worked out after the bars and poop change so it sees their new values, and the
		// population step then uses that mood.
		MoodLogic();
		EatPopulationLogic(blockTime);
		StinkLogic(blockTime);
	}

	public void StartLiving(){
		// corutina para procesar el juego cada segundo
		StartCoroutine(InitLivingCoroutines());
	}

	// Logica de las corutinas

	public void HungerLogic(int blockTime){
		
		hungerTimeCouter += blockTime;

		if(hungerTimeCouter >= hungerTimeSec){
			AddHunger(-hungerModifier);
			hungerTimeCouter = 0;
		}
	}


	public void HealthLogic(int blockTime){
		
		healthTimeCounter += blockTime;

		if(healthTimeCounter >= healthTimeSec){
			
			if(state == enState.idle){
				// Health drops only while idle, by one for each active problem. With poop and
				// stink present and no sickness it loses 2 each period; with no problems it loses
				// 0.
				AddHealth(-healthModifier*(stinkOnScreen+poopOnScreen+sick));
			}

			// An empty health bar makes the pet sick in any state, and this method never clears
			// sick.
			if(healthBar == 0){
				sick = 1;
			}

			healthTimeCounter = 0;

		}

	}

	public void EnergyLogic(int blockTime){
			
		energyTimeCounter += blockTime;
		if(energyTimeCounter >= energyTimeSec){

			// Sleeping while starving or sick costs 1 or 2, and restful sleep below 100 gains 8.
			// Being awake costs 1, and rested sleep at 100 changes nothing.
			if(state == enState.sleeping && (hungerBar == 0 || sick == 1)){
				AddEnergy(-energyModifier*(sick+1));
			}else if(state == enState.sleeping && energyBar < 100){
				AddEnergy(energyModifier*8);
	
			}else if(state != enState.sleeping){
				AddEnergy(-energyModifier);
			}
			energyTimeCounter = 0;
		}



	}

	public void AgeLogic(int blockTime){

		ageTimeCounter += blockTime;

		// Every 12 hours age rises by one: 0 to 5 is Baby, 6 to 10 is Adolescence, 11 and up is
		// Adulthood. Going from age 5 to 6 therefore moves the pet into Adolescence.
		if(ageTimeCounter >= ageTimeSec){
			age++;
			if(age <= 5){
				stage = enStage.Baby;
			}else if(age > 5 && age <= 10){
				stage = enStage.Adolescence;
			}else if(age > 10){
				stage = enStage.Adulthood;
			}
			ageTimeCounter = 0;
		}

	}

	public void PoopLogic(int blockTime){

		if(poopOnScreen == 0){

			poopOnScreenTimeCounter += blockTime;

			// After two hours with no poop, poop appears and costs 5 energy. The counter stays at
			// 0 while the poop remains, so the next one comes two hours after poopOnScreen returns
			// to 0.
			if(poopOnScreenTimeCounter >= poopOnScreenTimeSec){
				poopOnScreen = 1;
				poopOnScreenTimeCounter = 0;
				AddEnergy(-5);
			}

		}else{
			poopOnScreenTimeCounter = 0;
		}

	}

	public void StinkLogic(int blockTime){

		if(stinkOnScreen == 0){

			stinkOnScreenTimeCounter += blockTime;

			if(stinkOnScreenTimeCounter >= stinkOnScreenTimeSec){
				stinkOnScreen = 1;
				stinkOnScreenTimeCounter = 0;
			}

		}else{
			stinkOnScreenTimeCounter = 0;
		}

	}

	public void MoodLogic(){
		
		// Integer average: bars of 90, 80 and 70 give 80, which is happy; 30, 30 and 40 give 33,
		// which is angry.
		moodBar = (healthBar + energyBar + hungerBar) / 3;

		if(moodBar >= 85){
			//  85 - 100
			moodState = enMoodState.exited;
		}else if(moodBar >= 60 && moodBar < 85){
			//  60 - 84
			moodState = enMoodState.happy;
		}else if(moodBar >= 50 && moodBar < 65){
			//  50 - 59
			moodState = enMoodState.none;
		}else if(moodBar >= 34 && moodBar < 50){
			//  34 - 49
			moodState = enMoodState.sad;
		}else if(moodBar >= 0 && moodBar < 34){
			//   0 - 33
			moodState = enMoodState.angry;
		}

	}

	public void EatPopulationLogic(int blockTime){
		
		// An angry pet removes one person per simulated second at every stage, and an excited pet
		// adds one. A population of 0 kills the pet whatever its mood.
		if(moodState == enMoodState.angry){
			switch (stage)
			{
				case enStage.Baby:
					AddPopulation(-blockTime);
					break;
				case enStage.Adolescence:
					AddPopulation(-blockTime);
					break;
				case enStage.Adulthood:
					AddPopulation(-blockTime);
					break;
			}
		}else if(moodState == enMoodState.exited){
			AddPopulation(1*blockTime);
		}

		if(population == 0){
			Die();
		}


	}


	/*-------- Logicas estaticas --------*/

	public void AddHealth(int value){
		if(value > 0){
			// The sum is clamped to 0..100, so 95 + 8 gives 100 and 3 - 5 gives 0.
			healthBar = (healthBar + value > 100) ? 100 : healthBar += value;
		}else{
			healthBar = (healthBar + value <= 0) ? 0 : healthBar += value;
		}
	}

	public void AddEnergy(int value){
		if(value > 0){
			energyBar = (energyBar + value > 100) ? 100 : energyBar += value;
		}else{
			energyBar = (energyBar + value <= 0) ? 0 : energyBar += value;
		}
	}

	public void AddHunger(int value){
		if(value > 0){
			hungerBar = (hungerBar + value > 100) ? 100 : hungerBar += value;
		}else{
			hungerBar = (hungerBar + value <= 0) ? 0 : hungerBar += value;
		}
	}

	public void AddWeight(int value){
		weight = (weight + value <= 0) ? 0 : weight += value;
		CheckWeight();
	}


	public void CheckWeight(){
		if(weight > 200 || weight < 10){
			weightAlert = 1;
		}else if(weight >= 10  && weight <= 200){
			weightAlert = 0;
		}



	}

	/// <summary>
	/// The alert is on while population is at or below the stage limit of 100, 300 or 1000; it is
	/// checked again only through AddPopulation.
	/// </summary>
	public void CheckPopulation(){

		switch (stage)
		{
			case enStage.Baby:
				if(population <= 100)
					populationAlert = 1;
				else
					populationAlert = 0;
				break;
			case enStage.Adolescence:
				if(population <= 300)
					populationAlert = 1;
				else
					populationAlert = 0;
				break;
			case enStage.Adulthood:
				if(population <= 1000)
					populationAlert = 1;
				else
					populationAlert = 0;
				break;
		}

	}

	public void AddPopulation(int value){

		population = (population + value <= 0) ? 0 : population += value;
		CheckPopulation();

	}


	/*-------- Logicas parametricas --------*/

	public void Die(){

		state = enState.dead;
	}

	public void ResetAllTimeCounter(){
		hungerTimeCouter = 0;
		healthTimeCounter = 0;
		energyTimeCounter = 0;
		poopOnScreenTimeCounter = 0;
		ageTimeCounter = 0;
		stinkOnScreenTimeCounter = 0;
	}


	public void StopAllPetCoroutines(){
		// Stops every coroutine on this component, the living loop included, so a later
		// StartLiving runs a single loop.
		StopAllCoroutines();
	}


}
