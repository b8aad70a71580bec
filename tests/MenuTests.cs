/*
 * Covers the menu scene: the console report from Program.Main, the level buttons unlocked by saved
 * progress, level loading, the three canvases, exit and the volume slider. Console.Out is swapped
 * to capture Main's output and is restored in finally, so later tests write to the real console
 * again even if Main throws.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Jobs 1 to 4: the start, the level menu, the screens and quitting, the volume.
public class MenuTests : Play
{
    [Fact]
    public void StartLoadsTheMenuAndPlaysAWaveOfLevel1()
    {
        StringWriter screen = new StringWriter();
        TextWriter output = Console.Out;
        Console.SetOut(screen);
        try
        {
            Program.Main();
        }
        finally
        {
            Console.SetOut(output);
        }
        string[] lines = screen.ToString().Split('\n');
        Assert.Equal("Menu: level 2 locked, level 3 locked", lines[0]);
        Assert.StartsWith("Level 1 opened: button \"Начать игру\"", lines[1]);
        Assert.Contains("Wave over: button \"Следующая волна.\", Волна 1, HP 3, money 14, gear price 6, kills 5", lines[5]);
    }

    /// <summary>
    /// A saved level of 0 locks both levels, 1 unlocks level 2, and 2 or more unlocks level 3 as
    /// well.
    /// </summary>
    [Theory]
    [InlineData(0, false, false)]
    [InlineData(1, true, false)]
    [InlineData(2, true, true)]
    [InlineData(3, true, true)]
    public void LevelMenuUnlocksFromTheSavedLevel(int completed, bool level2, bool level3)
    {
        PlayerPrefs.SetInt("LevelComplete", completed);
        Load(0);
        MenuLvl menu = Find<MenuLvl>();
        Assert.Equal(level2, menu.lvl2b.interactable);
        Assert.Equal(level3, menu.lvl3b.interactable);
    }

    [Fact]
    public void LevelMenuLoadsALevelAndResetForgetsProgress()
    {
        PlayerPrefs.SetInt("LevelComplete", 2);
        PlayerPrefs.SetInt("Diam", 4);
        Load(0);
        MenuLvl menu = Find<MenuLvl>();
        // Reset locks both buttons and zeroes both saved keys, which is checked as a sum of 0.
        menu.Reset();
        Assert.False(menu.lvl2b.interactable || menu.lvl3b.interactable);
        Assert.Equal(0, PlayerPrefs.GetInt("LevelComplete") + PlayerPrefs.GetInt("Diam"));
        // LoadTo takes effect on the next frame, after which the level's Manager can be found.
        menu.LoadTo(2);
        Engine.Run(1);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Find<Manager>());
    }

    [Fact]
    public void ScreensShowOneCanvasEachAndExitStopsTheLoop()
    {
        Load(0);
        Scene screens = Find<Scene>();
        // Each screen method enables one of the three canvases, and the enemy pictures show only
        // on the enemy screen.
        screens.Enemy();
        Assert.Equal(new[] { true, false, false }, Scenes.Canvases.Select(c => c.enabled));
        Assert.All(Scenes.EnemyPictures, picture => Assert.True(picture.enabled));
        screens.Gears();
        Assert.Equal(new[] { false, true, false }, Scenes.Canvases.Select(c => c.enabled));
        Assert.All(Scenes.EnemyPictures, picture => Assert.False(picture.enabled));
        screens.Back();
        Assert.Equal(new[] { false, false, true }, Scenes.Canvases.Select(c => c.enabled));
        Assert.All(Scenes.EnemyPictures, picture => Assert.False(picture.enabled));

        screens.LoadScene(3);
        Engine.Run(1);
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
        Load(0);
        Find<Scene>().Exit();
        // After Exit the loop stops, so Run reports that 0 frames were played.
        Assert.Equal(0, Engine.Run(5));
    }

    [Fact]
    public void VolumeFollowsTheSliderEveryFrame()
    {
        Load(0);
        Setting setting = Find<Setting>();
        foreach (float value in new[] { 0.3f, 0.7f })
        {
            // The volume is copied from the slider during a frame, so the check runs only after
            // Engine.Run.
            setting.slider.value = value;
            Engine.Run(1);
            Assert.Equal(value, AudioListener.volume);
        }
    }
}
