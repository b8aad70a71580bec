/*
 * Places gear towers and sells gear upgrades. spawn checks Manager's money against its tower
 * price. It then picks a random point tagged SpawnPointsGears and a random prefab from Gears,
 * clones the prefab there and retags the point, then charges the price and raises it by 5. Buy1,
 * Buy2 and Buy3 spend diamonds kept in PlayerPrefs. Each one adds a pref entry to Gears and
 * unlocks the next buy button in order, and Reset returns Gears to pref[0] alone.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RandomSpawn : Loader<RandomSpawn>
{
    [SerializeField]
    public List<GameObject> Gears = new List<GameObject>();
    [SerializeField]
    public List<GameObject> pref = new List<GameObject>();
    int towerPrice = 1;
    int i;
    GameObject obj;
    int pointIndex;
    GameObject[] points;
    float x, y;
    int diam;

    public List<GameObject> gears { get { return Gears; } set { Gears = value; } }
    public List<GameObject> Pref { get { return pref; } set { pref = value; } }

    private void Update()
    {
        // Refreshed every frame; the Buy methods still read PlayerPrefs again themselves before
        // spending.
        diam = PlayerPrefs.GetInt("Diam");//значение алмазов в переменную
    }
    void Start()
    {

    }

    #region Generation

    /// <summary>
    /// Создание колеса в рандомном месте из указанных кандидатов
    /// </summary>
    public void spawn()//Создание колеса в рандомном месте из указанных кандидатов
    {
        try//попытка
        {
            // Example: with 25 money and price 10 a gear is placed, money drops to 15 and the
            // price rises to 15; a second call leaves 0 money and price 20, and a third is
            // refused.
            if (Loader<Manager>.Instance.TotalMoney - Loader<Manager>.Instance.PriceTow >= 0)//если деньги минус стоимость башни больше или равно 0 
            {
                // Only still-free points carry this tag, because each used point is retagged
                // below. When none remain the array is empty and points[0] throws, which the catch
                // turns into a log message; an empty Gears list ends the same way.
                points = GameObject.FindGameObjectsWithTag("SpawnPointsGears");//добавить все объекты с указанным тегом в массив
                pointIndex = Random.Range(0, points.Length);//выбрать случайную позицию из массива по объектам
                obj = Gears[Random.Range(0, Gears.Count)];//выбрать шестеренку из массива


                // The point's position is copied here and read back into x and y, which become the
                // clone's position.
                obj.transform.position = points[pointIndex].transform.position;//установить позицию объекта в позицию точки спавна
                x = obj.transform.position.x;//их Х координта 
                y = obj.transform.position.y;//их Y координта
                // Marking the point as used keeps later calls from placing a second gear on it.
                points[pointIndex].gameObject.tag = "SpawnDell";//обозначить точку на спавн как занятую


                obj = Instantiate(obj, new Vector2(x, y), Quaternion.identity);//спавн шестеренки
                // Money is charged only after the clone exists, so an exception earlier in the
                // block leaves money and price unchanged.
                Loader<Manager>.Instance.TotalMoney -= Loader<Manager>.Instance.PriceTow;//вычесть цену из общих денег
                Loader<Manager>.Instance.PriceTow += 5;//прибавить

            }
        }
        catch //если попытка не удалась
        {
            Debug.Log("Места больше нет");// вывести в консоль ошибку
        }

    }
    #endregion
    #region Button
    public int TowerPrice { get { return towerPrice; } }// Public getter для цены башни

    public void Buy1()//покупка 1 шестеренки без взрыва
    {
        diam = PlayerPrefs.GetInt("Diam");//перевод из ПлейярПрефс в переменную
        // A purchase needs at least one diamond; Buy2 and Buy3 need two and three.
        if (diam - 1 >= 0)//переменная -1 и если она больше или равна 0
        {
            PlayerPrefs.SetInt("BUY", 1);//Показать 1 колесо в магазине
            Loader<Buy>.Instance.buy1.gameObject.SetActive(false);//деактивировать 1 булочку
            // Adds a new spawn candidate; the button is hidden above, so buying the same tier
            // again needs Reset first.
            Gears.Add(pref[1]);//добавить в массив для спавна 1 колесо
            Loader<Buy>.Instance.one.SetActive(true);//активировать галочку
            Loader<Buy>.Instance.one1.GetComponent<Animator>().enabled = true;//запустить анимацию галочки
            // Unlocks the next tier: Buy1 reveals Buy2's button, Buy2 reveals Buy3's, and Buy3
            // reveals none.
            Loader<Buy>.Instance.buy2.gameObject.SetActive(true);//активировать булочку 2
            PlayerPrefs.SetInt("Diam", diam - 1);

        }
        else//иначе
        {
            // Reached only when diam is 0 or below, so nothing is spent; 0 diamonds stays 0 and -2
            // becomes 0.
            PlayerPrefs.SetInt("Diam", 0);//Алмазы = 0
        }

    }
    public void Buy2()//покупка 2 шестеренки
    {
        diam = PlayerPrefs.GetInt("Diam");
        if (diam - 2 >= 0)
        {
            PlayerPrefs.SetInt("BUY", 2);
            Loader<Buy>.Instance.buy2.gameObject.SetActive(false);
            Gears.Add(pref[2]);
            Loader<Buy>.Instance.two.SetActive(true);
            Loader<Buy>.Instance.two2.GetComponent<Animator>().enabled = true;
            Loader<Buy>.Instance.buy3.gameObject.SetActive(true);
            PlayerPrefs.SetInt("Diam", diam - 2);

        }
        else
        {
            PlayerPrefs.SetInt("Diam", 0);
        }

    }
    public void Buy3()//покупка 3 шестеренки
    {
        diam = PlayerPrefs.GetInt("Diam");
        if (diam - 3 >= 0)
        {
            PlayerPrefs.SetInt("BUY", 3);
            Loader<Buy>.Instance.buy3.gameObject.SetActive(false);
            Gears.Add(pref[3]);
            Loader<Buy>.Instance.three.SetActive(true);
            Loader<Buy>.Instance.three3.GetComponent<Animator>().enabled = true;
            PlayerPrefs.SetInt("Diam", diam - 3);

        }
        else
        {
            PlayerPrefs.SetInt("Diam", 0);
        }

    }
    /// <summary>
    /// Restores the starting state: all checkmarks off, only the first buy button shown, the BUY
    /// key removed and Gears holding just pref[0]. Diamonds are not refunded.
    /// </summary>
    public void Reset()//сброс покупки(для тестов)
    {
        //закрыть все стили конопок
        Loader<Buy>.Instance.one.SetActive(false);
        Loader<Buy>.Instance.one1.GetComponent<Animator>().enabled = false;
        Loader<Buy>.Instance.two.SetActive(false);
        Loader<Buy>.Instance.two2.GetComponent<Animator>().enabled = false;
        Loader<Buy>.Instance.three.SetActive(false);
        Loader<Buy>.Instance.three3.GetComponent<Animator>().enabled = false;

        //показать кнопку 1 и деактивировать 2 и 3
        Loader<Buy>.Instance.buy1.gameObject.SetActive(true);
        Loader<Buy>.Instance.buy2.gameObject.SetActive(false);
        Loader<Buy>.Instance.buy3.gameObject.SetActive(false);
        PlayerPrefs.DeleteKey("BUY");//удалить ключ
        Gears.Clear();//удалить из списка
        Gears.Add(pref[0]);//добавить 1 колесо для спавна
    }
    #endregion
}
