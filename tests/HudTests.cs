/*
 * Checks the in-game HUD through the same Run commands: the health bar's slots, hearts and arrow,
 * the quit popup opened by Escape, the advertised game's link and the image that changes with the
 * language.
 */
using UnityEngine;
using Xunit;

public class HudTests : SceneTest
{
    [Fact]
    public void MaxHealthShowsThatManySlotsAndMovesTheArrow()
    {
        // A maximum health of 3 shows slots 0 to 2, hides slot 3, and puts the arrow at x 61.
        var shown = Run("PlayerHealthBar.SetMaxHealth 3", "show PlayerHealthBar/");

        Assert.Contains("listSlotHealthUnit 2: active", shown);
        Assert.Contains("listSlotHealthUnit 3: inactive", shown);
        Assert.Contains("rectArrow: active at (61, 0, 0)", shown);
    }

    [Fact]
    public void HealthGoingUpShowsHeartsAndGoingDownHidesThem()
    {
        // set_CurrentHealth is the property setter called by its name; lowering health from 3 to 1
        // leaves only heart 0 showing.
        Assert.Contains("listIconHealthUnit 2: active", Run("PlayerHealthBar.set_CurrentHealth 3", "show listIconHealthUnit"));

        var shown = Run("PlayerHealthBar.set_CurrentHealth 1", "show listIconHealthUnit");

        Assert.Contains("listIconHealthUnit 0: active", shown);
        Assert.Contains("listIconHealthUnit 1: inactive", shown);
        Assert.Contains("listIconHealthUnit 2: inactive", shown);
    }

    [Fact]
    public void EscapeOpensTheQuitPopupAfterItsDelayThenItClosesAndQuits()
    {
        // Escape opens the popup only after a delay: it is still hidden in the frame of the key
        // press and shown 0.1 seconds later.
        Assert.Contains("popupQuitGame: inactive", Run("key Escape", "show popupQuitGame"));
        Assert.Contains("popupQuitGame: active", Run("wait 0.1", "show popupQuitGame"));
        Assert.Contains("popupQuitGame: inactive", Run("GiftBox.ClosePopupQuitGame", "show popupQuitGame"));

        Assert.Contains("Application quit", Run("GiftBox.QuitGame"));
        Assert.True(Engine.HasQuit);
    }

    [Fact]
    public void AdvertisedGameOpensItsUrl()
    {
        Assert.Contains("URL opened: https://example.com/advertised-game", Run("GiftBox.OpenUrlOfGameAdvertised"));
    }

    [Fact]
    public void LanguageImageSwapsWhenTheLanguageChanges()
    {
        Assert.Contains("sprite ImageLanguageSetter/engSprite", Run("show ImageLanguageSetter/image"));
        Assert.Contains("sprite ImageLanguageSetter/vieSprite", Run("SoundManager.ChangeLanguage VIE", "show ImageLanguageSetter/image"));
    }
}
