/*
 * Runs the waves of a level: counts spawned, killed and escaped enemies, keeps HP, money and tower
 * price with their labels, and decides between next wave, game over and win. Enemies register on
 * Start and report kills and escapes back. Each report calls IsWaveOver, which sets the state and
 * shows the play button with matching text. PlayButtonPressed acts on that state, clears the field
 * and starts the Spawn coroutine, and wave sizes grow each wave.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Manager : Loader<Manager>
{
    /// <summary>
    /// Outcome of the last wave; it starts at the enum's default value and is read by showmenu and
    /// PlayButtonPressed.
    /// </summary>
    private gameStatus currentStatus;
    [SerializeField] private GameObject SP;
    [SerializeField] private GameObject[] e;
    public List<Enemy> EnemyList = new List<Enemy>();
    private int waveNumber;
    /// <summary>
    /// Size of the current wave; it is also the divisor for per-kill Fill steps and the total that
    /// kills plus escapes must reach.
    /// </summary>
    [SerializeField] public int TotalEnemies = 5;
    [SerializeField] private int TotalWaves = 10;
    /// <summary>
    /// Enemies created per spawn step; 0 disables spawning.
    /// </summary>
    [SerializeField] private int SpawnEnemies;
    private int totalEscaped;
    private int roundEscaped;
    private int totalKilled;
    private const float spawnDelay = 1f;
    private int enemiesSpawned;
    private AudioSource audioSource;
    private int hp = 3;
    [SerializeField] private TextMeshProUGUI playButton;
    [SerializeField] private Button playbtn;
    [SerializeField] private TextMeshProUGUI currentWave;
    [SerializeField] private TextMeshProUGUI HPp;
    [SerializeField] public TextMeshProUGUI PriceTwr;
    [SerializeField] public TextMeshProUGUI TotalMoneyLabel;
    [SerializeField] public float Fill;
    [SerializeField]
    public Image prog;
    private GameObject[] gears;
    private GameObject[] slots;
    private int priceT = 1;

    /// <summary>
    /// The TotalMoney property also updates the label; assigning this field directly does not.
    /// </summary>
    public int totalMoney = 10;
    public int TotalMoney
    {
        get { return totalMoney; }
        set
        {
            totalMoney = value;
            TotalMoneyLabel.text = totalMoney.ToString();
        }
    }
    public int TotalEscaped
    {
        get { return totalEscaped; }
        set { totalEscaped = value; }
    }
    public int PriceTow
    {
        get { return priceT; }
        set
        {
            priceT = value;
            PriceTwr.text = priceT.ToString();
        }
    }
    public int HP
    {
        get { return hp; }
        set
        {
            hp = value;
            HPp.text = hp.ToString();
        }
    }
    public int RoundEscaped
    {
        get { return roundEscaped; }
        set { roundEscaped = value; }
    }
    public int TOTALenemies
    {
        get { return TotalEnemies; }
        set { TotalEnemies = value; }
    }
    public float FILL
    {
        get { return Fill; }
        set { Fill = value; }
    }
    public int TotalKilled
    {
        get { return totalKilled; }
        set { totalKilled = value; }
    }

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        playbtn.gameObject.SetActive(false);
        showmenu();
    }

    void Update()
    {
        prog.fillAmount = Fill;
        Spawn();
    }

    public AudioSource AudioSource { get { return audioSource; } }

    /// <summary>
    /// Each pass creates up to SpawnEnemies random prefabs from e at SP, waits spawnDelay, and
    /// restarts itself until enemiesSpawned reaches TotalEnemies; for example, TotalEnemies 5 and
    /// SpawnEnemies 2 spawns 2, 2, then 1.
    /// </summary>
    IEnumerator Spawn()
    {
        if (SpawnEnemies > 0 && enemiesSpawned < TotalEnemies)
        {
            for (int i = 0; i < SpawnEnemies; i++)
            {
                if (enemiesSpawned < TotalEnemies)
                {
                    GameObject newEnemy = Instantiate(e[Random.Range(0, e.Length)]);
                    newEnemy.transform.position = SP.transform.position;
                    enemiesSpawned += 1;
                }
            }

            yield return new WaitForSeconds(spawnDelay);
            StartCoroutine(Spawn());
        }
    }

    public void IsWaveOver()
    {
        // Three or more escapes in total end the game regardless of wave progress.
        if (totalEscaped >= 3)
        {
            SetCurrentGameState();
            showmenu();
        }
        // The wave ends when every enemy is killed or escaped; since this is an equality test, the
        // counters are reset at each wave start in PlayButtonPressed.
        if (RoundEscaped + TotalKilled == TotalEnemies)
        {
            SetCurrentGameState();
            showmenu();
        }
    }

    public void SetCurrentGameState()
    {
        // Game over is checked before win, so escapes during the last wave still lose.
        if (totalEscaped >= 3)
        {
            currentStatus = gameStatus.gameover;
            Instance.AudioSource.PlayOneShot(SoundManager.Instance.Gameover);

        }
        else if (waveNumber == 0 && (RoundEscaped + TotalKilled == 0))
        {
            // Nothing has been counted in the first wave yet, so the state is left as it is.
            return;
        }
        else if (waveNumber >= TotalWaves)
            {
                currentStatus = gameStatus.win;
            LevelController.instance.isEndGame();

        }
            else
            {
                currentStatus = gameStatus.next;
            }
        }

    public void RegisterEnemy(Enemy enemy)
    {
        EnemyList.Add(enemy);
    }

    public void UnregisterEnemy(Enemy enemy)
    {
        // Also destroys the enemy's object.
        EnemyList.Remove(enemy);
        Destroy(enemy.gameObject);
    }

    public void DestroyEnemis()
    {
        // Clearing happens after the loop because the list cannot change while foreach walks it.
        foreach (Enemy enemy in EnemyList)
        {
            Destroy(enemy.gameObject);
        }
        EnemyList.Clear();
    }

    public void PlayButtonPressed()
    {
        // Hides the end-of-level screen shown by LevelController.isEndGame before acting on the
        // state.
        LevelController.instance.img1.GetComponent<SpriteRenderer>().enabled = false;
        LevelController.instance.img2.GetComponent<SpriteRenderer>().enabled = false;
        LevelController.instance.img3.GetComponent<SpriteRenderer>().enabled = false;
        LevelController.instance.img4.GetComponent<SpriteRenderer>().enabled = false;
        LevelController.instance.canv.GetComponent<Canvas>().enabled = false;

        switch (currentStatus)
        {
            case gameStatus.next:
                waveNumber += 1;
                // The wave grows by the new wave number plus 2: 5 enemies, then 8, then 12.
                TotalEnemies += waveNumber + 2;
                Fill = 0f;
                break;

            case gameStatus.gameover:             
                // Removes every placed tower (tag "Gearss") and marks the occupied slots free
                // again so towers can be placed anew.
                gears = GameObject.FindGameObjectsWithTag("Gearss");
                slots = GameObject.FindGameObjectsWithTag("SideFull");
                for (int i = 0; i < gears.Length; i++)
                {
                    Destroy(gears[i]);
                }
                for (int i = 0; i < slots.Length; i++)
                {
                    slots[i].tag = "GearsSide";
                }
                currentWave.text = "Волна 1";
                break;
            default:

                // Any other state, including the initial one and a win, restores the starting
                // values.
                TotalEnemies = 5;
                totalEscaped = 0;
                waveNumber = 0;
                HP = 3;
                totalMoney = 10;
                priceT = 1;
                Fill = 0f;
                break;
            }
        // After a loss this branch only resets and leaves the button shown; the next press, with
        // totalEscaped back at 0, reaches the else branch and starts wave 1.
        if (totalEscaped >= 3)
        {
            DestroyEnemis();
            TotalKilled = 0;
            RoundEscaped = 0;
            waveNumber = 0;
            HP = 3;
            totalMoney = 10;
            Fill = 0f;
            TotalMoneyLabel.text = totalMoney.ToString();
            priceT = 1;

            PriceTwr.text = priceT.ToString();

            TotalEnemies = 5;
            totalEscaped = 0;
        }
        else
        {
            DestroyEnemis();
            TotalKilled = 0;
            RoundEscaped = 0;
            // The label adds 1 because waveNumber counts from 0.
            currentWave.text = "Волна " + (waveNumber + 1);
            // Resetting the count lets the new Spawn coroutine pass its check.
            enemiesSpawned = 0;
            StartCoroutine(Spawn());
            Instance.AudioSource.PlayOneShot(SoundManager.Instance.Newgame);
            playbtn.gameObject.SetActive(false);
        }
    }

    public void showmenu()
    {
        switch (currentStatus)
        {
            case gameStatus.gameover:
                playButton.text = "Начать снова!";
                break;
            case gameStatus.next:
                playButton.text = "Следующая волна.";
                break;
            case gameStatus.play:
                playButton.text = "Начать игру";
                break;
            case gameStatus.win:
                playButton.text = "Начать игру";
                break;
            default:
                break;
        }
        // The button is shown in every state; PlayButtonPressed hides it again when a wave starts.
        playbtn.gameObject.SetActive(true);
    }

    public void addMoney(int amount)
    {
        TotalMoney += amount;
    }
    public void subMoney(int amount)
    {
        TotalMoney -= amount;
    }
}
