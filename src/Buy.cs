/*
 * Shows the diamond balance read from PlayerPrefs and restores a three-step purchase state. The
 * saved "BUY" count decides which of three objects are shown with their animators running, and
 * which single buy button is offered next. Start hides everything and then reveals items
 * cumulatively, so a count of 2 shows the first two items and the third button. Update re-reads
 * the balance every frame, so changes made elsewhere reach the label.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Buy : Loader<Buy>
{
    /// <summary>
    /// Purchase count loaded from the "BUY" key; 0, or any value outside 1..3, falls to the default
    /// case and leaves only the first button showing.
    /// </summary>
    private int bought;
    public GameObject one, one1;
    public GameObject two, two2;
    public GameObject three, three3;

    public Button buy1, buy2, buy3;

    public TextMeshProUGUI diamlab;
    private int diam;

    private void Update()
    {
        // diam still holds last frame's value here, so a negative stored balance is reset to 0 and
        // the label shows that on the next read below.
        if (diam < 0)
        {
            PlayerPrefs.SetInt("Diam", 0);
        }
        diam = PlayerPrefs.GetInt("Diam");
        diamlab.text = diam.ToString();
    }

    private void Start()
    {
        diam = PlayerPrefs.GetInt("Diam");
        bought = PlayerPrefs.GetInt("BUY");

        one.SetActive(false);
        one1.GetComponent<Animator>().enabled = false;
        two.SetActive(false);
        two2.GetComponent<Animator>().enabled = false;
        three.SetActive(false);
        three3.GetComponent<Animator>().enabled = false;


        // Only the first button is visible before the switch; each case hides earlier buttons and
        // shows the next one, and case 3 leaves no buttons.
        buy1.gameObject.SetActive(true);
        buy2.gameObject.SetActive(false);
        buy3.gameObject.SetActive(false);
        switch (bought)
        {
            case 1:
                Instance.buy1.gameObject.SetActive(false);
                Instance.one.SetActive(true);
                Instance.one1.GetComponent<Animator>().enabled = true;
                buy2.gameObject.SetActive(true);
                break;
            case 2:
                Instance.buy1.gameObject.SetActive(false);
                Instance.one.SetActive(true);
                Instance.one1.GetComponent<Animator>().enabled = true;
                Instance.buy2.gameObject.SetActive(false);
                Instance.two.SetActive(true);
                Instance.two2.GetComponent<Animator>().enabled = true;
                buy3.gameObject.SetActive(true);
                break;
            case 3:
                Instance.buy1.gameObject.SetActive(false);
                Instance.one.SetActive(true);
                Instance.one1.GetComponent<Animator>().enabled = true;
                Instance.buy2.gameObject.SetActive(false);
                Instance.two.SetActive(true);
                Instance.two2.GetComponent<Animator>().enabled = true;
                Instance.buy3.gameObject.SetActive(false);
                Instance.three.SetActive(true);
                Instance.three3.GetComponent<Animator>().enabled = true;
                break;
                default:
                break;
        }
    }
}
