/*
 * Shows exactly one of two objects: o2 when true, o1 otherwise.
 */
using UnityEngine;

public class PokazUkryj: MonoBehaviour
{
    [SerializeField] private GameObject o1, o2;
    public void Zmien(bool opcja)
    {
        o1.SetActive(!opcja);
        o2.SetActive(opcja);
    }
}
