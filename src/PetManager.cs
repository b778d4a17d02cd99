using System.Collections;
using UnityEngine;

/// <summary>
/// Unity adds these components if missing, so Awake can fetch them with GetComponent without a null
/// check.
/// </summary>
[RequireComponent(typeof(IndicatorManager))]
[RequireComponent(typeof(ActionCoroutines))]
public class PetManager : MonoBehaviour
{
    public UIManager uiManager;
    public MainGameManager mainGameManager;
    [HideInInspector]
    public ActionCoroutines actionCoroutines;
    [HideInInspector]
    public Pet pet;
    [HideInInspector]
    public IndicatorManager indicatorManager;

    public GameObject bornSprite;
    public Animator petAnimations;
    public Animator foodController;
    public Animator petBorn;
    public bool isInitialize = false;

    public GameObject petSprite;
    public GameObject idle1;
    public GameObject idle2;
    public GameObject adolescentSprite;
    public GameObject adultSprite;

    void Awake()
    {
        // Get Objects
        pet = GameData.instance.pet;
        indicatorManager = GetComponent<IndicatorManager>();
        actionCoroutines = GetComponent<ActionCoroutines>();
    }

    void Start()
    {
        // On a first run the pet stays hidden until RestartGame plays the egg animation and
        // initializes the game.
        if (GameData.instance.isFirstTime == false)
        {
            InitializeGame();
        }
        else
        {
            EnablePetByState(false);
        }
    }

    void Update()
    {
        // Runs every frame, so GameOver and PlayMood replay their animation each frame while the
        // state holds.
        UpdateLastState();
    }

    //updates the last pet state
    //if the state is dead, the game ends and all counters stops
    //if the state is idle or happy, the mood is pushed
    //if the state is negative, switches to negative state on animator
    private void UpdateLastState()
    {
        //if the pet is dead, call the game over method

        if (pet.state == Pet.enState.dead)
        {
            GameOver();

            //else if the pet is in an idle state, updates the mood
        }
        else if (pet.state == Pet.enState.idle)
        {
            PlayMood();

            //if the pet is in a negative state, plays the negative animation
        }
        else if (pet.state == Pet.enState.negativeAnswer)
        {
            petAnimations.Play("negative");
        }
    }

    //initialize the game and set some necessaries data
    //if the pet is dead, calls the game over method
    public void InitializeGame()
    {
        // Persisted flag and MainGameManager flag are set before the dead check, so a dead pet
        // still counts as initialized.
        PlayerPrefs.SetInt("isInitializeGame", 1);
        mainGameManager.isInitialize = true;

        if (pet.state == Pet.enState.dead)
        {
            GameOver();
        }
        else
        {
            //show the pet sprites for its stage
            EnablePetByState(true);
            //sets the pet weight value
            pet.CheckWeight();

            //Hide buttons
            uiManager.HomeScreen();
            //Set name value
            uiManager.UpdateName();
            //keep the depp sleep button active or not
            uiManager.KeepSleepButtonActive();
            //Play the mood

            PlayMood();

            //if the pet is sleeping, darken it and play the sleep animation
            if (pet.state == Pet.enState.sleeping)
            {
                SetPetBlackColor();
                petAnimations.Play("sleep");
            }

            //if the pet is angry, show the population panel
            if (pet.moodState == Pet.enMoodState.angry)
            {
                uiManager.ShowPopulationPanel();
            }
        }
    }

    //this is for the egg animation. Play and disable all objects needs in the game. The game will initialize after animation has finished playing
    IEnumerator WaitForAnimationToPlay(float animLenght)
    {
        uiManager.blackBackground.SetActive(false);
        EnablePetByState(false);
        bornSprite.SetActive(true);
        indicatorManager.HideAllObjectsOnScreen();

        yield return new WaitForSeconds(animLenght);
        bornSprite.SetActive(false);
        // Cleared before InitializeGame so a later Start treats the game as already begun.
        GameData.instance.isFirstTime = false;
        InitializeGame();
        pet.StartLiving();
    }

    //each stage has a specific Monster, this get the active Monster sprite
    //Normal for true and Hide for False
    public void EnablePetByState(bool value)
    {
        switch (pet.stage)
        {
            case Pet.enStage.Baby: petSprite.SetActive(value); break;
            case Pet.enStage.Adolescence: petSprite.SetActive(value); adolescentSprite.SetActive(value); break;
            case Pet.enStage.Adulthood: petSprite.SetActive(value); adolescentSprite.SetActive(value); adultSprite.SetActive(value); break;
            default: break;
        }
    }

    //if the pet is sleeping while another action its call, it will wake up and return to a default state
    void WakeUpIfSleeping()
    {
        if (pet.state == Pet.enState.sleeping)
        {
            SetPetDefaultColor();
            pet.state = Pet.enState.idle;
        }
    }

    //set the pet name if is not empty
    public void SetName(string value)
    {
        // An empty name is ignored and the previous name is kept; whitespace is still accepted.
        if (value == string.Empty)
        {
            return;
        }

        pet.namePet = value;
    }

