/*
 * Walks through the title scene and its popups. It covers the first-start language choice, the
 * sound option, the records popup, the guides, the store popup, opening a mode's select scene,
 * level selection, the result screen and the locale lookup. Most tests save language 2 before
 * loading; the first test starts with nothing saved.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleTests : SceneTest
{
    [Fact]
    public void LanguageChosenOnTheFirstStartIsKept()
    {
        Load("Title");
        Assert.NotNull(Find("GameOption"));
        // With no language saved, GetInt gives 0, which lies outside 1 to 3, so the texts read
        // Error and the options popup is open.
        Assert.Equal("Error", Text("ClassicMode"));

        Click("Japanese");
        // Choosing Japanese applies at once and saves language 3.
        Assert.Equal("クラシックモード", Text("ClassicMode"));
        Assert.Equal(3, PlayerPrefs.GetInt("Language"));
        Click("Save");
        Assert.Null(Find("GameOption"));

        // On reload the saved language keeps the popup closed and the texts translated.
        Load("Title");
        Assert.Null(Find("GameOption"));
        Assert.Equal("記録", Text("Records"));

        // Saving the reopened options keeps the language.
        Click("Option");
        Click("Save");
        Assert.Equal(3, PlayerPrefs.GetInt("Language"));
    }

    [Fact]
    public void SoundOptionPausesSavesAndSilencesTheButtons()
    {
        PlayerPrefs.SetInt("Language", 2);
        Load("Title");
        Click("Option");
        Assert.Equal("soundOn", Find("Sound").GetComponent<Image>().sprite.name);
        // Output is cleared so that only the sounds of the clicks below are checked.
        Output.GetStringBuilder().Clear();

        // Turning sound off pauses the listener, saves 2 and swaps the sprite; after that, buttons
        // play no sound.
        Click("Sound");
        Assert.True(AudioListener.pause);
        Assert.Equal(2, PlayerPrefs.GetInt("Sound"));
        Assert.Equal("soundOff", Find("Sound").GetComponent<Image>().sprite.name);
        Click("Save");
        Click("Records");
        Assert.DoesNotContain("[sound]", Output.ToString());

        Click("Close");
        Click("Option");
        // Turning sound back on saves 1, and the button sound returns.
        Click("Sound");
        Assert.False(AudioListener.pause);
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal("soundOn", Find("Sound").GetComponent<Image>().sprite.name);
        Assert.Contains("[sound] button", Output.ToString());
    }

    [Fact]
    public void RecordsPopupShowsTheSavedRecordsOfEachMode()
    {
        PlayerPrefs.SetInt("Language", 2);
        // Record keys follow mode_level_record; the popup shows each mode on its own tab.
        PlayerPrefs.SetInt("ClassicMode_Easy_Win", 3);
        PlayerPrefs.SetInt("ClassicMode_Hard_TotalPlaytime", 135);
        PlayerPrefs.SetInt("ComboMode_Normal_MaxCombo", 12);
        PlayerPrefs.SetInt("ServivalMode_Easy_CurWin", 2);
        Load("Title");

        Click("Records");
        Assert.Equal("Classic Mode", Text("title"));
        Assert.Equal("3 times", Text("level1_Result1"));
        // The 135 seconds saved for Classic Hard are shown as 2 min 15 s.
        Assert.Equal("2 min 15 s", Text("level3_Result3"));
        Click("Tab2");
        Assert.Equal("Best combo", Text("level2_Condition1"));
        Assert.Equal("12 times", Text("level2_Result1"));
        Click("Tab3");
        Assert.Equal("Survival Mode", Text("title"));
        // A survival CurWin of 2 is shown as a place out of four players.
        Assert.Equal("2 of 4", Text("level1_Result2"));
    }

    [Fact]
    public void TitleLeadsToTheSelectSceneTheGuidesAndTheStore()
    {
        PlayerPrefs.SetInt("Language", 2);
        Load("Title");

        Click("ComboGuide");
        // The guide text shows at once, and the guide is still present at 2.9 seconds but gone by
        // 3.1.
        Assert.Equal("Keep matching cards before the time runs out", Text("Text"));
        Wait(2.9f);
        Assert.NotNull(Find("ComboModeGuide"));
        Wait(0.2f);
        Assert.Null(Find("ComboModeGuide"));

        Click("FullVersion");
        Click("Store");
        // Store prints an open line with the store address instead of opening it.
        Assert.Contains("[open] market://details?id=com.jalnenia.touchmon_pro", Output.ToString());
        Click("Close");
        Assert.Null(Find("FreeAndBuy"));

        Click("ServivalMode");
        Assert.NotNull(Find("Loading"));
        float early = Find("Slider").GetComponent<Slider>().value;
        // Right after the click the loading slider is part way, and the select scene is up two
        // seconds later.
        Assert.InRange(early, 0.01f, 0.99f);
        Wait(2f);
        Assert.Equal("ServivalMode_Select", Host.sceneName);
        Assert.Equal("Survival Mode", Text("Mode"));
        Assert.Equal("Easy", Text("Level"));
    }

    [Fact]
    public void LevelSelectionStaysWithinThreeLevels()
    {
        PlayerPrefs.SetInt("Language", 2);
        Load("Title");
        Load("FirstMode_Select");
        SelectGameLevel select = Find("SelectGameLevel").GetComponent<SelectGameLevel>();
        // Left is hidden at Easy, and calling SelectLeftButton there still leaves levelNum at 1.
        Assert.Null(Find("Left"));
        select.SelectLeftButton();
        Assert.Equal(1, select.levelNum);

        Click("Right");
        Assert.NotNull(Find("Left"));
        Click("Right");
        // Two Right presses reach Hard with 57 cards; Right is then hidden, and SelectRightButton
        // keeps levelNum at 3.
        Assert.Equal("Hard", Text("Level"));
        Assert.Equal("57 cards", Text("Cards"));
        Assert.Null(Find("Right"));
        select.SelectRightButton();
        Assert.Equal(3, select.levelNum);

        Click("Start");
        // Start records the chosen mode and level as the scene name.
        Assert.Equal("FirstMode_Hard", SelectGameLevel.curSceneName);
    }

    [Fact]
    public void ResultScreenShowsTheSavedRecordsWithTheImageTurning()
    {
        PlayerPrefs.SetInt("Language", 2);
        PlayerPrefs.SetInt("ComboMode_Hard_MaxCombo", 9);
        PlayerPrefs.SetInt("ComboMode_Hard_CurCombo", 4);
        PlayerPrefs.SetInt("CurrentPlayTime", 75);
        Load("Title");
        // The scene name is set by hand so that the result screen reads the ComboMode_Hard records
        // saved above.
        SelectGameLevel.curSceneName = "ComboMode_Hard";
        Load("GameWin");
        Host.Frame(Program.Step);

        Assert.Equal("Combo Mode", Text("modeTitle"));
        Assert.Equal("Hard", Text("modeLevel"));
        // For Combo mode, winCount shows MaxCombo and loseCount shows CurCombo; the 75 saved
        // seconds read as 1 min 15 s.
        Assert.Equal("9", Text("winCount"));
        Assert.Equal("4", Text("loseCount"));
        Assert.Equal("1 min 15 s", Text("curPlayTime"));
        Assert.Equal("Retry", Text("Retry"));
        float angle = Find("WinImage").transform.eulerAngles.z;
        Wait(1f);
        // The win image turns about 90 degrees in one second.
        Assert.InRange(Find("WinImage").transform.eulerAngles.z - angle, 89f, 91f);
    }

    [Fact]
    public void LanguageOutsideOneToThreeGivesError()
    {
        Load("Title");
        // Key 100 in language 2 reads Classic Mode; languages 4 and 0 lie outside 1 to 3 and give
        // Error.
        Assert.Equal("Classic Mode", LocaleXML.GetLocaleParams(100, 2));
        Assert.Equal("Error", LocaleXML.GetLocaleParams(100, 4));
        Assert.Equal("Error", LocaleXML.GetLocaleParams(100, 0));
    }
}
