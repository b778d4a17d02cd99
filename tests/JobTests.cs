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
    public void FirstStartShowsTheStartPanelWithoutLiving()
    {
        Engine.Run(600, 1);

        Assert.True(panels.startGamePanel.activeSelf);
        Assert.False(ui.footerButtons.activeSelf);
        Assert.Equal(0, pet.hungerTimeCouter);
        Assert.NotEqual(Pet.enState.dead, pet.state);
    }

    [Fact]
    public void HatchingShowsTheHomeScreenWithTheNamedLivingPet()
    {
        Do("PetManager.RestartGame", "wait 3");
        Assert.True(petManager.bornSprite.activeSelf);

        Do("wait 2");

        Assert.False(petManager.bornSprite.activeSelf);
        Assert.False(panels.startGamePanel.activeSelf);
        Assert.True(ui.footerButtons.activeSelf && petManager.petSprite.activeSelf);
        Assert.Equal("Cthulhu", ui.petName.text);
        Assert.Equal(new float[] { 80, 60, 60 }, new[] { ui.healthSlider.value, ui.energySlider.value, ui.hungerSlider.value });
        Engine.Run(160, 1);
        Assert.Equal(59, pet.hungerBar);
    }

    [Fact]
    public void LivingBringsPoopStinkAndTheNextStage()
    {
        Hatch();
        Engine.Run(2 * 3600, 1);
        Assert.True(indicators.poopContainer.activeSelf);
        Assert.False(indicators.stinkContainer.activeSelf);
        Engine.Run(2 * 3600, 1);
        Assert.True(indicators.stinkContainer.activeSelf);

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

        Restart(TimeSpan.FromMinutes(160 * 10 / 60.0));

        Assert.Equal("Dagon", ui.petName.text);
        Assert.False(panels.startGamePanel.activeSelf);
        Assert.Equal(50, pet.hungerBar);

        Restart(TimeSpan.FromDays(3));

        Assert.Equal(Pet.enState.dead, pet.state);
        Assert.True(panels.gameOverPanel.activeSelf);
    }
}
