/*
 * Writes the slider value plus suffix into the text, or ∞ for zero; Pokaz reruns this and ignores
 * its argument.
 */
using UnityEngine;
using UnityEngine.UI;

public class PokazWartosc : MonoBehaviour
{
    [SerializeField] private Slider suwak;
    [SerializeField] private Text wartosc;
    [SerializeField] private string sufiks;
    void Start()
    {
        if (suwak.value == 0) wartosc.text = "∞";
        else wartosc.text = suwak.value.ToString() + sufiks;
    }

    public void Pokaz(float a) => Start();
}
