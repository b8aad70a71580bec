/*
 * Unlocks level buttons from the saved "LevelComplete" value: 1 enables level 2, and 2 or 3 enable
 * levels 2 and 3, while any other value leaves both locked. Reset locks them again and deletes the
 * saved progress and diamonds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuLvl : Loader<MenuLvl>
{
    public Button lvl2b, lvl3b;
    private int lvlcomp;
    private int diam;

    void Start()
    {
        lvlcomp = PlayerPrefs.GetInt("LevelComplete");
        lvl2b.interactable = false;
        lvl3b.interactable = false;
        switch (lvlcomp)
        {
            case 1:
                lvl2b.interactable = true;
                break;
            case 2:
                lvl2b.interactable = true;
                lvl3b.interactable = true;
                break;
            case 3:
                lvl2b.interactable = true;
                lvl3b.interactable = true;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// lvl is a scene build index.
    /// </summary>
    public void LoadTo(int lvl)
    {
        SceneManager.LoadScene(lvl);
    }
    public void Reset()
    {
        lvl2b.interactable = false;
        lvl3b.interactable = false;
        PlayerPrefs.DeleteKey("LevelComplete");
        PlayerPrefs.DeleteKey("Diam");
    }

}
