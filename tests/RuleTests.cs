/*
 * Calls the pet's and UI's rule methods directly on the scene's pet, mostly without hatching.
 * Table-driven cases run one after another on the same pet, each overwriting the fields it depends
 * on. The last two tests reach the store, with one swapping in a catalogue of no goods.
 */
using System;
using System.Linq;
using Area730.Notifications;
using Soomla.Store;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, related cases grouped, on the scene's own pet and scripts.
/// </summary>
public class RuleTests : GameTest
{
    [Fact]
    public void MoodFollowsTheBandsOfTheBarsAverage()
    {
        // All three bars get the same value, so the mood bands can be read off directly. 85 and up
        // is excited, 60–84 happy, 50–59 none, 34–49 sad, and 33 or less angry.
        foreach (var (bars, mood) in new[] { (85, Pet.enMoodState.exited), (84, Pet.enMoodState.happy), (60, Pet.enMoodState.happy),
            (59, Pet.enMoodState.none), (50, Pet.enMoodState.none), (49, Pet.enMoodState.sad), (34, Pet.enMoodState.sad), (33, Pet.enMoodState.angry) })
        {
            (pet.healthBar, pet.energyBar, pet.hungerBar) = (bars, bars, bars);
            pet.MoodLogic();
            Assert.Equal(mood, pet.moodState);
        }
    }

    [Fact]
    public void EnergyIsLostAwakeGainedAsleepAndLostAsleepWhenStarvingOrTwiceWhenSick()
    {
        // The counter is zeroed and one full period is passed in, so each case is exactly one
        // step. Awake costs 1, asleep gains 8 up to the cap of 100, asleep while starving costs 1,
        // and asleep while sick costs 2.
        foreach (var (state, hunger, sick, energy, expected) in new[] { (Pet.enState.idle, 50, 0, 50, 49), (Pet.enState.sleeping, 50, 0, 50, 58),
            (Pet.enState.sleeping, 50, 0, 100, 100), (Pet.enState.sleeping, 0, 0, 50, 49), (Pet.enState.sleeping, 50, 1, 50, 48) })
        {
            (pet.state, pet.hungerBar, pet.sick, pet.energyBar, pet.energyTimeCounter) = (state, hunger, sick, energy, 0);
            pet.EnergyLogic(pet.energyTimeSec);
            Assert.Equal(expected, pet.energyBar);
        }
    }

    [Fact]
    public void HealthIsLostWhileIdleByTheCountOfProblemsAndAnEmptyBarMakesThePetSick()
    {
        (pet.state, pet.healthBar, pet.poopOnScreen, pet.stinkOnScreen, pet.sick) = (Pet.enState.idle, 50, 1, 1, 1);
        // Idle with poop, stink and sickness costs three points, 50→47. No loss is expected while
        // eating.
        pet.HealthLogic(pet.healthTimeSec);
        Assert.Equal(47, pet.healthBar);

        pet.state = Pet.enState.eating;
        pet.HealthLogic(pet.healthTimeSec);
        Assert.Equal(47, pet.healthBar);

        (pet.state, pet.healthBar, pet.sick, pet.stinkOnScreen) = (Pet.enState.idle, 1, 0, 0);
        // With one poop left, health 1 falls to 0, and an empty bar must make the pet sick.
        pet.HealthLogic(pet.healthTimeSec);
        Assert.Equal((0, 1), (pet.healthBar, pet.sick));
    }

    [Fact]
    public void AgeInTwelveHourUnitsSetsTheStage()
    {
        // Ages 0–4 are Baby, 5–9 Adolescence and 10 and up Adulthood.
        foreach (var (age, stage) in new[] { (4, Pet.enStage.Baby), (5, Pet.enStage.Adolescence), (9, Pet.enStage.Adolescence), (10, Pet.enStage.Adulthood) })
        {
            pet.age = age;
            pet.AgeLogic(pet.ageTimeSec);
            Assert.Equal(stage, pet.stage);
        }
    }

    [Fact]
    public void TheBarsWeightAndPopulationAreClamped()
    {
        (pet.healthBar, pet.energyBar, pet.hungerBar) = (90, 90, 90);
        pet.AddHealth(20);
        pet.AddEnergy(20);
        pet.AddHunger(20);
        Assert.Equal((100, 100, 100), (pet.healthBar, pet.energyBar, pet.hungerBar));
        pet.AddHealth(-120);
        pet.AddEnergy(-120);
        pet.AddHunger(-120);
        Assert.Equal((0, 0, 0), (pet.healthBar, pet.energyBar, pet.hungerBar));

        // Weight 5 minus 10 must stop at 0, and population minus 50 must stop at 0.
        pet.weight = 5;
        pet.AddWeight(-10);
        pet.AddPopulation(-50);
        Assert.Equal((0f, 0), (pet.weight, pet.population));
    }

