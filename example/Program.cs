/*
 * Builds the scene once, prints the option lists and the state, then reads commands from standard
 * input one line at a time until input ends or the quitting event fires. A rejected line prints
 * the command list instead of the state.
 */
using System;
using UnityEngine;

public static class Program // start: wczytanie sceny i czynności użytkownika z kolejnych linii
{
    const string Linie = "Linie: cel N, szukaj [T], start N, szukajstartu [T], losujcel, losujstart, droga, gra 1/0, zadanie, ok, "
        + "czas N, podpowiedzi N, czaspodpowiedzi N, obrot N, pokazdroge 0/1, klawisze 0/1, esc, h, spacja, lpm, ppm, idz X Y, mysz X, shift 0/1, czekaj S, wyjdz";

    public static void Main()
    {
        bool koniec = false;
        Application.quitting += () => koniec = true; // przycisk wyjścia kończy program
        Scena scena = Scena.Zbuduj();
        Console.WriteLine(scena.Listy());
        Console.WriteLine(scena.Stan());
        string linia;
        while (!koniec && (linia = Console.ReadLine()) != null)
        {
            if (!scena.Wykonaj(linia))
            {
                Console.WriteLine(Linie); // nieznana linia
                continue;
            }
            // StartsWith also matches szukajstartu, so both kinds of search print the lists again.
            if (linia.StartsWith("szukaj")) Console.WriteLine(scena.Listy());
            Console.WriteLine(scena.Stan());
        }
    }
}
