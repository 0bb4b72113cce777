using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)] // stan silnika jest statyczny, jak w Unity

public class Testy // scena przykładu, te same linie co w przykładzie
{
    readonly Scena scena = Scena.Zbuduj();

    void Wpisz(params string[] linie)
    {
        foreach (string linia in linie) Assert.True(scena.Wykonaj(linia), linia);
    }

    NavMeshAgent Agent => scena.gracz.GetComponent<NavMeshAgent>();
    Vector3 Miejsce(int nr) => scena.punkty[nr].transform.position; // 3 WC parter, 5 i 8 Biblioteka, 6 WC damskie, 7 Sala 101, 11 Sala 301
    Vector3 Linia(int nr) => scena.gracz.line.GetPosition(nr) - Vector3.up * 0.03f;
    GameObject[] Widoczne => scena.pietra.Where(p => p.activeSelf).ToArray();

    [Fact]
    public void StartTworzyListyIPierwszyCel()
    {
        Assert.Equal(new[] { "Biblioteka", "Kasa", "Portiernia", "Pracownia komputerowa", "Sala 101", "Sala 201", "Sala 301", "Szatnia", "WC damskie" }, scena.listaCelow.options.Select(o => o.text));
        Assert.Equal(new[] { "Biblioteka", "Kasa", "Portiernia", "Pracownia komputerowa", "Sala 101", "Sala 201", "Sala 301" }, scena.listaStartu.options.Select(o => o.text));
        Assert.Equal("Sala 101", scena.listaCelow.captionText.text);
        Assert.Equal(Miejsce(7), Agent.destination);
        Assert.Equal(new[] { scena.pietra[1] }, Widoczne);
        Assert.False(Cursor.visible);
        BoxCollider pudlo = scena.pietra[5].transform.parent.GetComponent<BoxCollider>(); // ze schodów: 1 x głębokość w tył
        Assert.True(pudlo.isTrigger);
        Assert.Equal(new Vector3(0, 1, -2), pudlo.center);
        Wpisz("czekaj 0.08");
        Assert.True(scena.menu.activeSelf);
        Wpisz("czekaj 0.04");
        Assert.False(scena.menu.activeSelf);
        Wpisz("czekaj 2.5");
        Assert.False(scena.logo.activeSelf);
    }
}
