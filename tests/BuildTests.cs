/*
 * Checks start-up and menu behaviour end to end. Money and car parts are saved to disk, then
 * Host.Start runs again and must read them back. Cycling the language from Settings must store
 * choice 1 under the language key and relabel texts in Turkish. Each listed scene, loaded with its
 * game type, must still have an active object after three seconds of play.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BuildTests : Play
{
    [Fact]
    public void SavedMoneyAndPartsLoadBackEncoded()
    {
        SaveManager.instance.PlayerMoney = 12345;
        SaveManager.instance.carDatas.carDataSlots[0].wheels[4] = true;
        SaveManager.instance.carDatas.carDataSlots[0].wheelIndex = 4;
        SaveManager.instance.SaveGameData();
        SaveManager.instance.SaveCars();
        // The saved game data file must not contain the digits 12345 as plain text; the assertions
        // after the restart then show that the stored form reads back to the same money and parts.
        Assert.DoesNotContain("12345", System.IO.File.ReadAllText(System.IO.Path.Combine(data, Constants.GAME_DATA_FILE)));

        Host.Start();

        Assert.Equal(12345, SaveManager.instance.PlayerMoney);
        Assert.True(SaveManager.instance.carDatas.carDataSlots[0].wheels[4]);
        Assert.Equal(4, SaveManager.instance.carDatas.carDataSlots[0].wheelIndex);
    }

    [Fact]
    public void LanguageCycleStoresTheChoiceAndLabelsTheControl()
    {
        Do("click Settings", "click Language");

        Assert.Equal(1, PlayerPrefs.GetInt("language"));
        Assert.Equal("Turkce", Get<UnityEngine.UI.Text>("LanguageText").text);
        Assert.Equal("Direksiyon", Get<UnityEngine.UI.Text>("ControlText").text);
    }

    [Theory]
    [InlineData("MainMenu", GameMode.GameType.parking)]
    [InlineData("Game", GameMode.GameType.parking)]
    [InlineData("Game", GameMode.GameType.checkpoint)]
    [InlineData("Game", GameMode.GameType.free)]
    [InlineData("Night", GameMode.GameType.night)]
    [InlineData("Drift", GameMode.GameType.TimeAttackDrift)]
    [InlineData("Traffic", GameMode.GameType.traffic)]
    [InlineData("FreeRoam", GameMode.GameType.freeRoam)]
    public void EverySceneLoadsAndRuns(string scene, int gameType)
    {
        Load(scene, gameType);
        Do("wait 3");

        Assert.Contains(Engine.Live(), g => g.activeInHierarchy);
    }
}