    [Fact]
    public void WeightAlertsOutsideItsRangeAndPopulationAlertsByStage()
    {
        // The weight alert is set outside 10–200. The population alert is set at or below 100, 300
        // or 1000 for Baby, Adolescence and Adulthood.
        foreach (var (weight, alert) in new[] { (9f, 1), (10f, 0), (200f, 0), (201f, 1) })
        {
            pet.weight = weight;
            pet.CheckWeight();
            Assert.Equal(alert, pet.weightAlert);
        }
        foreach (var (stage, population, alert) in new[] { (Pet.enStage.Baby, 100, 1), (Pet.enStage.Baby, 101, 0),
            (Pet.enStage.Adolescence, 300, 1), (Pet.enStage.Adolescence, 301, 0), (Pet.enStage.Adulthood, 1000, 1), (Pet.enStage.Adulthood, 1001, 0) })
        {
            (pet.stage, pet.population) = (stage, population);
            pet.CheckPopulation();
            Assert.Equal(alert, pet.populationAlert);
        }
    }

    [Fact]
    public void AnAngryPetEatsThePopulationAndDiesAtZero()
    {
        (pet.moodState, pet.population) = (Pet.enMoodState.angry, 15);
        // The second bite of 10 from 5 must stop at 0 rather than −5, and zero population is what
        // kills the pet.
        pet.EatPopulationLogic(10);
        Assert.Equal((5, Pet.enState.idle), (pet.population, pet.state));

        pet.EatPopulationLogic(10);
        Assert.Equal((0, Pet.enState.dead), (pet.population, pet.state));
    }

    [Fact]
    public void RecoveryReplaysAtMostTwelveHoursAway()
    {
        Hatch();
        // A huge population keeps the pet from reaching zero and dying while time is replayed.
        // After twenty hours only one age step, with a small counter, is expected.
        pet.population = 1000000;

        Restart(TimeSpan.FromHours(20));

        Assert.Equal(1, pet.age);
        Assert.InRange(pet.ageTimeCounter, 1, 60);
    }

    [Fact]
    public void TheForecastStopsAtTheFirstAngryMoment()
    {
        Hatch();
        (pet.hungerBar, pet.healthBar, pet.energyBar) = (40, 30, 35);

        Do("quit");

        Assert.Equal("Cthulhu is in bad mood!", Assert.Single(AndroidNotifications.pending.Values).title);
    }

    [Fact]
    public void ChangeTextsSignPositiveValuesOnly()
    {
        // Positive values get a plus sign, zero and negatives are shown as is, and weight and
        // witness values carry their unit words.
        ui.ActiveWeightText(3);
        ui.ActiveHealthText(0);
        ui.ActiveEnergyText(-2);
        ui.ActiveHungerText(5);
        ui.ActiveWitnessText(-10);

        Assert.Equal(new[] { "+3 Tons", "0", "-2", "+5", "-10 Witness" },
            new[] { ui.weightText, ui.healthText, ui.energyText, ui.hungerText, ui.witnessText }.Select(text => text.text));
    }

    [Fact]
    public void APurchaseThatTheStoreCannotStartFailsAtOnce()
    {
        Hatch();
        // With a catalogue that has no goods, the purchase must fail at once, without showing the
        // connection panel.
        SoomlaStore.Initialize(new NoGoods());

        Do("UIManager.OnClickRemoveAdsButton");

        Assert.True(panels.purchaseFailedPanel.activeSelf);
        Assert.False(panels.waitForConnectionPanel.activeSelf);
    }

    /// <summary>
    /// A store catalogue that returns empty arrays for every kind of item, and version 0.
    /// </summary>
    class NoGoods : IStoreAssets
    {
        public int GetVersion() => 0;
        public VirtualCurrency[] GetCurrencies() => new VirtualCurrency[0];
        public VirtualGood[] GetGoods() => new VirtualGood[0];
        public VirtualCurrencyPack[] GetCurrencyPacks() => new VirtualCurrencyPack[0];
        public VirtualCategory[] GetCategories() => new VirtualCategory[0];
    }
}
