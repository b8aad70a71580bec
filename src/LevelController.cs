/*
 * Drives the end-of-level screen and saves progress. Start hides four sprites and the result
 * canvas, and caches the scene's build index, the saved completion and the diamond count.
 * isEndGame, which Manager calls on a win, shows them with the kill count, records the level as
 * completed and adds the build index to the diamond balance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class LevelController : Loader<LevelController>
{
    /// <summary>
    /// Static reference used by Manager; only the first LevelController to run Start sets it.
    /// </summary>
    public static LevelController instance;

    private int sceneIndex;
    private int levelComplete;
    private int diam;

    [SerializeField] public GameObject img1, img2, img3, img4;
    [SerializeField] public TextMeshProUGUI kill, nag;
    [SerializeField] public Canvas canv;
    void Start()
    {
        img1.GetComponent<SpriteRenderer>().enabled = false;
        img2.GetComponent<SpriteRenderer>().enabled = false;
        img3.GetComponent<SpriteRenderer>().enabled = false;
        img4.GetComponent<SpriteRenderer>().enabled = false;
        canv.GetComponent<Canvas>().enabled = false;
        if (instance == null)
        {
            instance = this;
        }
        sceneIndex = SceneManager.GetActiveScene().buildIndex;
        levelComplete = PlayerPrefs.GetInt("LevelComplete");
        diam = PlayerPrefs.GetInt("Diam");
    }

    public void isEndGame()
    {
        img1.GetComponent<SpriteRenderer>().enabled = true;
        img2.GetComponent<SpriteRenderer>().enabled = true;
        img3.GetComponent<SpriteRenderer>().enabled = true;
        img4.GetComponent<SpriteRenderer>().enabled = true;
        canv.GetComponent<Canvas>().enabled = true;
        kill.text = Loader<Manager>.Instance.TotalKilled.ToString();
        nag.text = sceneIndex.ToString();
        // Build index 3 returns to the menu after a one-second delay instead of saving completion;
        // other indices are saved only when higher than the stored value.
        if (sceneIndex == 3)
        {
            Invoke("Game", 1f);
        }
        else if (levelComplete < sceneIndex)
        {
            PlayerPrefs.SetInt("LevelComplete", sceneIndex);
        }
        // The reward equals the build index, added to the value read at Start; for example, level
        // 2 adds 2 diamonds.
        PlayerPrefs.SetInt("Diam", diam + sceneIndex);
    }
    public void NextLevel()
    {
        SceneManager.LoadScene(sceneIndex + 1);
    }

    void Game()
    {
        SceneManager.LoadScene("Menu");
    }
}
