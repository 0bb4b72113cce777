/*
 * Checks the example scene from outside: xUnit makes a new instance for each test, so each test
 * builds its own scene with Scena.Zbuduj. A test then drives it with text commands through Wykonaj
 * and reads the scene's objects, lists, texts and cameras. Time only moves through the wait
 * commands, so the timings asserted below add up over one test. The helpers read the player's
 * agent, the places, the points of the hint line and the visible floors.
 */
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

    /// <summary>
    /// The test fails at the first command that Wykonaj rejects, with that command as the message,
    /// and the commands after it are not run.
    /// </summary>
    void Wpisz(params string[] linie)
    {
        foreach (string linia in linie) Assert.True(scena.Wykonaj(linia), linia);
    }

    NavMeshAgent Agent => scena.gracz.GetComponent<NavMeshAgent>();
    Vector3 Miejsce(int nr) => scena.punkty[nr].transform.position; // 3 WC parter, 5 i 8 Biblioteka, 6 WC damskie, 7 Sala 101, 11 Sala 301
    /// <summary>
    /// Takes off the 0.03 m lift that the assertions expect on the line's points, so a point
    /// compares equal to a place or to the player's position.
    /// </summary>
    Vector3 Linia(int nr) => scena.gracz.line.GetPosition(nr) - Vector3.up * 0.03f;
    /// <summary>
    /// Goes by activeSelf in the order of pietra, so a floor counts even if its parent is hidden.
    /// </summary>
    GameObject[] Widoczne => scena.pietra.Where(p => p.activeSelf).ToArray();

    [Fact]
    public void StartTworzyListyIPierwszyCel()
    {
        Assert.Equal(new[] { "Biblioteka", "Kasa", "Portiernia", "Pracownia komputerowa", "Sala 101", "Sala 201", "Sala 301", "Szatnia", "WC damskie" }, scena.listaCelow.options.Select(o => o.text));
        // The start list has the same names minus Szatnia and WC damskie, seven in all.
        Assert.Equal(new[] { "Biblioteka", "Kasa", "Portiernia", "Pracownia komputerowa", "Sala 101", "Sala 201", "Sala 301" }, scena.listaStartu.options.Select(o => o.text));
        Assert.Equal("Sala 101", scena.listaCelow.captionText.text);
        Assert.Equal(Miejsce(7), Agent.destination);
        Assert.Equal(new[] { scena.pietra[1] }, Widoczne);
        Assert.False(Cursor.visible);
        // With the box centred at (0, 1, -2), walking 4 m backwards from the origin reaches the
        // stairs zone, as the stairs test does.
        BoxCollider pudlo = scena.pietra[5].transform.parent.GetComponent<BoxCollider>(); // ze schodów: 1 x głębokość w tył
        Assert.True(pudlo.isTrigger);
        Assert.Equal(new Vector3(0, 1, -2), pudlo.center);
        // At 0.08 s the menu is still shown; by 0.12 s it is hidden, and by 2.62 s the logo is
        // hidden too.
        Wpisz("czekaj 0.08");
        Assert.True(scena.menu.activeSelf);
        Wpisz("czekaj 0.04");
        Assert.False(scena.menu.activeSelf);
        Wpisz("czekaj 2.5");
        Assert.False(scena.logo.activeSelf);
    }

    [Fact]
    public void WyborCeluBierzeNajblizszeMiejsce()
    {
        Wpisz("cel 0"); // Biblioteka: na parterze bliżej niż na II piętrze
        Assert.Equal("Biblioteka", scena.cel.text);
        Assert.Equal(Miejsce(5), Agent.destination);
        Assert.Equal(Miejsce(5), Linia(1));
        Wpisz("start 5", "cel 0"); // z sali 201 bliżej jest ta na II piętrze
        Assert.Equal(Miejsce(8), Agent.destination);
        Wpisz("start 2", "cel 8"); // WC damskie: z portierni najbliższe jest zwykłe WC
        Assert.Equal(Miejsce(3), Agent.destination);
    }

    [Fact]
    public void OpcjaPozaListaINieznanyStartSaPomijane()
    {
        // All three commands are accepted, yet the target stays Sala 101 and the player stays at
        // the origin.
        Wpisz("cel 99", "szukajstartu xyz", "start 0");
        Assert.Equal("Sala 101", scena.cel.text);
        Assert.Equal(Vector3.zero, scena.gracz.transform.position);
    }

    [Fact]
    public void StartUstawiaGraczaIPietro()
    {
        Wpisz("start 6"); // Sala 301
        Assert.Equal(Miejsce(11), scena.gracz.transform.position);
        // The start place also sets the player's turn, here 180 degrees about y.
        Assert.Equal(180, scena.gracz.transform.localEulerAngles.y);
        Assert.Equal("Piętro III", scena.pietro.text);
        Assert.Equal(new[] { scena.pietra[4] }, Widoczne);
        Assert.Equal(Miejsce(11), Linia(0));
    }

    [Theory]
    [InlineData("Kasa", "Basen")]
    [InlineData("Portiernia", "Parter")]
    [InlineData("Sala 1", "Piętro I")]
    [InlineData("Sala 2", "Piętro II")]
    public void PietroWedlugWysokosci(string szukane, string pietro)
    {
        Wpisz("szukajstartu " + szukane, "start 0");
        Assert.Equal(pietro, scena.pietro.text);
    }

    [Fact]
    public void LosowanieDajeDalekiCelIStart()
    {
        // Draws are random, so the checks run ten times: each new target is at least 5 m from the
        // player and is never a WC or the cloakroom.
        for (int i = 0; i < 10; i++)
        {
            Wpisz("losujcel");
            Assert.True(Vector3.Distance(scena.gracz.transform.position, Agent.destination) >= 5);
            Assert.False(scena.cel.text.StartsWith("WC") || scena.cel.text == "Szatnia");
            // Kept because the start draw is checked against the target from before it.
            Vector3 dawnyCel = Agent.destination;
            Wpisz("losujstart");
            Assert.True(Vector3.Distance(scena.gracz.transform.position, dawnyCel) >= 5);
        }
    }

    [Fact]
    public void SzukanieFiltrujeListy()
    {
        // The search ignores case, and "cel 1" then picks from the filtered list, so Sala 201 is
        // chosen and its name goes into the filter field.
        Wpisz("szukaj SALA");
        Assert.Equal(new[] { "Sala 101", "Sala 201", "Sala 301" }, scena.listaCelow.options.Select(o => o.text));
        Wpisz("cel 1");
        Assert.Equal("Sala 201", scena.filtrCelu.GetComponent<InputField>().text);
        Assert.Equal("Sala 201", scena.cel.text);
        Wpisz("szukaj pracownia"); // jedna opcja: od razu cel
        Assert.Equal("Pracownia komputerowa", scena.cel.text);
        // An empty search gives back all nine options.
        Wpisz("szukaj");
        Assert.Equal(9, scena.listaCelow.options.Count);
        Wpisz("szukajstartu kasa");
        Assert.Equal("Kasa", scena.listaStartu.captionText.text);
    }

    [Fact]
    public void PokazanieDrogi()
    {
        Wpisz("spacja", "droga", "czekaj 1");
        Assert.True(scena.pathCamera.enabled && !scena.avatarCamera.enabled && !scena.sterowanie.enabled && !scena.gracz.line.enabled);
        // While the path is shown, all six floors are visible and the background colour turns
        // black.
        Assert.Equal(6, Widoczne.Length);
        Assert.Equal(new Color(0, 0, 0), scena.material.GetColor("_Back_Color"));
        Assert.InRange(Vector3.Distance(Vector3.zero, scena.znacznik.transform.position), 4.9f, 5.2f); // 5 m/s po trasie
        // Five seconds after the start of the path view, everything is back: the avatar camera,
        // the controls, the line, one floor and the white background.
        Wpisz("czekaj 4");
        Assert.True(scena.avatarCamera.enabled && !scena.pathCamera.enabled && scena.sterowanie.enabled && scena.gracz.line.enabled);
        Assert.Equal(new[] { scena.pietra[1] }, Widoczne);
        Assert.Equal(new Color(1, 1, 1), scena.material.GetColor("_Back_Color"));
        Agent.path = new NavMeshPath { status = NavMeshPathStatus.PathComplete }; // ścieżka jeszcze liczona: bez wierzchołków
        Wpisz("droga", "czekaj 2.1");
        // With no corners, the avatar camera and the controls are back within 2.1 s.
        Assert.True(scena.avatarCamera.enabled && !scena.pathCamera.enabled && scena.sterowanie.enabled);
    }

    [Fact]
    public void ZadanieZaliczonePoDojsciu()
    {
        Wpisz("cel 7", "czas 1", "gra 1"); // szatnia zamieniona na losowy cel
        Assert.NotEqual("Szatnia", scena.cel.text);
        Wpisz("cel 0", "zadanie", "czekaj 4.5"); // Biblioteka 4 m przed graczem; najpierw droga, potem czas
        // With a one-minute limit, 00:58 after 4.5 s shows that the clock ran for only part of
        // that time.
        Assert.Equal("00:58", scena.timer.text);
        // At 2 m/s, two seconds forward covers the 4 m to the library.
        Wpisz("idz 0 1", "czekaj 2");
        Assert.Equal("Zadanie" + Environment.NewLine + "zaliczone", scena.zaliczenie.text);
        Wpisz("ok");
        Assert.False(scena.okno.activeSelf || Cursor.visible);
        Wpisz("gra 0");
        Assert.False(scena.timer.gameObject.activeSelf);
    }

    [Fact]
    public void ZadanieNiezaliczonePoCzasie()
    {
        // "czas 0.05" is 0.05 min, or 3 s; with the path display off, the window is still hidden
        // at 2.9 s and shows a failure by 3.1 s.
        Wpisz("czas 0.05", "pokazdroge 0", "gra 1", "zadanie", "czekaj 2.9"); // 3 s
        Assert.False(scena.okno.activeSelf);
        Wpisz("czekaj 0.2");
        Assert.Equal("Zadanie" + Environment.NewLine + "niezaliczone", scena.zaliczenie.text);
        Assert.False(scena.sterowanie.enabled);
    }

    [Fact]
    public void ChodzenieIObrotMysza()
    {
        Animator animator = scena.gracz.GetComponentInChildren<Animator>();
        Wpisz("idz 0 1", "czekaj 1");
        // Walking goes at 2 m/s, which the animator's speed also shows; precision is three decimal
        // places.
        Assert.Equal(2, scena.gracz.transform.position.z, 3);
        Assert.Equal(2, animator.GetFloat("speed"));
        Wpisz("shift 1", "czekaj 0.5"); // bieg: dwa razy szybciej
        // Sprinting for 0.5 s adds 2 m, from 2 to 4.
        Assert.Equal(4, scena.gracz.transform.position.z, 3);
        Assert.True(animator.GetBool("run"));
        Wpisz("shift 0", "idz 0 0", "mysz 10", "czekaj 1"); // 10 / 2 * 10 stopni na sekundę
        Assert.Equal(50, scena.gracz.transform.localEulerAngles.y, 2);
        Wpisz("mysz 0", "lpm", "idz 0 1", "czekaj 1"); // kursor widoczny: postać stoi
        // The player stays at z = 4 because the shown cursor stops movement.
        Assert.Equal(4, scena.gracz.transform.position.z, 3);
    }

    [Fact]
    public void SzybkoscObrotuDlaKlawiszyIMyszy()
    {
        Wpisz("klawisze 1");
        // Key turning shows a slider value of 100.
        Assert.Equal(100, scena.szybkoscObrotu.value);
        // The slider holds a value for each mode: 50 is set for the keys, and mouse mode shows its
        // own 10.
        Wpisz("obrot 50", "klawisze 0");
        Assert.Equal(10, scena.szybkoscObrotu.value);
        Wpisz("klawisze 1", "idz 1 0", "czekaj 0.2"); // klawisze obracają zamiast przesuwać: 5 * 50 stopni na sekundę
        Assert.Equal(50, scena.gracz.transform.localEulerAngles.y, 2);
        // 250 degrees per second for 0.2 s gives 50, and the player does not move.
        Assert.Equal(Vector3.zero, scena.gracz.transform.position);
    }

    [Fact]
    public void PodpowiedzTrasyGasnieUCelu()
    {
        // The library is 4 m ahead; after 2 m the line is still on and starts at the player.
        Wpisz("cel 0", "spacja", "idz 0 1", "czekaj 1");
        Assert.True(scena.gracz.line.enabled);
        Assert.Equal(scena.gracz.transform.position, Linia(0)); // linia idzie za graczem
        // After 4 m the target is reached, and the line goes out.
        Wpisz("czekaj 1");
        Assert.False(scena.gracz.line.enabled);
    }

    [Fact]
    public void PodpowiedzTrasyDoNajblizszegoZKilkuMiejsc()
    {
        Wpisz("cel 8", "spacja", "idz 1 0", "czekaj 5"); // w prawo: bliżej jest WC damskie niż zwykłe WC
        Assert.Equal(Miejsce(6), Linia(1));
        Wpisz("spacja");
        Assert.False(scena.gracz.line.enabled);
    }

    [Fact]
    public void PodpowiedziWZadaniu()
    {
        Wpisz("gra 1", "spacja");
        Assert.False(scena.gracz.line.enabled); // przed zadaniem bez linii
        // One hint lasting one minute: pressing space uses it up, which leaves "Podpowiedzi: 0".
        Wpisz("podpowiedzi 1", "czaspodpowiedzi 1", "pokazdroge 0", "zadanie", "spacja");
        Assert.True(scena.gracz.line.enabled);
        Assert.Equal("Podpowiedzi: 0", scena.pozostale.text);
        Wpisz("czekaj 1.1");
        Assert.False(scena.gracz.line.enabled); // po czasie podpowiedzi
        Wpisz("spacja");
        Assert.False(scena.gracz.line.enabled); // nie ma już podpowiedzi
    }

    [Fact]
    public void MenuIKlawisze()
    {
        bool wyjscie = false;
        Application.quitting += () => wyjscie = true;
        // The wait lets the opening menu close before Esc opens it again with the cursor.
        Wpisz("czekaj 0.2", "esc");
        Assert.True(scena.menu.activeSelf && Cursor.visible);
        Wpisz("esc");
        Assert.False(scena.menu.activeSelf || Cursor.visible);
        Wpisz("lpm");
        Assert.True(Cursor.visible);
        // A right click closes the open menu and hides the cursor.
        Wpisz("esc", "ppm");
        Assert.False(scena.menu.activeSelf || Cursor.visible);
        // H switches from the first help page to the second.
        Wpisz("h");
        Assert.True(!scena.pomoc1.activeSelf && scena.pomoc2.activeSelf);
        Wpisz("wyjdz");
        Assert.True(wyjscie);
    }

    [Fact]
    public void StrefySchodowIPietra()
    {
        // Two seconds backwards at 2 m/s is 4 m, into the stairs zone; floors 1, 2 and 5 are
        // shown.
        Wpisz("idz 0 -1", "czekaj 2"); // na schody
        Assert.Equal("Piętro I", scena.pietro.text);
        Assert.Equal(new[] { scena.pietra[1], scena.pietra[2], scena.pietra[5] }, Widoczne);
        Wpisz("idz 1 0", "czekaj 2"); // do strefy parteru
        Assert.Equal("Parter", scena.pietro.text);
        Assert.Equal(new[] { scena.pietra[1], scena.pietra[5] }, Widoczne);
    }

    [Fact]
    public void SchodyZachowujaWlasnyCollider()
    {
        // Builds a stairs object that has its own BoxCollider and a child with a mesh; adding
        // Schody must leave a single collider.
        GameObject schody = new GameObject("Schody 2");
        schody.AddComponent<BoxCollider>();
        GameObject stopnie = new GameObject("schody 2");
        stopnie.transform.parent = schody.transform;
        stopnie.AddComponent<MeshFilter>().sharedMesh = new Mesh();
        schody.AddComponent<Schody>();
        Assert.Single(schody.GetComponents<Collider>());
    }

    [Fact]
    public void NapisMiejsca()
    {
        TextMesh napis = scena.punkty[7].GetComponentInChildren<TextMesh>();
        // The label puts each word on its own line, ends with a line break and is blue.
        Assert.Equal("Sala" + Environment.NewLine + "101" + Environment.NewLine, napis.text);
        Assert.Equal(new Color(0, 0, 1), napis.color);
    }

    [Fact]
    public void WartosciSuwakowIZamianaOpisow()
    {
        Assert.Equal("3 min", scena.czasZadania.GetComponentInChildren<Text>().text);
        // A task time of 0 shows as ∞, and the hint count shows as a plain number.
        Wpisz("czas 0", "podpowiedzi 2");
        Assert.Equal("∞", scena.czasZadania.GetComponentInChildren<Text>().text);
        Assert.Equal("2", scena.liczbaPodpowiedzi.GetComponentInChildren<Text>().text);
        Wpisz("klawisze 1");
        // Key mode hides the mouse description and shows the keys one.
        Assert.True(!scena.opisMyszy.activeSelf && scena.opisKlawiszy.activeSelf);
    }
}
