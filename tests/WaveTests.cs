/*
 * Plays level 1 through starting waves, enemies escaping, game over and the level's end, reading
 * labels from Scenes and counters from Manager. Waves grow from 5 to 8 to 12 enemies. KillWave
 * waits until a wave has fully spawned and then kills every enemy, which ends the wave and sets up
 * the next button press. LevelController.instance shows the end screen and saves the completed
 * level and the diamonds in PlayerPrefs, and the outcome depends on what was already saved.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Jobs 5, 6 and 11: waves, game over and the level's end.
public class WaveTests : Play
{
    [Fact]
    public void WavesGrowUntilTheLevelIsWon()
    {
        Load(1);
        Assert.Equal("Начать игру", Scenes.PlayLabel.text);
        // Pressing play sets the wave label and hides the button at once. The first enemy appears
        // one frame later near x = -8, a second after 50 frames and all five by about 350.
        Manager.PlayButtonPressed();
        Assert.Equal("Волна 1", Scenes.WaveLabel.text);
        Assert.False(Scenes.PlayButton.gameObject.activeSelf);
        Engine.Run(1);
        Assert.Single(Manager.EnemyList);
        Assert.Equal(-8f, Manager.EnemyList[0].transform.position.x, 1);
        Engine.Run(50);
        Assert.Equal(2, Manager.EnemyList.Count);
        Engine.Run(300);
        Assert.Equal(5, Manager.EnemyList.Count);

        foreach (int enemies in new[] { 5, 8, 12 })
        {
            Assert.Equal(enemies, Manager.TotalEnemies);
            KillWave();
            Assert.Equal(enemies, Manager.TotalKilled);
            // After the twelfth kill the button is not pressed between waves; the end canvas shows
            // 12 kills, and pressing play again starts over at wave 1.
            if (enemies < 12)
            {
                Assert.Equal("Следующая волна.", Scenes.PlayLabel.text);
                Manager.PlayButtonPressed();
            }
        }
        Assert.Equal("Волна 3", Scenes.WaveLabel.text);
        Assert.True(LevelController.instance.canv.enabled);
        Assert.Equal("12", LevelController.instance.kill.text);
        Manager.PlayButtonPressed();
        Assert.Equal("Волна 1", Scenes.WaveLabel.text);
    }

    [Fact]
    public void ThreeEscapesEndTheGameAndTheButtonStartsAgain()
    {
        Load(1);
        Manager.PlayButtonPressed();
        GameObject gear = PlaceGear();
        // A tower on a slot, which the restart must clear later.
        Program.Drag(gear, GameObject.FindGameObjectsWithTag("GearsSide")[1].transform.position);
        Engine.Run(100);
        Vector3 finish = GameObject.FindWithTag("Finish").transform.position;
        // An enemy moved onto the finish counts as an escape on the next frame and takes HP from 3
        // to 2.
        Manager.EnemyList[0].transform.position = finish;
        Engine.Run(1);
        Assert.Equal("2", Scenes.HpLabel.text);
        Assert.Equal(1, Manager.TotalEscaped);
        Engine.Run(250);
        Assert.Equal(4, Manager.EnemyList.Count);
        // Sending all four listed enemies to the finish takes HP to 0, plays the game-over sound
        // and relabels the button.
        Manager.EnemyList.ForEach(enemy => enemy.transform.position = finish);
        Engine.Run(1);
        Assert.Equal("0", Scenes.HpLabel.text);
        Assert.Contains("gameover", Sounds());
        Assert.Equal("Начать снова!", Scenes.PlayLabel.text);

        // The restart removes the tower, frees both slots, restores HP 3, money 10 and price 1,
        // and sets a first wave of 5 with no enemies; a second press starts it.
        Manager.PlayButtonPressed();
        Assert.False(gear);
        Assert.Empty(GameObject.FindGameObjectsWithTag("SideFull"));
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("GearsSide").Length);
        Assert.Equal(new[] { "3", "10", "1" }, new[] { Scenes.HpLabel.text, Manager.TotalMoneyLabel.text, Manager.PriceTwr.text });
        Assert.Equal(5, Manager.TotalEnemies);
        Assert.Empty(Manager.EnemyList);
        Manager.PlayButtonPressed();
        Assert.Equal("Волна 1", Scenes.WaveLabel.text);
        Assert.False(Scenes.PlayButton.gameObject.activeSelf);
    }

    [Fact]
    public void AWinShowsTheEndScreenAndSavesProgress()
    {
        PlayerPrefs.SetInt("Diam", 2);
        Load(1);
        LevelController end = LevelController.instance;
        Assert.False(end.canv.enabled || end.img1.GetComponent<SpriteRenderer>().enabled || end.img4.GetComponent<SpriteRenderer>().enabled);
        // Starting from 2 diamonds, winning level 1 shows the end screen with a reward of 1, saves
        // level 1 as complete and raises the diamonds to 3.
        end.isEndGame();
        Assert.True(end.canv.enabled && end.img1.GetComponent<SpriteRenderer>().enabled && end.img4.GetComponent<SpriteRenderer>().enabled);
        Assert.Equal("1", end.nag.text);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelComplete"));
        Assert.Equal(3, PlayerPrefs.GetInt("Diam"));
        end.NextLevel();
        Engine.Run(1);
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void ReplayedAndLastLevelsSaveNoLevelAndTheLastGoesToTheMenu()
    {
        PlayerPrefs.SetInt("LevelComplete", 2);
        Load(1);
        // With level 2 already saved, winning level 1 does not lower it, and winning level 3 saves
        // no level either. The two rewards still add up to 4 diamonds.
        LevelController.instance.isEndGame();
        Assert.Equal(2, PlayerPrefs.GetInt("LevelComplete"));

        Load(3);
        LevelController.instance.isEndGame();
        Assert.Equal(2, PlayerPrefs.GetInt("LevelComplete"));
        Assert.Equal(4, PlayerPrefs.GetInt("Diam"));
        // After the last level is won, the menu scene loads by itself within 51 frames.
        Engine.Run(51);
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
    }
}
