/*
 * Loads the menu scene and clicks its buttons by name to check how MenuManager handles a range of
 * tasks. These include PlayerPrefs defaults, level unlocks, level-grid layout, sound and control
 * type, mode and level starts, and tap logging. LoadMenu runs one frame after loading scene 0 and
 * then returns the scene's MenuManager.
 */
using LANRIDOR;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : EngineTest
{
    private static MenuManager LoadMenu()
    {
        Engine.LoadScene(0);
        Frames(1f / 30f);
        return Object.FindObjectOfType<MenuManager>();
    }

    [Fact]
    public void LaunchSetsDefaultsUnlocksBuildsTheGridAndAppliesTheControlType()
    {
        PlayerPrefs.SetInt("levelStars1", 2);
        PlayerPrefs.SetInt("levelStars2", -1);
        PlayerPrefs.SetInt("levelStars12", 3);
        PlayerPrefs.SetInt("controlType", 2);
        MenuManager menu = LoadMenu();

        Assert.Equal(1f, PlayerPrefs.GetFloat("sound"));
        Assert.Equal(0, PlayerPrefs.GetInt("scores"));
        // Level 2 was stored as −1 but comes out as 0 once level 1 has stars. Level 3 takes −1,
        // and no key beyond level 12 is written.
        Assert.Equal(0, PlayerPrefs.GetInt("levelStars2"));
        Assert.Equal(-1, PlayerPrefs.GetInt("levelStars3"));
        Assert.False(PlayerPrefs.HasKey("levelStars13"));
        Assert.Equal(12, menu.levelButtons.Length);
        for (int i = 1; i < 12; i++)
        {
            Assert.Equal("btnLevel" + (i + 1), menu.levelButtons[i].name);
            Assert.Equal(i + 1, menu.levelButtons[i].levelNumber);
            Assert.Equal((i + 1).ToString(), menu.levelButtons[i].textLevelNumber.text);
        }
        Assert.Equal("1", menu.levelButtons[0].textLevelNumber.text);
        Assert.Equal(2, menu.panelLevel.constraintCount);
        Assert.True(menu.panelLevelSwipe.enabled);
        // With 12 levels in 2 rows there are 6 columns, so the border is 1080·1.33 − 6·240 =
        // 1436.4 − 1440 = −3.6.
        Assert.Equal(1080 * 1.33f - 6 * 1080 / 4.5f, menu.panelLevelSwipe.leftBorderX, 3);
        // Only the stored control type 2 gets full alpha, and the other images are dimmed to 0.25.
        Assert.Equal(new[] { 0.25f, 0.25f, 1f }, System.Array.ConvertAll(menu.controlTypeImage, image => image.color.a));
    }

    [Fact]
    public void LayoutFollowsTheLevelCount()
    {
        MenuManager menu = LoadMenu();
        menu.LevelMax = 4;
        menu.PlayerPrefsLoad();
        // Four levels fit one row and eight fit two centred rows. Neither needs the swipe panel.
        Assert.Equal(1, menu.panelLevel.constraintCount);
        Assert.False(menu.panelLevelSwipe.enabled);
        menu.LevelMax = 8;
        menu.PlayerPrefsLoad();
        Assert.Equal(2, menu.panelLevel.constraintCount);
        Assert.Equal(TextAnchor.MiddleCenter, menu.panelLevel.childAlignment);
        Assert.False(menu.panelLevelSwipe.enabled);
        menu.LevelMax = 9;
        menu.PlayerPrefsLoad();
        // Nine levels in two rows make 5 columns, so the border is 1436.4 − 1200 = 236.4.
        Assert.Equal(1080 * 1.33f - 5 * 1080 / 4.5f, menu.panelLevelSwipe.leftBorderX, 3);
    }

    [Fact]
    public void PlayShowsLocksAndStarsAndAClonedLevelButtonLoadsItsLevel()
    {
        PlayerPrefs.SetInt("levelStars1", 3);
        PlayerPrefs.SetInt("levelStars2", 0);
        MenuManager menu = LoadMenu();
        Click("PlayGameMM");
        Assert.True(menu.popupLevels.activeSelf);
        Assert.False(menu.popupMainMenu.activeSelf);
        Assert.Equal(1, Count("Flurry: Tap Play Game MM {Tap Play Game MM=Tap Play Game MM}"));
        LevelButton first = menu.levelButtons[0], second = menu.levelButtons[1], third = menu.levelButtons[2];
        Assert.True(System.Array.TrueForAll(first.stars, star => star.activeSelf));
        Assert.False(first.lockImage.activeSelf);
        Assert.False(second.lockImage.activeSelf);
        // Level 2 has 0 stars and is open, while level 3 is still −1, so it shows its lock and
        // cannot be clicked.
        Assert.True(third.lockImage.activeSelf);
        Assert.False(third.GetComponent<Button>().interactable);

        // btnLevel2 is a clone, so this also checks that its click listener now targets the clone
        // and passes level 2, not the first button's level.
        Click("btnLevel2");
        Assert.Equal(2, PlayerPrefs.GetInt("levelCurrent"));
        Assert.NotNull(Object.FindObjectOfType<MissionManager>());
        Assert.Null(Object.FindObjectOfType<MenuManager>());
    }

    [Fact]
    public void PlayWithOneLevelLoadsTheGameAtOnce()
    {
        LoadMenu();
        // levelMax is set after loading, so Play reads it at click time. With one level it skips
        // the level popup.
        PlayerPrefs.SetInt("levelMax", 1);
        Click("PlayGameMM");
        Assert.Equal(1, PlayerPrefs.GetInt("levelCurrent"));
        Assert.NotNull(Object.FindObjectOfType<MissionManager>());
    }

    [Fact]
    public void SoundOffSavesAndMutesAndOnRestoresAndControlTypeDimsTheOthers()
    {
        MenuManager menu = LoadMenu();
        Click("OptionsMM");
        Click("SoundButton");
        Assert.Equal(1f, menu.soundSlider.value);
        menu.soundSlider.value = 0.7f;
        // Muting saves the slider's 0.7 to PlayerPrefs before zeroing the slider. The next click
        // brings 0.7 back.
        Click("SoundButton");
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("sound"));
        Assert.False(menu.cameraAudioListener.enabled);
        Assert.Same(menu.soundDisabled, menu.imageSoundButton.sprite);
        Assert.Equal(0f, menu.soundSlider.value);
        Click("SoundButton");
        Assert.True(menu.cameraAudioListener.enabled);
        Assert.Same(menu.soundEnabled, menu.imageSoundButton.sprite);
        Assert.Equal(0.7f, menu.soundSlider.value);

        Click("ControlType1");
        Assert.Equal(new[] { 0.25f, 1f, 0.25f }, System.Array.ConvertAll(menu.controlTypeImage, image => image.color.a));
        Assert.Equal(1, PlayerPrefs.GetInt("controlType"));
    }

    [Fact]
    public void ModesStoreTheFlagAndLoadTheGame()
    {
        LoadMenu();
        Click("MultiplayerModeMM");
        Assert.Equal(1, Count("Flurry: Start Mode Multiplayer {Start Mode Multiplayer=Start Mode Multiplayer}"));
        // Multiplayer only logs its tap and leaves the menu scene loaded.
        Assert.NotNull(Object.FindObjectOfType<MenuManager>());
        Click("MissionsModeMM");
        Assert.Equal(1, PlayerPrefs.GetInt("MissionsMode"));
        Assert.True(MissionManager.Instance.missionMode);
        Assert.Equal(1, Count("Flurry: Start Mode Missions {Start Mode Missions=Start Mode Missions}"));
        LoadMenu();
        Click("FreePlayModeMM");
        Assert.Equal(0, PlayerPrefs.GetInt("MissionsMode"));
        Assert.False(MissionManager.Instance.missionMode);
        Assert.Equal(1, Count("Flurry: Start Mode Free play {Start Mode Free play=Start Mode Free play}"));
    }

    [Fact]
    public void LinksOpenAndAreLoggedAndQuitEnds()
    {
        LoadMenu();
        foreach (string[] tap in new[] { new[] { "RateGameMM", "Tap Rate App MM" }, new[] { "MoreAppsMM", "Tap More Games MM" }, new[] { "CrossPromoMM", "Tap Crosspromo MM" }, new[] { "YoutubeMM", "Tap YouTube MM" } })
        {
            Click(tap[0]);
            Assert.Equal(1, Count("Flurry: " + tap[1] + " {" + tap[1] + "=" + tap[1] + "}"));
        }
        // Of the four link taps, only the rate button's URL is checked.
        Assert.Equal(1, Count("Open URL: https://example.com/rate"));
        Click("QuitMM");
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void LevelPanelEasesTowardTheDragAndStaysBetweenItsBorders()
    {
        MenuManager menu = LoadMenu();
        Click("PlayGameMM");
        Transform panel = menu.panelLevelSwipe.transform;
        Input.mousePosition = new Vector3(1000f, 500f, 0f);
        menu.panelLevelSwipe.SetActiveSwipe(true);
        Input.mousePosition = new Vector3(700f, 500f, 0f);
        Frames(1f / 30f);
        // After a 300-pixel drag to the left, one frame moves the panel only 10, from 960 to 950,
        // so the panel eases toward the drag instead of jumping.
        Assert.Equal(950f, panel.position.x, 2);
        Input.mousePosition = new Vector3(-9000f, 500f, 0f);
        Frames(5f);
        Assert.Equal(menu.panelLevelSwipe.leftBorderX, panel.position.x, 3);
        Input.mousePosition = new Vector3(9000f, 500f, 0f);
        Frames(5f);
        // Dragging far either way stops the panel at leftBorderX on one side and at 960 on the
        // other.
        Assert.Equal(960f, panel.position.x, 3);
    }
}