    //checks if the pet can do an action
    bool CanDoAction()
    {
        if (pet.state == Pet.enState.idle)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //Heal Button
    public void Feed(string foodNameValue)
    {
        WakeUpIfSleeping();
        uiManager.CleanScreen();

        //if the pet can do an action, call the feed method
        if (CanDoAction() == true)
        {
            //selects the food thats clicked and divide this values bettewn , going to the EatingCoroutine
            string[] splitResult = foodNameValue.Split(',');
            string foodName = splitResult[0];
            int foodHungerPoints = int.Parse(splitResult[1]);
            int foodWeightPoints = int.Parse(splitResult[2]);
            int foodHappyPoints = int.Parse(splitResult[3]);
            int foodHealthPoints = int.Parse(splitResult[4]);

            //if the pet its not full and not sick
            if (pet.hungerBar + foodHungerPoints < 100 && pet.sick != 1)
            {
                //feed and play the eat animations.
                StartCoroutine(actionCoroutines.EatingCoroutine(foodName, foodHungerPoints, foodWeightPoints,
                    foodHappyPoints, foodHealthPoints));
                //feed the pet
                petAnimations.Play("eat");

                // Maps food names to food-controller animations; any other name shows no food
                // animation.
                switch (foodName)
                {
                    case "triton": foodController.Play("food_chicken"); break;
                    case "fish": foodController.Play("food_fish"); break;
                    case "witness": foodController.Play("food_men"); break;
                }
            }
            //if the pet is full or sick make a negative animation
            else
            {
                StartCoroutine(actionCoroutines.NegativeAnswerCoroutine("hungerBar"));
            }
        }
    }

    public void Sleep()
    {
        uiManager.CleanScreen();

        // Pressing Sleep on a sleeping pet wakes it; otherwise it tries to put the pet to sleep.
        if (pet.state == Pet.enState.sleeping)
        {
            WakeUpIfSleeping();
            uiManager.HomeScreen();
        }
        else
        {
            //if the pet is sick or the hungerbar equalt to zero, doesn't put'em on sleeping mode.
            if (pet.hungerBar != 0 && pet.sick != 1)
            {
                pet.state = Pet.enState.sleeping;
                SetPetBlackColor();
                petAnimations.Play("sleep");
            }
            else
            {
                uiManager.HomeScreen();
                StartCoroutine(actionCoroutines.NegativeAnswerCoroutine("hungerBar"));
            } 
        }
    }

    public void Heal()
    {
        WakeUpIfSleeping();
        uiManager.CleanScreen();

        if (CanDoAction() == true)
        {
            // check if he's is sick and start the healing coroutine
            if (pet.sick == 1)
            {
                StartCoroutine(actionCoroutines.HealingCoroutine());
                petAnimations.Play("heal");
            }
            //else, the pet's not sick and the image call negative
            else
            {
                StartCoroutine(actionCoroutines.NegativeAnswerCoroutine("healthBar"));
            }
        }
    }

    public void Clean()
    {
        WakeUpIfSleeping();
        uiManager.CleanScreen();

        if (CanDoAction() == true)
        {
            //if poop Is on the screen let remove use in the  pet
            if (pet.poopOnScreen == 1)
            {
                StartCoroutine(actionCoroutines.CleaningCoroutine());
                petAnimations.Play("clean");
            }
            //if the poop Is not on the screen, make the  pet negative.
            else
            {
                StartCoroutine(actionCoroutines.NegativeAnswerCoroutine(""));
            }
        }
    }

    public void Bath()
    {
        WakeUpIfSleeping();
        uiManager.CleanScreen();

        if (CanDoAction() == true)
        {
            //if the pet has a bad smell, the bath will occur
            if (pet.stinkOnScreen == 1)
            {
                StartCoroutine(actionCoroutines.BathingCoroutine());
                petAnimations.Play("bathBubbles");
            }
            //if the pet don't have a bad smell, make the pet negative.
            else
            {
                StartCoroutine(actionCoroutines.NegativeAnswerCoroutine(""));
            }
        }
    }

    public void Play()
    {
        WakeUpIfSleeping();
        uiManager.CleanScreen();

        if (CanDoAction() == true)
        {
            //if the energy meter is less than 30 and the petState is sick, the animation will not occur it go for negative answer.
            if (pet.energyBar > 30 && pet.sick != 1)
            {
                StartCoroutine(actionCoroutines.PlayingCoroutine());
                StartPlayImagesCoroutine();
                petAnimations.Play("play");
            }
            //else, the pet it's to deppressed and the image call negative
            else
            {
                StartCoroutine(actionCoroutines.NegativeAnswerCoroutine("energyBar"));
            }
        }
    }

    public void StartPlayImagesCoroutine()
    {
        uiManager.activityContainer.SetActive(false);
        StartCoroutine(ChangePlayImagesCoroutine());
    }

    /// <summary>
    /// Cycles the play images every 0.09 s; it stops on the fourth pass, on the image whose name
    /// matches RndPlayItem. If none matches, it keeps cycling.
    /// </summary>
    IEnumerator ChangePlayImagesCoroutine()
    {
        int i = 0;
        int cycle = 1;

        uiManager.source.PlayOneShot(uiManager.randomPlaySound);

        while (true)
        {
            DisableAllPlayImages();
            // Active sprites are loaded from Resources by the image name plus "Active", so asset
            // names must follow that pattern.
            uiManager.playImages[i].sprite = Resources.Load<Sprite>(uiManager.playImages[i].name + "Active");

            yield return new WaitForSeconds(0.09f);

            //if after every cycle, the sprite is setted for RndPlayButton, start again to the last sprite
            //check for rnd value from actionCoroutine and after every fourth cycle if is the same call the rndPlayValue
            if (uiManager.playImages[i].name == actionCoroutines.RndPlayItem.ToString() && cycle == 4)
            {
                DisableAllPlayImages();
                uiManager.playImages[i].sprite = Resources.Load<Sprite>(uiManager.playImages[i].name + "Active");
                yield break;
            }

            i++;

            // Wrapping to the first image counts one full cycle and replays the sound.
            if (i == uiManager.playImages.Length)
            {
                i = 0;
                cycle++;
                uiManager.source.PlayOneShot(uiManager.randomPlaySound);
            }
        }
    }

    //reset every play image to its inactive sprite, loaded by the image name
    private void DisableAllPlayImages()
    {
        for (int i = 0; i < uiManager.playImages.Length; i++)
        {
            uiManager.playImages[i].sprite = Resources.Load<Sprite>(uiManager.playImages[i].name);
        }
    }

    //this is for the mood animations. Is pushed everytime the thama change the state from action to idle
    //if the mood have this state, than push the animation
    public void PlayMood()
    {
        switch (pet.moodState)
        {
            case Pet.enMoodState.angry: petAnimations.Play("mood_angry"); break;
            case Pet.enMoodState.exited: petAnimations.Play("mood_exited"); break;
            case Pet.enMoodState.happy: petAnimations.Play("mood_happy"); break;
            case Pet.enMoodState.none: petAnimations.Play("idle"); break;
            case Pet.enMoodState.sad: petAnimations.Play("mood_sad"); break;
            default: petAnimations.Play("idle"); break;
        }
    }

    //set the pet sprites the original color
    public void SetPetDefaultColor()
    {
        // Full white restores the sprite's own colors; the darkening in SetPetBlackColor tints
        // them grey.
        idle1.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        idle2.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        adolescentSprite.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
        adultSprite.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
    } 

    //set the pet sprites the dark color
    public void SetPetBlackColor()
    {
        idle1.GetComponent<SpriteRenderer>().color = new Color32(159, 159, 159, 255);
        idle2.GetComponent<SpriteRenderer>().color = new Color32(159, 159, 159, 255);
        adolescentSprite.GetComponent<SpriteRenderer>().color = new Color32(159, 159, 159, 255);
        adultSprite.GetComponent<SpriteRenderer>().color = new Color32(159, 159, 159, 255);
    }

    public void RestartGame()
    {
        int removeAdsWasPurchased = 0;

        // Wipes every saved preference, including the ad-removal flag. The flag is written back
        // only when the local value is 1.
        PlayerPrefs.DeleteAll();
        if (removeAdsWasPurchased == 1)
        {
            PlayerPrefs.SetInt("hasPayedRemoveAds", 1);
        }

        //set the values again to inital values and play the born animation again

        pet.favoriteFood = pet.foodsArray[Random.Range(0, pet.foodsArray.Length)];
        pet.population = 30000;
        pet.hungerBar = 60;
        pet.energyBar = 60;
        pet.healthBar = 80;
        pet.poopOnScreen = 0;
        pet.stinkOnScreen = 0;
        // The old stage's sprites are hidden before the stage goes back to Baby.
        EnablePetByState(false);
        pet.stage = Pet.enStage.Baby;
        pet.specie = Pet.enSpecie.Cthulhu;
        pet.state = Pet.enState.idle;
        SetPetDefaultColor();
        pet.age = 0;
        pet.weight = 45.0f;
        pet.namePet = "Cthulhu";
        uiManager.UpdateName();
        uiManager.SetActualNameOnInput();
        pet.sick = 0;
        pet.weightAlert = 0;
        indicatorManager.HideAllObjectsOnScreen();
        // Four seconds is the egg animation length waited before the game initializes again.
        StartCoroutine(WaitForAnimationToPlay(4.0f));
    }

    public void GameOver()
    {
        // Called every frame while dead, so the die animation and panel are reapplied and the
        // counters are reset again and again.
        petAnimations.Play("die");
        uiManager.ShowGameOverPanel();
        pet.ResetAllTimeCounter();
    }
}
