/*
 * Exercises the main menu, saving, volume settings and the TMP sample scene through typed commands
 * and direct calls. As these tests read the save string, its fields start with coins and HP,
 * include the health and weapon upgrade levels and the scene name, and end with the potion count.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game
{
    [Fact]
    public void NewGameGreysContinueThenLoadsLevelOneAndSavesAFreshGame()
    {
        Run("scene Main_Menu");
        Assert.False(Get<Button>("ContinueButton").interactable);
        // Without a save, Continue is disabled and its text is dimmed to grey 100/255.
        Assert.Equal(new Color(100 / 255f, 100 / 255f, 100 / 255f), Get<TMP_Text>("ContinueText").color);

        Run("call MainMenu NewGame", "wait 0.5");
        Assert.Equal(1, Get<Animator>("Transition").parameters["Trigger"]);
        // Half a second in, the transition animator has fired but the scene has not changed; the
        // load lands within the next second.
        Assert.Equal("Main_Menu", SceneManager.GetActiveScene().name);
        Run("wait 1");
        Assert.Equal("Level_1", SceneManager.GetActiveScene().name);
        // New Game writes a fresh save with 0 coins, 100 HP and Level_1.
        Assert.Equal("0|100|0|0|0|0|Level_1|0", Save);
        Assert.Equal("100/100", Text("HealthNumbers"));
    }

    [Fact]
    public void ContinueIsLiveWithASaveAndLoadsTheSavedLevelAndQuitEnds()
    {
        PlayerPrefs.SetString("SaveState", "7|80|0|0|0|0|Level_2|1");
        Run("scene Main_Menu");
        Assert.True(Get<Button>("ContinueButton").interactable);
        // Continue loads the scene named in the save and restores its coins and HP.
        Run("call MainMenu Continue", "wait 1.1");
        Assert.Equal("Level_2", SceneManager.GetActiveScene().name);
        Assert.Equal("80/100", Text("HealthNumbers"));
        Assert.Equal("Coins: 7", Text("CoinsText"));

        Run("scene Main_Menu", "call MainMenu QuitGame");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void AButtonClickPlaysTheClickSound()
    {
        Run("scene Main_Menu", "call QuitButton PlayClickSound");
        Assert.Equal(1, Played("ButtonClickSound"));
    }

    [Fact]
    public void VolumeIsSavedSetOnTheMixerAndAppliedWhereThereIsNoSlider()
    {
        Run("scene Main_Menu", "set VolumeSlider -20", "call Settings SaveVolume");
        Assert.Equal(-20f, PlayerPrefs.GetFloat("VolumeValue"));
        Assert.Equal(-20f, Get<SettingsMenu>("Settings").audioMixer.values["MasterVolume"]);

        // Clearing the mixer before loading Level_1 shows that the volume is re-applied from
        // PlayerPrefs there, even though that scene has no slider.
        Get<SettingsMenu>("Settings").audioMixer.values.Clear();
        Level("Level_1");
        Assert.Equal(-20f, Get<SettingsMenu>("Settings").audioMixer.values["MasterVolume"]);
    }

    [Fact]
    public void SaveKeyWritesTheRunStateAndDeleteKeyStartsANewGame()
    {
        Level("Level_2", "30|70|1|2|0|0|Level_2|3");
        // Health level 1 raises max HP to 125.
        Assert.Equal("70/125", Text("HealthNumbers"));
        Assert.Equal("Potions: 3", Text("PotionText"));
        GameManager.instance.Coins = 12;
        Run("press Alpha1");
        // Alpha1 writes the live coin count into the save and keeps every other field.
        Assert.Equal("12|70|1|2|0|0|Level_2|3", Save);

        // Alpha0 replaces the save with a fresh game and reloads Level_1.
        Run("press Alpha0", "wait 0.1");
        Assert.Equal("Level_1", SceneManager.GetActiveScene().name);
        Assert.Equal("0|100|0|0|0|0|Level_1|0", Save);
        Assert.Equal("100/100", Text("HealthNumbers"));
        Assert.Equal("Coins: 0", Text("CoinsText"));
        Assert.Equal("Potions: 0", Text("PotionText"));
    }

    [Fact]
    public void DropdownSampleShowsTheErrorUntilASelectionThenBothValues()
    {
        Run("scene TMP_Samples", "call DropdownSample OnButtonClick");
        Assert.Equal("Error: Please make a selection", Text("DropdownLabel"));
        // Only once both dropdowns hold a choice does the label list the two indices.
        Run("set Dropdown 1", "set DropdownWithPlaceholder 2", "call DropdownSample OnButtonClick");
        Assert.Equal("Selected values:\n1 - 2", Text("DropdownLabel"));
    }

    [Fact]
    public void PhoneNumberValidatorFormatsDigitsAndRefusesOtherCharacters()
    {
        Run("scene TMP_Samples", "type PhoneNumberInput 123a4567890x");
        // The letters are dropped, and the ten digits are grouped as a phone number.
        Assert.Equal("(123) 456-7890", Get<TMP_InputField>("PhoneNumberInput").text);
    }
}
