/*
 * Builds the game's scenes in code from the project's own scripts, as the editor's scene files would,
 * and registers them in build order: 0 "Menu", 1 to 3 the levels. Art and clips are blank named
 * placeholders. The example and the tests both build their scenes here.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    // Parts of the scene built last that no script exposes.
    public static Button PlayButton;
    /// <summary>
    /// Set again on each Level build, so once a level has loaded these point at that level's play
    /// button and labels.
    /// </summary>
    public static TextMeshProUGUI PlayLabel, WaveLabel, HpLabel;
    /// <summary>
    /// Filled on each Menu build: index i holds canvas(i+1) and en(i+1).
    /// </summary>
    public static readonly Canvas[] Canvases = new Canvas[3];
    public static readonly SpriteRenderer[] EnemyPictures = new SpriteRenderer[3];
    public static ProjectTiles Shell;
    private static bool registered;

    public static void Register()
    {
        // Without this guard a second call would append the four scenes again, at build indexes 4
        // to 7.
        if (registered)
        {
            return;
        }
        registered = true;
        Engine.AddScene("Menu", Menu);
        for (int level = 1; level <= 3; level++)
        {
            // All three levels share this one builder, so build indexes 1, 2 and 3 produce
            // identical scenes.
            Engine.AddScene("Level" + level, Level);
        }
    }

    // A GameObject at (x, y), with a circle collider when radius is above 0.
    private static GameObject Place(string name, string tag, float x = 0f, float y = 0f, float radius = 0f)
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.position = new Vector3(x, y, 0f);
        // Only objects given a radius get a collider, so spawn points and SP can never be hit by
        // the mouse raycast or take part in triggers.
        if (radius > 0f)
        {
            go.AddComponent<Collider2D>().radius = radius;
        }
        return go;
    }

    private static T Make<T>(string name) where T : Component
    {
        return Place(name, "Untagged").AddComponent<T>();
    }

    private static TextMeshProUGUI Label(string name, string text)
    {
        TextMeshProUGUI label = Make<TextMeshProUGUI>(name);
        label.text = text;
        return label;
    }

    private static void Menu()
    {
        MenuLvl menu = Make<MenuLvl>("MenuLvl");
        menu.lvl2b = Make<Button>("lvl2b");
        menu.lvl3b = Make<Button>("lvl3b");
        Scene screens = Make<Scene>("Scene");
        for (int i = 0; i < 3; i++)
        {
            Canvases[i] = Make<Canvas>("canvas" + (i + 1));
            // Only canvas3 starts enabled, and every enemy picture starts hidden.
            Canvases[i].enabled = i == 2;
            EnemyPictures[i] = Make<SpriteRenderer>("en" + (i + 1));
            EnemyPictures[i].enabled = false;
            // Set looks each field up by name and throws when no serialized field has that name,
            // so these strings must match the script's fields exactly.
            screens.Set("canvas" + (i + 1), Canvases[i].gameObject).Set("en" + (i + 1), EnemyPictures[i].gameObject);
        }
        Setting setting = Make<Setting>("Setting");
        setting.slider = Make<Slider>("slider");
        setting.slider.value = 1f;
        setting.valueCount = Label("valueCount", "100");
    }

    private static void Level()
    {
        // The path in walking order, put in the scene backwards: Enemy sorts its points by name.
        float[,] path = { { -4f, 0f }, { -4f, 3f }, { 4f, 3f } };
        // Counting down places Path3 at (4, 3) first, then Path2 at (-4, 3) and Path1 at (-4, 0),
        // so a search by tag meets them in the order 3, 2, 1.
        for (int i = path.GetLength(0); i > 0; i--)
        {
            Place("Path" + i, "Path", path[i - 1, 0], path[i - 1, 1], 0.2f);
        }
        Place("Finish", "Finish", 4f, -1f, 0.3f);
        for (int i = 0; i < 3; i++)
        {
            // x = 2i - 2 puts the three spawn points at x = -2, 0 and 2, on y = -4.
            Place("SpawnPoint" + i, "SpawnPointsGears", 2f * i - 2f, -4f);
        }
        // Program drags the gear to the first GearsSide object it finds, which is Side0 because it
        // is placed first.
        Place("Side0", "GearsSide", -7f, 1.5f, 0.6f);
        Place("Side1", "GearsSide", 0f, 1.5f, 0.6f);
        Place("Delete", "Delete", 6f, -4f, 0.6f);

        // The enemy leaves the scene before its scripts are added. The scripts stay on the object,
        // so every clone still gets them, with health 2 and reward 1.
        GameObject enemy = Engine.Prefab(Place("Enemy", "Enemy", 0f, 0f, 0.3f));
        enemy.AddComponent<Enemy>().Set("speed", 1f).Set("defspeed", 1f).Set("health", 2).Set("rewardAmount", 1);
        enemy.AddComponent<Animator>();

        Manager manager = Make<Manager>("Manager");
        manager.gameObject.AddComponent<AudioSource>();
        PlayButton = Make<Button>("playbtn");
        PlayLabel = PlayButton.gameObject.AddComponent<TextMeshProUGUI>();
        WaveLabel = Label("currentWave", "Волна 1");
        HpLabel = Label("HPp", "3");
        manager.PriceTwr = Label("PriceTwr", "1");
        manager.TotalMoneyLabel = Label("TotalMoneyLabel", "10");
        manager.prog = Make<Image>("prog");
        // The array e holds only this enemy prefab. playButton takes the play button's label, and
        // playbtn takes the button itself.
        manager.Set("SP", Place("SP", "Untagged", -8f, 0f)).Set("e", new[] { enemy }).Set("SpawnEnemies", 1)
            .Set("TotalWaves", 2).Set("playButton", PlayLabel).Set("playbtn", PlayButton)
            .Set("currentWave", WaveLabel).Set("HPp", HpLabel);

        SoundManager sounds = Make<SoundManager>("SoundManager");
        foreach (string clip in new[] { "rock", "death", "gameover", "hit", "newgame", "towerbuild", "arrow" })
        {
            sounds.Set(clip, new AudioClip { name = clip });
        }

        LevelController end = Make<LevelController>("LevelController");
        end.img1 = Make<SpriteRenderer>("img1").gameObject;
        end.img2 = Make<SpriteRenderer>("img2").gameObject;
        end.img3 = Make<SpriteRenderer>("img3").gameObject;
        end.img4 = Make<SpriteRenderer>("img4").gameObject;
        end.kill = Label("kill", "0");
        end.nag = Label("nag", "0");
        end.canv = Make<Canvas>("canv");

        // Each gear's projectTiles refers to this one prefab component. Instantiate copies that
        // reference as it is, so every gear clone keeps pointing at this shell.
        Shell = Engine.Prefab(Place("Shell", "Shell", 0f, 0f, 0.1f)).AddComponent<ProjectTiles>()
            .Set("attackDamage", 1).Set("freezDmg", 0.5f);
        RandomSpawn spawner = Make<RandomSpawn>("RandomSpawn");
        for (int tier = 0; tier < 4; tier++)
        {
            GameObject gear = Engine.Prefab(Place("Gear" + tier, "Untagged", 0f, 0f, 0.4f));
            // Radius grows by 0.5 a tier: tiers 0 to 3 get 2.5, 3, 3.5 and 4.
            gear.AddComponent<TowerControll>().Set("timeBetweenAttacks", 0.5f).Set("Radius", 2.5f + 0.5f * tier)
                .Set("projectTiles", Shell);
            gear.AddComponent<MovementObjects>();
            spawner.pref.Add(gear);
        }
        // Gears starts with only the tier-0 prefab.
        spawner.Gears.Add(spawner.pref[0]);

        Buy shop = Make<Buy>("Buy");
        shop.buy1 = Make<Button>("buy1");
        shop.buy2 = Make<Button>("buy2");
        shop.buy3 = Make<Button>("buy3");
        shop.one = Place("one", "Untagged");
        shop.two = Place("two", "Untagged");
        shop.three = Place("three", "Untagged");
        shop.one1 = Make<Animator>("one1").gameObject;
        shop.two2 = Make<Animator>("two2").gameObject;
        shop.three3 = Make<Animator>("three3").gameObject;
        shop.diamlab = Label("diamlab", "0");
    }
}
