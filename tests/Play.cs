using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one shared loop, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on the example's scenes with nothing saved, and plays through the scripts' own calls.
public abstract class Play
{
    protected Play()
    {
        Console.SetError(TextWriter.Null);
        Scenes.Register();
        Engine.quit = false;
        Input.mouseHeld = false;
        foreach (string key in new[] { "LevelComplete", "Diam", "BUY" })
        {
            PlayerPrefs.DeleteKey(key);
        }
    }

    protected static Manager Manager { get { return Loader<Manager>.Instance; } }

    protected static void Load(int scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Run(1);
    }

    protected static string[] Sounds()
    {
        return Manager.AudioSource.played.Select(clip => clip.name).ToArray();
    }

    protected static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    // Places a gear as the shop's button does, and lets it start.
    protected static GameObject PlaceGear()
    {
        Loader<RandomSpawn>.Instance.spawn();
        Engine.Run(1);
        return Find<MovementObjects>().gameObject;
    }

    // Runs until the wave's enemies are all out (a bounded number of frames), then kills them.
    protected static void KillWave()
    {
        for (int frame = 0; frame < 2000 && Manager.EnemyList.Count < Manager.TotalEnemies; frame++)
        {
            Engine.Step();
        }
        foreach (Enemy enemy in Manager.EnemyList.ToArray())
        {
            enemy.EnemiHit(100, 0f);
        }
    }
}
