/*
 * xUnit tests that load the 01_menu scene through the Play base class and drive it with scripted
 * input, checking the main menu, the location slider, level selection and loading, the bonus and
 * demo locations, Russian texts, the fading hints and the scene's lighting. Choices are stored
 * through the stub PlayerPrefs, which keeps them in a file between tests, so each test that needs
 * a location sets it with LevelSelect.SetLocation before Start. Static flags such as CONST.IS_DEMO
 * and RenderSettings.fog are set before loading, and IS_DEMO is cleared in finally.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void StartThenTheCentredLocationThenAnOpenLevelLoadsTheGame()
    {
        // Three stars stored for location 0 before loading must show on its stars label as "03".
        PlayerPrefs.SetInt("am_d3d_stars_0", 3);
        LevelSelect.SetLocation(0);
        Start("01_menu");
        string shown = Run("down 400 300", "up 400 300", "show");
        Assert.Contains("LOCATION_0/levels (-6.00, 0.50, 0.00) \"01\"", shown);
        Assert.Contains("LOCATION_0/stars (-6.00, -0.50, 0.00) \"03\"", shown);
        shown = Run("down 100 300", "up 100 300", "show");
        Assert.Contains("\"LEVELS\"", shown);
        Assert.DoesNotContain("LEVEL_1/button_locked", shown);
        Assert.Contains("LEVEL_2/button_locked", shown);
        // A tap on a locked level loads nothing; an open one calls LoadLevel, stores level 1, and
        // LevelGame exists once the stub builds the scene at the frame's end.
        Assert.DoesNotContain("LoadLevel", Run("down 400 450", "up 400 450"));
        Assert.Contains("LoadLevel: 02_game", Run("down 250 450", "up 250 450"));
        Assert.Equal(1, PlayerPrefs.GetInt("am_d3d_level", -1));
        Assert.NotNull(Get<LevelGame>());
    }

    [Fact]
    public void TheBonusLocationHidesItsBonusButtonsAndNumbersItsLevelsBackByFive()
    {
        LevelSelect.SetLocation(5);
        Start("01_menu");
        string shown = Run("down 400 300", "up 400 300", "down 700 300", "up 700 300", "show");
        // The bonus location numbers its levels back by five, so level 6 rather than 5 shows the
        // lock, and the level picked here is stored as 100.
        Assert.DoesNotContain("/LEVEL_0 (", shown);
        Assert.DoesNotContain("LEVEL_5/button_locked", shown);
        Assert.Contains("LEVEL_6/button_locked", shown);
        Run("down 100 350", "up 100 350");
        Assert.Equal(100, PlayerPrefs.GetInt("am_d3d_level", -1));
    }

    [Fact]
    public void ASlideSnapsByItsDirectionAndATooShortDragIsATap()
    {
        LevelSelect.SetLocation(2);
        Start("01_menu");
        // A 10-pixel drag counts as a tap and keeps location 2; 40 pixels left snaps to 3 and 40
        // right back to 2, with 0.3 seconds for the snap.
        Run("down 400 300", "up 400 300", "down 600 100", "move 590 100", "up 590 100", "wait 0.3");
        Assert.Equal(2, LevelSelect.GetLocation());
        Run("down 600 100", "move 560 100", "up 560 100", "wait 0.3");
        Assert.Equal(3, PlayerPrefs.GetInt("am_d3d_location", -1));
        Run("down 600 100", "move 640 100", "up 640 100", "wait 0.3");
        Assert.Equal(2, PlayerPrefs.GetInt("am_d3d_location", -1));
    }

    [Fact]
    public void BackAndEscapeGoToTheLocationsThenToTheMainMenu()
    {
        LevelSelect.SetLocation(0);
        Start("01_menu");
        Run("down 400 300", "up 400 300", "down 100 300", "up 100 300");
        // Back returns from the levels to the locations, and Escape from there reaches the main
        // menu with nothing named LevelSelect shown.
        Assert.Contains("\"LOCATIONS\"", Run("down 50 50", "up 50 50", "show"));
        string shown = Run("key Escape", "show");
        Assert.Contains("MainMenu/START", shown);
        Assert.DoesNotContain("LevelSelect", shown);
    }

    [Fact]
    public void DemoModeLocksLocationsAndItsWebOverlayClosesWithOk()
    {
        CONST.IS_DEMO = true;
        try
        {
            LevelSelect.SetLocation(1);
            Start("01_menu");
            // Location 1 is locked with the web material; tapping it opens the _web overlay and a
            // tap on OK closes it.
            Assert.Contains("LOCATION_1/lock (-3.60, 0.00, -0.50) material web", Run("down 400 300", "up 400 300", "show"));
            Assert.Contains("/_web ", Run("down 220 300", "up 220 300", "show"));
            Assert.DoesNotContain("/_web ", Run("down 400 180", "up 400 180", "show"));
        }
        finally
        {
            // Cleared even when an assert fails, since the flag is static and other tests read it.
            CONST.IS_DEMO = false;
        }
    }

    [Fact]
    public void ARussianDeviceGetsRussianTextsFontAndTextures()
    {
        // The second argument gives the device's locale; after six seconds the hints are shown, in
        // Russian with rus_font and logo_rus, otherwise in English with logo_eng.
        Start("01_menu", "ru_RU.UTF-8");
        string shown = Run("wait 6", "show");
        Assert.Contains("hint_SOUND (-7.00, 4.00, 0.00) \"ЗВУК\" font rus_font material help_font", shown);
        Assert.Contains("texture logo_rus", shown);
        Start("01_menu");
        shown = Run("wait 6", "show");
        Assert.Contains("hint_SOUND (-7.00, 4.00, 0.00) \"SOUND\" material help_font", shown);
        Assert.Contains("texture logo_eng", shown);
    }

    [Fact]
    public void RussianTextWithAColourLeavesTheSharedFontMaterialAlone()
    {
        Start("01_menu", "ru");
        TextMesh tm = Get("locationText").GetComponent(typeof(TextMesh)) as TextMesh;
        // The colour must go to the text's own material (green 0) while the shared rusFontMat
        // keeps green 1.
        Localization.SetTextMesh(tm, new Color(1, 0, 0), "LOCATIONS", "ЛОКАЦИИ");
        Assert.Equal("ЛОКАЦИИ", tm.text);
        Assert.Equal(0, tm.renderer.material.color.g);
        Assert.Equal(1, Get<Localization>().rusFontMat.color.g);
    }

    [Fact]
    public void HintsFadeInAndOutThenWaitAndStartOverWithTheMainMenu()
    {
        Start("01_menu");
        GameObject hint = Get("hint_SOUND");
        Material font = Get<HelpAnim>().materialsToAnim[2];
        // Times from load: hidden at 0.9 s, shown with alpha 0.7 at 6.0 s, hidden at 11.2 s and
        // 16.8 s, shown again at 17.3 s; back at the main menu, hidden at 2.8 s and shown at 3.2
        // s.
        Run("wait 0.9");
        Assert.False(hint.active);
        Run("wait 5.1");
        Assert.True(hint.active);
        Assert.Equal(0.7f, font.color.a, 2);
        Run("wait 5.2");
        Assert.False(hint.active);
        Run("wait 5.6");
        Assert.False(hint.active);
        Run("wait 0.5");
        Assert.True(hint.active);
        Run("down 400 300", "up 400 300", "key Escape", "wait 2.8");
        Assert.False(hint.active);
        Run("wait 0.4");
        Assert.True(hint.active);
    }

    [Fact]
    public void TheScenesLightingIsAppliedOnLoadAndSaveTakesTheCurrentOne()
    {
        // Fog is off before loading so the scene must switch it on; Save then copies the current
        // fog density 0.5 into Environment.
        RenderSettings.fog = false;
        Start("01_menu");
        Assert.True(RenderSettings.fog);
        Assert.Equal(0.3f, RenderSettings.ambientLight.r);
        RenderSettings.fogDensity = 0.5f;
        Get<Environment>().Save();
        Assert.Equal(0.5f, Get<Environment>().fogDensity);
    }
}
