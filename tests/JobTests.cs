using System;
using System.Linq;
using Area730.Notifications;
using Soomla.Store;
using UnityEngine;
using Xunit;

/// <summary>
/// One short test a job, played as a player would: clicks, typed input and time.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void FirstStartShowsTheStartPanelWithoutLivingAndTheBackKeyKeepsIt()
    {
        // Before any egg is hatched, a long run of frames must leave the hunger counter at zero
        // and the pet alive. The Escape key must not leave the start panel.
        Engine.Run(600, 1);
        Do("key Escape");

        Assert.True(panels.startGamePanel.activeSelf);
        Assert.False(ui.footerButtons.activeSelf);
        Assert.Equal(0, pet.hungerTimeCouter);
        Assert.NotEqual(Pet.enState.dead, pet.state);
    }

    [Fact]
    public void HatchingShowsTheHomeScreenWithTheNamedLivingPet()
    {
        // Three seconds into hatching the egg sprite is still shown. Two more seconds reach the
        // home screen.
        Do("PetManager.RestartGame", "wait 3");
        Assert.True(petManager.bornSprite.activeSelf);

        Do("wait 2");

        Assert.False(petManager.bornSprite.activeSelf);
        Assert.False(panels.startGamePanel.activeSelf);
        Assert.True(ui.footerButtons.activeSelf && petManager.petSprite.activeSelf);
        Assert.Equal("Cthulhu", ui.petName.text);
        Assert.Equal(new float[] { 80, 60, 60 }, new[] { ui.healthSlider.value, ui.energySlider.value, ui.hungerSlider.value });
        // The test expects a 160-frame run at one second a frame to cost exactly one hunger point,
        // so 60 falls to 59. Restart-based tests reuse that rate.
        Engine.Run(160, 1);
        Assert.Equal(59, pet.hungerBar);
    }

    [Fact]
    public void LivingBringsPoopStinkAndTheNextStage()
    {
        Hatch();
        // Poop is expected after two hours but stink only after four. The same pet runs on, so the
        // second run builds on the first.
        Engine.Run(2 * 3600, 1);
        Assert.True(indicators.poopContainer.activeSelf);
        Assert.False(indicators.stinkContainer.activeSelf);
        Engine.Run(2 * 3600, 1);
        Assert.True(indicators.stinkContainer.activeSelf);

        // Age is set to 5 with the counter one second short of its step, so a two-frame run
        // crosses it. This matches RuleTests, where age 5 maps to Adolescence.
        pet.age = 5;
        pet.ageTimeCounter = pet.ageTimeSec - 1;
        Engine.Run(2, 1);

        Assert.Equal(Pet.enStage.Adolescence, pet.stage);
        Assert.True(indicators.adolescentContainer.activeSelf);
        Assert.Equal(56, indicators.babyContainer.transform.localPosition.y);
    }

    [Fact]
    public void ASecondStartGoesOnWithTheSamePetAndReplaysTheTimeAway()
    {
        Hatch();
        Do("set UIManager.nameOnInput Dagon", "UIManager.OnClickRenameButton");

        // 160 × 10 / 60 minutes is 1600 seconds, ten times the 160 seconds that cost one hunger
        // point after hatching. Hunger is therefore expected to fall from 60 to 50, and the new
        // name to come back from saved prefs.
        Restart(TimeSpan.FromMinutes(160 * 10 / 60.0));

        Assert.Equal("Dagon", ui.petName.text);
        Assert.False(panels.startGamePanel.activeSelf);
        Assert.Equal(50, pet.hungerBar);

        // Three days away is expected to kill the pet and show the game-over panel on the next
        // start.
        Restart(TimeSpan.FromDays(3));

        Assert.Equal(Pet.enState.dead, pet.state);
        Assert.True(panels.gameOverPanel.activeSelf);
    }

    [Fact]
    public void AReminderForecastIsScheduledAtSaveAndNoneWithNotificationsOff()
    {
        // With hunger 15, health 1, energy 100 and one poop, saving at quit is expected to
        // schedule exactly these three reminders.
        Hatch();
        (pet.hungerBar, pet.healthBar, pet.energyBar, pet.poopOnScreen) = (15, 1, 100, 1);

        Do("quit");

        Assert.Equal(new[] { "Cthulhu is sick!", "Cthulhu is hungry!", "Cthulhu is in bad mood!" },
            AndroidNotifications.pending.Values.Select(n => n.title));
        Restart();
        // The toggle is set through the scene after the restart, so it goes through Toggle.isOn
        // and its onValueChanged handler. No reminder may be left pending after quitting.
        Do("set UIManager.notificationToggle false", "quit");
        Assert.Empty(AndroidNotifications.pending);
    }

    [Fact]
    public void FeedingChangesThePetForItsTimeAndAFullPetRefuses()
    {
        Hatch();

        // The four numbers show up as hunger +10, weight +5, energy +3 and health +2 on the
        // hatched values: 60→70, 45→50, 60→63 and 80→82. The witness count, 30000 at hatching,
        // drops by ten to 29990.
        Do("PetManager.Feed witness,10,5,3,2");

        Assert.Equal(Pet.enState.eating, pet.state);
        Assert.True(indicators.foodContainer.activeSelf);
        Assert.Equal((70, 50f, 63, 82, 29990), (pet.hungerBar, pet.weight, pet.energyBar, pet.healthBar, pet.population));
        Assert.Equal(("+10", "-10 Witness"), (ui.hungerText.text, ui.witnessText.text));
        Assert.Equal(("foodIconActive", "sleepIconInactive"), (ui.foodButton.sprite.name, ui.sleepButton.sprite.name));
        Do("wait 3");
        Assert.Equal(Pet.enState.idle, pet.state);
        Assert.False(indicators.foodContainer.activeSelf || ui.hungerText.gameObject.activeSelf);

        // At 95 hunger a feed is refused. The refusal enables the hunger bar container and plays
        // the negative animation until the answer times out after three seconds.
        pet.hungerBar = 95;
        Do("PetManager.Feed triton,10,5,3,2");
        Assert.Equal(Pet.enState.negativeAnswer, pet.state);
        Assert.True(ui.hungerBarContainer.enabled);
        Assert.Equal("negative", petManager.petAnimations.state);
        Do("wait 3");
        Assert.Equal(Pet.enState.idle, pet.state);
        Assert.False(ui.hungerBarContainer.enabled);
    }

    [Fact]
    public void SleepRestoresEnergyUntilWokenAndASickPetRefuses()
    {
        Hatch();

        Do("PetManager.Sleep");
        Assert.Equal(Pet.enState.sleeping, pet.state);
        // Asleep, the idle sprite's red channel is expected below the stub's default of 255.
        // Waking brings it back to 255.
        Assert.Equal(159, petManager.idle1.GetComponent<SpriteRenderer>().color.r);
        Engine.Run(160, 1);
        // 160 seconds asleep are expected to raise energy from 60 to 68. That is the same +8 that
        // RuleTests expects for one sleeping step.
        Assert.Equal(68, pet.energyBar);
        Do("PetManager.Sleep");
        Assert.Equal(Pet.enState.idle, pet.state);
        Assert.Equal(255, petManager.idle1.GetComponent<SpriteRenderer>().color.r);

        // A sick pet refuses sleep, so the same call now gives a negative answer instead of
        // putting the pet to sleep.
        pet.sick = 1;
        Do("PetManager.Sleep");
        Assert.Equal(Pet.enState.negativeAnswer, pet.state);
    }

    [Fact]
    public void HealingCuresASickPetAndAHealthyOneRefuses()
    {
        Hatch();
        pet.sick = 1;
        // Sickness is set straight on the pet. The short wait lets frames run so the indicator can
        // catch up before it is checked.
        Do("wait 0.1");
        Assert.True(indicators.sicknessIndicator.activeSelf);

        Do("PetManager.Heal");

        // Healing is expected to clear sickness and fill health to 100 at once, while its
        // animation runs for three more seconds.
        Assert.Equal((Pet.enState.healing, 0, 100), (pet.state, pet.sick, pet.healthBar));
        Assert.False(indicators.sicknessIndicator.activeSelf);
        Do("wait 3");
        Assert.Equal(Pet.enState.idle, pet.state);
        Assert.False(indicators.healContainer.activeSelf);
        // Healing a healthy pet is refused by enabling the health bar container rather than by the
        // negative state checked in the other jobs.
        Do("PetManager.Heal");
        Assert.True(ui.healthBarContainer.enabled);
    }

    [Fact]
    public void CleaningTakesThePoopAwayAndNoPoopIsRefused()
    {
        Hatch();
        pet.poopOnScreen = 1;
        Do("wait 0.1");
        Assert.True(indicators.poopContainer.activeSelf);

        Do("PetManager.Clean");

        Assert.Equal((Pet.enState.cleaning, 0), (pet.state, pet.poopOnScreen));
        Assert.True(indicators.cleanContainer.activeSelf);
        Assert.False(indicators.poopContainer.activeSelf);
        Do("wait 3");
        Assert.Equal(Pet.enState.idle, pet.state);
        Assert.False(indicators.cleanContainer.activeSelf);
        // With no poop left, a second cleaning gives a negative answer.
        Do("PetManager.Clean");
        Assert.Equal(Pet.enState.negativeAnswer, pet.state);
    }

    [Fact]
    public void BathingTakesTheStinkAwayAndNoStinkIsRefused()
    {
        Hatch();
        // Stink is set directly and then given frames to appear, as with poop and sickness above.
        pet.stinkOnScreen = 1;
        Do("wait 0.1");

        Do("PetManager.Bath");

        Assert.Equal((Pet.enState.bathing, 0), (pet.state, pet.stinkOnScreen));
        Assert.True(indicators.bathContainer.activeSelf);
        Assert.False(indicators.stinkContainer.activeSelf);
        Do("wait 3");
        Assert.Equal(Pet.enState.idle, pet.state);
        Assert.False(indicators.bathContainer.activeSelf);
        Do("PetManager.Bath");
        Assert.Equal(Pet.enState.negativeAnswer, pet.state);
    }

    [Fact]
    public void PlayingStopsTheRouletteOnTheDrawnItemAndATiredPetRefuses()
    {
        Hatch();

        // The 2.5 seconds let the roulette stop. RndPlayItem is the drawn item, and only its image
        // must show the "Active" sprite while the others keep their own names.
        Do("PetManager.Play", "wait 2.5");

        string item = scene.Get<ActionCoroutines>().RndPlayItem.ToString();
        Assert.Equal(Pet.enState.playing, pet.state);
        Assert.All(ui.playImages, image => Assert.Equal(image.name == item ? item + "Active" : image.name, image.sprite.name));
        Assert.True(indicators.playContainer.activeSelf);
        // Exactly one of the five activity indicators must be active after the draw.
        Assert.Single(new[] { indicators.playDestroyCity, indicators.playPray, indicators.playSinkBoat, indicators.playVirus, indicators.playNightmare },
            activity => activity.activeSelf);
        // One play costs 10 energy and 5 weight from the hatched 60 and 45.
        Assert.Equal((50, 40f), (pet.energyBar, pet.weight));
        Do("wait 3");
        Assert.Equal(Pet.enState.idle, pet.state);
        Assert.False(indicators.playContainer.activeSelf);

        // At 30 energy play is refused, and the refusal enables the energy bar container.
        pet.energyBar = 30;
        Do("PetManager.Play");
        Assert.True(ui.energyBarContainer.enabled);
    }

    [Fact]
    public void TouchingThePetPunchesOrBitesWhenAngry()
    {
        Hatch();

        Do("TouchElements.PetTouchAnimation");
        Assert.Equal((Pet.enState.touching, "punch"), (pet.state, petManager.petAnimations.state));
        Do("wait 1");
        Assert.Equal(Pet.enState.idle, pet.state);

        // An angry mood switches the touch animation from punch to bitting. The state name is
        // spelled as the animator receives it.
        pet.moodState = Pet.enMoodState.angry;
        Do("TouchElements.PetTouchAnimation");
        Assert.Equal("bitting", petManager.petAnimations.state);
    }

    [Fact]
    public void RenamingShowsATypedNameAndKeepsTheOldOneForAnEmptyName()
    {
        Hatch();

        Do("UIManager.ShowRenamePanel", "set UIManager.nameOnInput Dagon", "UIManager.OnClickRenameButton");
        Assert.Equal("Dagon", ui.petName.text);

        // The name input is set with no value, so the rename keeps "Dagon" and the panel still
        // closes.
        Do("UIManager.ShowRenamePanel", "set UIManager.nameOnInput", "UIManager.OnClickRenameButton");
        Assert.Equal("Dagon", ui.petName.text);
        Assert.False(panels.renameNamePanel.activeSelf);
    }

    [Fact]
    public void EachFooterToggleOpensAndClosesItsMenuAndTheBackKeyClosesOrQuits()
    {
        Hatch();
        // Each toggle is sent twice and must open, then close its own menu. The container names
        // are used as they are spelled on UIManager.
        foreach (var (toggle, menu) in new[] { ("Food", ui.foodContainer), ("Hygiene", ui.higyeneContainer),
            ("Activity", ui.activityContainer), ("Inventory", ui.inventoryContainer), ("Info", ui.infoContainer) })
        {
            Do("UIManager." + toggle + "ButtonToggle");
            Assert.True(menu.activeSelf, toggle);
            Do("UIManager." + toggle + "ButtonToggle");
            Assert.False(menu.activeSelf, toggle);
        }

        Do("UIManager.InfoButtonToggle");
        Assert.True(panels.staticsPanel.activeSelf);
        // The info panel shows the hatched weight of 45. Opening it writes the banner line to the
        // console as the last output.
        Assert.Equal("WEIGHT: 45 Tons", ui.weight.text);
        Assert.EndsWith("Banner ad shown at the Bottom", output.ToString().Trim());
        // The first Escape closes the statistics panel, hides the banner and brings back the touch
        // elements. The second Escape on the home screen ends the loop.
        Do("key Escape");
        Assert.False(panels.staticsPanel.activeSelf);
        Assert.EndsWith("Banner ad hidden", output.ToString().Trim());
        Assert.True(ui.touchElements.activeSelf);
        Do("key Escape");
        Assert.False(Engine.running);
    }

    [Fact]
    public void SoundAndNotificationsOffAreKeptAfterARestart()
    {
        Hatch();

        // Turning sounds off must set AudioListener.volume to 0. Both switches, and the saved
        // notification flag, must be read back off after a restart.
        Do("set UIManager.soundsToggle false", "set UIManager.notificationToggle false");
        Assert.Equal(0, AudioListener.volume);
        Restart();

        Assert.Equal(0, AudioListener.volume);
        Assert.False(ui.soundsToggle.isOn || ui.notificationToggle.isOn);
        Assert.Equal(0, GameData.instance.areNotificationsOn);
    }

    [Fact]
    public void DeepSleepLeavesItsThreeRemindersQuitsAndReplaysNoTimeAway()
    {
        Hatch();

        Do("UIManager.OnClickDeepSleepButton");

        Assert.False(Engine.running);
        // The delays are in milliseconds, so dividing by 1000 gives seconds: 86400 is one day,
        // 172800 is two days and 255600 is 71 hours.
        Assert.Equal(new[] { 86400, 172800, 255600 }, AndroidNotifications.pending.Values.Select(n => n.delayMilliseconds / 1000));
        // After a deep sleep, ten hours away must replay nothing, so hunger stays at the hatched
        // 60.
        Restart(TimeSpan.FromHours(10));
        Assert.Equal(60, pet.hungerBar);
    }

    [Fact]
    public void RemovingAdsFailsUnpaidAndWhenPaidThanksAndHidesTheBanner()
    {
        Hatch();

        // The button is called directly rather than through Do, so the connection panel can be
        // seen before any frame runs. 0.02 seconds later, an unpaid purchase must have failed.
        ui.OnClickRemoveAdsButton();
        Assert.True(panels.waitForConnectionPanel.activeSelf);
        Do("wait 0.02");
        Assert.False(panels.waitForConnectionPanel.activeSelf);
        Assert.True(panels.purchaseFailedPanel.activeSelf);
        Do("UIManager.OnClickAcceptButtonOnFailedPurchased");
        Assert.True(panels.IAPPanel.activeSelf && ui.footerButtons.activeSelf);

        // Once paid, the purchase must thank the player and set the saved flag. From then on,
        // opening the info panel must write no banner line anywhere in the output.
        Market.answersPaid = true;
        Do("UIManager.OnClickRemoveAdsButton");
        Assert.True(panels.thanksForPurchasePanel.activeSelf);
        Assert.True(GameData.instance.removeAdsWasPurchased);
        Do("UIManager.InfoButtonToggle");
        Assert.DoesNotContain("Banner ad shown", output.ToString());

        // Restoring purchases after closing the panel must bring the thanks panel back.
        Do("UIManager.CloseButton", "UIManager.OnClickRestorePurchaseButton");
        Assert.True(panels.thanksForPurchasePanel.activeSelf);
    }

    [Theory]
    [InlineData("es-ES", "ESUI")]
    [InlineData("fr-FR", "FRUI")]
    [InlineData("de-DE", "ENUI")]
    public void TheDeviceLanguageChoosesThePanels(string culture, string panelSet)
    {
        // The culture is set before the restart, so the new scene reads it through
        // Application.systemLanguage. There "de" maps to Unknown, which the test expects to fall
        // back to the English panel set.
        System.Globalization.CultureInfo.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(culture);

        Restart();

        Assert.Equal(panelSet + ".startGamePanel", panels.startGamePanel.name);
        Assert.True(panels.startGamePanel.activeSelf);
        Assert.Equal(panelSet + ".gameOverPanel", panels.gameOverPanel.name);
    }

    [Fact]
    public void ADeadPetShowsGameOverAndRestartingHatchesANewEgg()
    {
        Hatch();
        pet.stage = Pet.enStage.Adulthood;
        // A restart shows the adult sprite for a saved adult stage. Setting population to 0
        // afterwards must trigger the die animation within one second.
        Restart();
        Assert.True(petManager.adultSprite.activeSelf);
        pet.population = 0;

        Do("wait 1");

        Assert.Equal("die", petManager.petAnimations.state);
        Assert.True(panels.gameOverPanel.activeSelf);
        Do("PetManager.RestartGame");
        Assert.True(petManager.bornSprite.activeSelf);
        Do("wait 5");
        // A new egg must hatch idle with the population back at 30000 and the older stage sprites
        // hidden.
        Assert.Equal((Pet.enState.idle, 30000), (pet.state, pet.population));
        Assert.False(panels.gameOverPanel.activeSelf || petManager.adultSprite.activeSelf || petManager.adolescentSprite.activeSelf);
    }

    [Fact]
    public void TheOtherButtonsAskForTheMiniGameOpenAnAddressAndQuitWithAnalytics()
    {
        Hatch();

        // The three commands go through the stubs. LoadScene prints the index, OpenURL prints the
        // address, and QuitGame ends the loop, so each can be found in the console lines.
        Do("SceneManager.PlayMiniGame", "SocialMedia.GoToURL https://example.org", "MainGameManager.QuitGame");

        Assert.False(Engine.running);
        string[] lines = output.ToString().Split(Environment.NewLine);
        Assert.Equal(new[] { "Analytics: session started", "Analytics: screen Main Menu" }, lines.Where(l => l.StartsWith("Analytics")).Take(2));
        Assert.Contains("Load scene 1", lines);
        Assert.Contains("Open URL: https://example.org", lines);
        Assert.Contains("Analytics: session stopped", lines);
    }

    [Fact]
    public void PausingAndResumingBeforeHatchingKeepsTheStartPanelAndThePet()
    {
        // Pausing and resuming before hatching must not start the pet's clock. After five seconds
        // the start panel is still the only screen and the pet is alive.
        Do("pause", "resume", "wait 5");

        Assert.True(panels.startGamePanel.activeSelf);
        Assert.False(panels.gameOverPanel.activeSelf);
        Assert.NotEqual(Pet.enState.dead, pet.state);
    }
}
