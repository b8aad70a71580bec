/*
 * Switches one screen between three display modes, and also loads scenes and quits the game.
 * Enemy, Gears and Back each enable exactly one of canvas1, canvas2 or canvas3 and disable the
 * other two. Enemy is the only mode that shows the three en sprites. Only the Canvas and
 * SpriteRenderer components are toggled, so the objects stay active and their scripts keep
 * running.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Scene : Loader<Scene>
{
    //Объекты классов

    [SerializeField]
    GameObject canvas1;
    [SerializeField]
    GameObject canvas2;
    [SerializeField]
    GameObject canvas3;
    [SerializeField]
    GameObject en1;
    [SerializeField]
    GameObject en2;
    [SerializeField]
    GameObject en3;

    #region Buttons Scene

    /// <summary>
    /// Загрузка сцены
    /// </summary>
    public void LoadScene(int Level)
    {
        // Level is a build index; loading this way replaces the scenes that are open.
        SceneManager.LoadScene(Level);
    }
    /// <summary>
    /// Закрыть игру
    /// </summary>
    public void Exit()
    {
        // Application.Quit has no effect inside the Unity editor.
        Application.Quit();
    }
    /// <summary>
    /// Показ ошибок
    /// </summary>
    public void Enemy()
    {
        //Включить критерии ошибок
        canvas1.GetComponent<Canvas>().enabled = true;

        //выключить критерии круга
        canvas2.GetComponent<Canvas>().enabled = false;

        //показать ошибки
        en1.GetComponent<SpriteRenderer>().enabled = true;
        en2.GetComponent<SpriteRenderer>().enabled = true;
        en3.GetComponent<SpriteRenderer>().enabled = true;

        // canvas3 is the view that Back restores, so it stays hidden while this mode shows.
        canvas3.GetComponent<Canvas>().enabled = false;
    }
    /// <summary>
    /// Показ круга(шестеренки)
    /// </summary>
    public void Gears()
    {
        //Включить критерии круга
        canvas2.GetComponent<Canvas>().enabled = true;


        //выключить критерии ошибок
        en1.GetComponent<SpriteRenderer>().enabled = false;
        en2.GetComponent<SpriteRenderer>().enabled = false;
        en3.GetComponent<SpriteRenderer>().enabled = false;
        //выключить критерии ошибок
        canvas1.GetComponent<Canvas>().enabled = false;

        canvas3.GetComponent<Canvas>().enabled = false;
    }
    /// <summary>
    /// Назад
    /// </summary>
    public void Back()
    {
        //выключить критерии круга
        canvas2.GetComponent<Canvas>().enabled = false;

        //выключить критерии ошибок
        en1.GetComponent<SpriteRenderer>().enabled = false;
        en2.GetComponent<SpriteRenderer>().enabled = false;
        en3.GetComponent<SpriteRenderer>().enabled = false;
        //выключить критерии ошибок
        canvas1.GetComponent<Canvas>().enabled = false;

        canvas3.GetComponent<Canvas>().enabled = true;
    }
    #endregion
}
