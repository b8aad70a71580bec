/*
 * Every frame, sets the global AudioListener volume to the slider's value.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
//Настройки громкости
public class Setting : MonoBehaviour
{
    public Slider slider;
    public TextMeshProUGUI valueCount;


    private void Update()
    {
        AudioListener.volume = slider.value;//громкость = ползунку
    }
}
