/*
 * When the player enters this trigger, only the pokaz objects stay shown and the floor label takes
 * the second object's name.
 */
using UnityEngine;

public class PietroScript : MonoBehaviour
{
    [SerializeField] private GameObject[] pokaz;

    private void OnTriggerEnter(Collider other) // pokazanie obszarów widocznych na miejscu startu
    {
        if (other.tag != "Player") return;
        Kontroler.kontroler.widoczne.Clear();
        foreach (GameObject obiekt in pokaz) Kontroler.kontroler.widoczne.Add(obiekt);
        Kontroler.kontroler.UkryjWszystko(pokaz);
        // With fewer than two objects, or a second name starting with lowercase 's', the label
        // shows Schody instead.
        if (pokaz.Length > 1 && pokaz[1].name[0] != 's')
            Kontroler.kontroler.pietro.text = pokaz[1].name;
        else
            Kontroler.kontroler.pietro.text = "Schody";
    }
}
