/*
 * Builds a building scene in code and turns each typed command into one user action on it. Zbuduj
 * clears the player loop and creates five floors two metres apart with a staircase, an object per
 * place, the player under its controller object, and the menu and HUD. It then fills the scripts'
 * fields by reflection through Ustaw and calls PlayerLoop.Load. The scene keeps the lists,
 * filters, sliders, toggles, texts, floors and cameras so that Wykonaj can drive them and Stan can
 * print them. Commands work the UI directly, call the controller or player, perform named input
 * actions, or advance whole frames.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;

public class Scena // scena budynku (jak plik sceny Unity) i czynności użytkownika z wpisanych linii
{
    public Kontroler kontroler;
    public Movement gracz;
    public PlayerInput sterowanie;
    public GameObject[] pietra; // Basen, Parter, Piętro I, II, III i schody
    public GameObject menu, okno, pomoc1, pomoc2, logo, opisMyszy, opisKlawiszy, znacznik;
    /// <summary>
    /// One Punkt per entry of the places table in Zbuduj, in table order; Stan searches them for
    /// the agent's destination.
    /// </summary>
    public Punkt[] punkty;
    public Dropdown listaCelow, listaStartu;
    public Filtr filtrCelu, filtrStartu;
    public Text cel, pietro, timer, pozostale, zaliczenie;
    public Slider czasZadania, liczbaPodpowiedzi, czasPodpowiedzi, szybkoscObrotu;
    public Toggle pokazDroge, obrotKlawiszami;
    public PokazUkryj pokazUkryj;
    public Camera avatarCamera, pathCamera;
    public Material material;

    public static Scena Zbuduj() // tworzy obiekty sceny, ustawia ich pola i wczytuje scenę
    {
        // Unload also empties the pending coroutines, invokes and trigger contacts, so each call
        // starts from an empty loop.
        PlayerLoop.Unload(); // zamknięcie poprzedniej sceny
        Scena s = new Scena();
        string[] nazwy = { "Basen", "Parter", "Piętro I", "Piętro II", "Piętro III" };
        s.pietra = new GameObject[6];
        // For i from 0 to 4 this gives heights -2, 0, 2, 4 and 6, so Parter is at 0.
        for (int i = 0; i < 5; i++) s.pietra[i] = Obiekt(nazwy[i], null, 0, 2 * i - 2, 0); // piętra co 2 m, basen poniżej 0
        GameObject schody = Obiekt("Schody", null, 0, 0, -2);
        // The visible staircase is the child kept as the sixth entry of pietra, so it is in the
        // element list the controller gets and in the floor list Stan prints; its mesh only
        // carries bounds, centred 1 m up and 2 m on each side.
        s.pietra[5] = Obiekt("schody", schody.transform);
        s.pietra[5].AddComponent<MeshFilter>().sharedMesh = new Mesh { bounds = new Bounds(new Vector3(0, 1, 0), new Vector3(2, 2, 2)) };
        Ustaw(schody.AddComponent<Schody>(), "typ", 1, "pokaz", new[] { s.pietra[1], s.pietra[2] }); // strefa: x -1..1, z -5..-3
        GameObject strefa = Obiekt("Strefa parteru", null, 4, 0, -4); // strefa: x 3..5, z -5..-3
        // With centre (0,1,0) and size 2 the trigger also spans heights 0 to 2; PietroScript sits
        // on the same object, so it is the script that gets OnTriggerEnter from this box.
        BoxCollider pudlo = strefa.AddComponent<BoxCollider>();
        pudlo.center = new Vector3(0, 1, 0);
        pudlo.size = new Vector3(2, 2, 2);
        pudlo.isTrigger = true;
        Ustaw(strefa.AddComponent<PietroScript>(), "pokaz", new[] { s.pietra[5], s.pietra[1] });

        var miejsca = new (int, string, float, float, float)[] // piętro, opis|części opisu, x, z, kierunek
        {
            (0, "Kasa", -4, 6, 0), (0, "WC", 8, 8, 0),
            (1, "Portiernia", 0, 0, 0), (1, "WC", 3, 3, 0), (1, "Szatnia", -5, -5, 0), (1, "Biblioteka", 0, 4, 0),
            (2, "WC|damskie", 10, 0, 0), (2, "Sala|101|", -6, 8, 0),
            (3, "Biblioteka", 3, 0, 0), (3, "Sala|201", 5, 0, 90),
            (4, "Pracownia|komputerowa", 0, 10, 0), (4, "Sala|301", -3, -3, 180), (4, "", 6, 6, 0)
        };
        s.punkty = new Punkt[miejsca.Length];
        for (int i = 0; i < miejsca.Length; i++)
        {
            var (nr, opis, x, z, kierunek) = miejsca[i];
            // For example "Sala|101|" splits into "Sala", "101" and "", so opisL is ["101", ""];
            // the empty description gives a single empty part, so that place has an empty name and
            // an empty opisL.
            string[] czesci = opis.Split('|');
            // The position is local to the floor, so the world height is the floor's: Sala 201 on
            // Piętro II lands at (5, 4, 0).
            GameObject miejsce = Obiekt(czesci[0], s.pietra[nr].transform, x, 0, z);
            miejsce.transform.localEulerAngles = new Vector3(0, kierunek, 0);
            // The label child 1 m above the place holds the TextMesh that Stan reads back for the
            // current target.
            Obiekt("Napis", miejsce.transform, 0, 1, 0).AddComponent<TextMesh>();
            Punkt punkt = s.punkty[i] = miejsce.AddComponent<Punkt>();
            punkt.opis = czesci[0];
            punkt.opisL = czesci.Skip(1).ToArray();
            Ustaw(punkt, "kolor", new Color(0, 0, 1));
        }

        GameObject k = Obiekt("Kontroler", null);
        s.sterowanie = k.AddComponent<PlayerInput>();
        GameObject g = Obiekt("Gracz", k.transform); // stoi na portierni
        g.tag = "Player";
        g.AddComponent<NavMeshAgent>();
        g.AddComponent<LineRenderer>();
        // The collider keeps zero centre and size; the loop's trigger test only checks the
        // player's position against the trigger box.
        g.AddComponent<BoxCollider>();
        Obiekt("Postać", g.transform).AddComponent<Animator>();
        s.avatarCamera = Obiekt("Kamera", g.transform, 0, 2, -3).AddComponent<Camera>();
        s.gracz = g.AddComponent<Movement>();
        s.kontroler = k.AddComponent<Kontroler>();

        Transform ui = Obiekt("Canvas", null).transform;
        s.menu = Obiekt("Menu", ui);
        GameObject grupaCelu = Obiekt("Wybór celu", s.menu.transform), grupaStartu = Obiekt("Wybór startu", s.menu.transform);
        (s.listaCelow, s.filtrCelu) = Lista(grupaCelu.transform, true);
        (s.listaStartu, s.filtrStartu) = Lista(grupaStartu.transform, false);
        s.cel = Tekst("Cel", ui);
        s.pietro = Tekst("Piętro", ui);
        // Matches the player's start at height 0, which is Parter.
        s.pietro.text = "Parter";
        s.timer = Tekst("Czas", ui);
        s.pozostale = Tekst("Pozostałe", ui);
        // Stan prints the time and the remaining text only while these objects are active.
        s.timer.gameObject.SetActive(false);
        s.pozostale.gameObject.SetActive(false);
        s.okno = Obiekt("Okno wyniku", ui);
        s.zaliczenie = Tekst("Zaliczenie", Obiekt("Panel", s.okno.transform).transform);
        s.okno.SetActive(false);
        s.pomoc1 = Obiekt("Pomoc 1", ui);
        s.pomoc2 = Obiekt("Pomoc 2", ui);
        // Stan reports help page 1 while pomoc1 is active, so this hidden second page starts
        // unused.
        s.pomoc2.SetActive(false);
        // Starting values: 3 min task time, 3 hints, 5 s per hint and rotation speed 10; the
        // suffix is shown after each value.
        s.czasZadania = Suwak("Czas zadania", ui, 3, " min");
        s.liczbaPodpowiedzi = Suwak("Liczba podpowiedzi", ui, 3, "");
        s.czasPodpowiedzi = Suwak("Czas podpowiedzi", ui, 5, " s");
        s.szybkoscObrotu = Suwak("Szybkość obrotu", ui, 10, "");
        s.pokazDroge = Obiekt("Pokazuj drogę", ui).AddComponent<Toggle>();
        s.pokazDroge.isOn = true;
        // Left off, which matches the mouse description being shown and the key description
        // hidden, so Stan starts with rotation by mouse.
        s.obrotKlawiszami = Obiekt("Obrót klawiszami", ui).AddComponent<Toggle>();
        s.opisMyszy = Obiekt("Opis myszy", ui);
        s.opisKlawiszy = Obiekt("Opis klawiszy", ui);
        s.opisKlawiszy.SetActive(false);
        s.pokazUkryj = s.obrotKlawiszami.gameObject.AddComponent<PokazUkryj>();
        // o1 is the mouse description and o2 the key description; the klawisze command switches
        // between them through Zmien.
        Ustaw(s.pokazUkryj, "o1", s.opisMyszy, "o2", s.opisKlawiszy);
        s.logo = Obiekt("Logo", ui);
        Image logo = s.logo.AddComponent<Image>();
        logo.color = new Color(1, 1, 1);
        // The path camera starts 10 m above the origin and disabled, so the avatar camera is the
        // one Stan reports.
        s.pathCamera = Obiekt("Kamera drogi", null, 0, 10, 0).AddComponent<Camera>();
        s.pathCamera.enabled = false;
        s.znacznik = Obiekt("Znacznik drogi", null);
        s.znacznik.AddComponent<TrailRenderer>();
        s.znacznik.SetActive(false);
        Obiekt("EventSystem", null).AddComponent<EventSystem>();

        // Every name must match a field of Kontroler. The material is stored in s.material and
        // passed in the same expression. Besides the full list under elementy, each floor also
        // goes in a one-element array under its own name.
        Ustaw(s.kontroler, "minDystans", 5f, "startLogo", logo, "material", s.material = new Material(), "bColor", new Color(0, 0, 0), "fColor", new Color(1, 1, 1),
            "avatarCamera", s.avatarCamera, "pathCamera", s.pathCamera, "pierwszyCel", "Sala 101", "elementy", s.pietra,
            "basen", new[] { s.pietra[0] }, "parter", new[] { s.pietra[1] }, "pietroI", new[] { s.pietra[2] }, "pietroII", new[] { s.pietra[3] }, "pietroIII", new[] { s.pietra[4] },
            "menu", s.menu, "pathTarget", s.znacznik, "pokazButton", Obiekt("Pokaż drogę", ui), "pathDummy", Obiekt("Środek budynku", null, 0, 2, 5).transform,
            "listaCelow", s.listaCelow, "listaStartu", s.listaStartu, "cel", s.cel, "timer", s.timer, "zaliczenie", s.zaliczenie,
            "helpText1", s.pomoc1, "helpText2", s.pomoc2, "przyciskGry", Obiekt("Zadanie", ui), "grupaCelu", grupaCelu, "grupaStartu", grupaStartu,
            "pozostale", s.pozostale, "czasZadania", s.czasZadania, "liczbaPodpowiedzi", s.liczbaPodpowiedzi, "pokazDroge", s.pokazDroge, "pietro", s.pietro);
        // The player gets the same hint-count slider and remaining-hints text as the controller.
        Ustaw(s.gracz, "speed", 2f, "obrotKlawiszami", s.obrotKlawiszami, "szybkoscObrotu", s.szybkoscObrotu,
            "liczbaPodpowiedzi", s.liczbaPodpowiedzi, "czasPodpowiedzi", s.czasPodpowiedzi, "pozostale", s.pozostale);
        // Load runs Awake and then Start of every script only here, after all fields above have
        // been set.
        PlayerLoop.Load();
        return s;
    }

    /// <summary>
    /// The parent is set before localPosition, so x, y and z are relative to the parent, or world
    /// coordinates when rodzic is null and the Transform test is false.
    /// </summary>
    static GameObject Obiekt(string nazwa, Transform rodzic, float x = 0, float y = 0, float z = 0)
    {
        GameObject obiekt = new GameObject(nazwa);
        if (rodzic) obiekt.transform.parent = rodzic;
        obiekt.transform.localPosition = new Vector3(x, y, z);
        return obiekt;
    }

    static Text Tekst(string nazwa, Transform rodzic) => Obiekt(nazwa, rodzic).AddComponent<Text>();

    /// <summary>
    /// Arguments are read in pairs: a field name, then its value. GetField finds public or private
    /// instance fields of the type, but not private fields of a base class. A misspelt name gives
    /// null, so SetValue throws NullReferenceException, and a value of the wrong type throws
    /// ArgumentException.
    /// </summary>
    static void Ustaw(object skrypt, params object[] pola) // pola [SerializeField]: nazwa, wartość
    {
        for (int i = 0; i < pola.Length; i += 2)
            skrypt.GetType().GetField((string)pola[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(skrypt, pola[i + 1]);
    }

    /// <summary>
    /// The dropdown gets a caption text child, and its search field is a sibling in the same group,
    /// carrying a Filtr wired to both; cel is true for the target list and false for the start
    /// list.
    /// </summary>
    static (Dropdown, Filtr) Lista(Transform grupa, bool cel) // lista z polem wyszukiwania
    {
        Dropdown lista = Obiekt("Lista", grupa).AddComponent<Dropdown>();
        lista.captionText = Tekst("Wybrana", lista.transform);
        InputField pole = Obiekt("Szukaj", grupa).AddComponent<InputField>();
        Filtr filtr = pole.gameObject.AddComponent<Filtr>();
        Ustaw(filtr, "inputField", pole, "dropdown", lista, "autoSelect", true, "cel", cel);
        return (lista, filtr);
    }

    static Slider Suwak(string nazwa, Transform rodzic, float wartosc, string sufiks) // suwak z wyświetlaną wartością
    {
        // The value is set before PokazWartosc is attached; its "Wartość" child is the only Text
        // under the slider, and it is what Stan prints.
        Slider suwak = Obiekt(nazwa, rodzic).AddComponent<Slider>();
        suwak.value = wartosc;
        Ustaw(suwak.gameObject.AddComponent<PokazWartosc>(), "suwak", suwak, "wartosc", Tekst("Wartość", suwak.transform), "sufiks", sufiks);
        return suwak;
    }

    public bool Wykonaj(string linia) // jedna linia = jedna czynność użytkownika; false dla nieznanej
    {
        // Splitting on single spaces leaves empty parts for doubled spaces, so "cel  3" reads an
        // empty number and is rejected; an empty line gives the command "" and falls to default.
        string[] czesci = linia.Trim().Split(' ');
        // Everything after the command word, inner spaces kept: "szukaj sala 1" gives "sala 1".
        string tekst = linia.Trim().Substring(czesci[0].Length).Trim();
        // Parsing uses the invariant culture, so decimals need a dot; a missing argument is parsed
        // as "" and throws FormatException.
        float Liczba(int i) => float.Parse(i < czesci.Length ? czesci[i] : "", CultureInfo.InvariantCulture);
        // Only FormatException becomes false; any other exception leaves Wykonaj and, since Main
        // has no handler, ends the program.
        try
        {
            switch (czesci[0])
            {
                // The cast truncates toward zero, so "cel 2.9" selects 2 and "cel -0.5" selects 0.
                case "cel": Wybierz(filtrCelu, listaCelow, (int)Liczba(1)); kontroler.UstawCel((int)Liczba(1)); break;
                case "szukaj": filtrCelu.FilterDropdown(tekst); break;
                case "start": listaStartu.value = (int)Liczba(1); Wybierz(filtrStartu, listaStartu, (int)Liczba(1)); kontroler.UstawStart(); break;
                case "szukajstartu": filtrStartu.FilterDropdown(tekst); break;
                case "losujcel": kontroler.LosujCel(); break;
                case "losujstart": kontroler.LosujStart(); break;
                case "droga": kontroler.ShowPath(); break;
                // Only exactly 1 counts as true; "gra 2" passes false.
                case "gra": kontroler.StartGry(Liczba(1) == 1); break;
                case "zadanie": kontroler.StartZadania(); break;
                case "ok": kontroler.ZadanieOK(); break;
                case "czas": Przesun(czasZadania, Liczba(1)); break;
                case "podpowiedzi": Przesun(liczbaPodpowiedzi, Liczba(1)); break;
                case "czaspodpowiedzi": Przesun(czasPodpowiedzi, Liczba(1)); break;
                case "obrot": Przesun(szybkoscObrotu, Liczba(1)); gracz.ChangeRotationSpeed(Liczba(1)); break;
                case "pokazdroge": pokazDroge.isOn = Liczba(1) == 1; break;
                // The order is: set the toggle, tell the player, re-apply the rotation slider's
                // own value so its text is shown again, then swap the two descriptions that Stan
                // reads as the rotation mode.
                case "klawisze": obrotKlawiszami.isOn = Liczba(1) == 1; gracz.ZmianaObrotu(obrotKlawiszami.isOn); Przesun(szybkoscObrotu, szybkoscObrotu.value); pokazUkryj.Zmien(obrotKlawiszami.isOn); break;
                // Keys and mouse are performed as named actions on the PlayerInput; idz passes a
                // 2D move vector, mysz only a horizontal look and shift a number.
                case "esc": sterowanie.Perform("Pause"); break;
                case "h": sterowanie.Perform("Help"); break;
                case "spacja": sterowanie.Perform("Jump"); break;
                case "lpm": sterowanie.Perform("Attack"); break;
                case "ppm": sterowanie.Perform("Interact"); break;
                case "idz": sterowanie.Perform("Move", new Vector2(Liczba(1), Liczba(2))); break;
                case "mysz": sterowanie.Perform("Look", new Vector2(Liczba(1), 0)); break;
                case "shift": sterowanie.Perform("Sprint", Liczba(1)); break;
                // The frame count is S / 0.02 rounded half to even: "czekaj 1" runs 50 frames,
                // "czekaj 0.03" runs 2, and "czekaj 0.01" (0.5) and any negative S run none.
                case "czekaj": for (int i = (int)Math.Round(Liczba(1) / Time.deltaTime); i > 0; i--) PlayerLoop.Frame(); break;
                case "wyjdz": kontroler.Exit(); break;
                default: return false;
            }
        }
        catch (FormatException) { return false; } // brak lub zła liczba
        return true;
    }

    static void Wybierz(Filtr filtr, Dropdown lista, int nr) // lista podaje tylko swoje opcje
    {
        // Valid indexes run from 0 to options.Count - 1 of the list as it is now; others change
        // nothing here.
        if (nr >= 0 && nr < lista.options.Count) filtr.Wybor(nr);
    }

    static void Przesun(Slider suwak, float wartosc)
    {
        // Stan prints the slider's text, not its value, so the text is refreshed here together
        // with the value.
        suwak.value = wartosc;
        suwak.GetComponent<PokazWartosc>().Pokaz(wartosc);
    }

    /// <summary>
    /// Each list shows every option as its index and text, comma-separated; these indexes are what
    /// cel and start take.
    /// </summary>
    public string Listy() => "Cele: " + Numery(listaCelow) + Environment.NewLine + "Starty: " + Numery(listaStartu);

    static string Numery(Dropdown lista) => string.Join(", ", lista.options.Select((opcja, i) => i + " " + opcja.text));

    public string Stan() // stan po każdej linii
    {
        Transform t = gracz.transform;
        LineRenderer linia = gracz.line;
        // Each point is printed by Vector3.ToString, in line order and separated by spaces.
        string punktyLinii = string.Join(" ", Enumerable.Range(0, linia.positionCount).Select(i => linia.GetPosition(i)));
        // Takes the first point, in table order, that lies within 0.01 of the agent's destination;
        // the next line expects such a point to exist.
        Punkt celu = punkty.FirstOrDefault(p => Vector3.Distance(p.transform.position, gracz.GetComponent<NavMeshAgent>().destination) < 0.01f);
        // Line breaks in the label become " / " so that each part of the report stays on its line.
        return $"Cel: {cel.text} (napis: {celu.GetComponentInChildren<TextMesh>().text.Replace(Environment.NewLine, " / ")}) | Piętro: {pietro.text} | Gracz: {t.position} kierunek {t.localEulerAngles.y:0}" + Environment.NewLine
            + "Linia: " + (linia.enabled ? punktyLinii : "ukryta") + " | Widoczne: " + string.Join(", ", pietra.Where(p => p.activeSelf).Select(p => p.name)) + Environment.NewLine
            + $"Menu: {(menu.activeSelf ? "otwarte" : "zamknięte")} | Pomoc: {(pomoc1.activeSelf ? 1 : 2)} | Kursor: {(Cursor.visible ? "widoczny" : "ukryty")} | Kamera: {(avatarCamera.enabled ? "avatara" : "drogi")}"
            + (timer.gameObject.activeSelf ? " | Czas: " + timer.text : "") + (pozostale.gameObject.activeSelf ? " | " + pozostale.text : "")
            + (okno.activeSelf ? " | " + zaliczenie.text.Replace(Environment.NewLine, " ") : "") + Environment.NewLine
            + "Suwaki: " + string.Join(", ", new[] { czasZadania, liczbaPodpowiedzi, czasPodpowiedzi, szybkoscObrotu }.Select(suwak => suwak.GetComponentInChildren<Text>().text))
            + " | Obrót: " + (opisKlawiszy.activeSelf ? "klawiszami" : "myszą");
    }
}
