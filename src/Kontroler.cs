using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityEngine.InputSystem;
using UnityEngine.EventSystems;

/// <summary>
/// Single scene controller reached through the static kontroler. It owns the target and start
/// lists, floor visibility, the path preview and the timed task.
/// </summary>
public class Kontroler : MonoBehaviour
{
    public static Kontroler kontroler;
    [HideInInspector] public List<GameObject> widoczne = new List<GameObject>(); // lista wyświetlanych pięter (generowana pośrednio)

    public float minDystans; // minimalna odległość celu
    [SerializeField] private Image startLogo; // logo na starcie
    [SerializeField] private Material material; // material zmieniający swoje wartości
    [SerializeField] private Color bColor, fColor; // kolory tła
    [SerializeField] private Camera avatarCamera; // kamery
    [SerializeField] private Camera pathCamera;
    [SerializeField] private string pierwszyCel; // pierwszy cel na starcie
    [SerializeField] private GameObject[] elementy; // obiekty w sumie
    [SerializeField] private GameObject[] basen, parter, pietroI, pietroII, pietroIII; // obiekty na poszczególnych piętrach
    [SerializeField] private GameObject menu, pathTarget, pokazButton; // obiekty pod przyciskami interface
    [SerializeField] private Transform pathDummy; // punkt odniesienia dla kamery przy pokazywaniu drogi
    [SerializeField] private Dropdown listaCelow, listaStartu; // listy celów i startów
    [SerializeField] private InputField celInput, startInput; // pola input
    [SerializeField] private Text cel, timer, zaliczenie; // wpisy do uaktualniania
    [SerializeField] private GameObject helpText1, helpText2, przyciskGry; // obiekty help1, help2 
    [SerializeField] private GameObject grupaCelu, grupaStartu; // grupy celu i startu
    [SerializeField] private Text pozostale; //  ilość pozostałych podpowiedzi
    [SerializeField] private Slider czasZadania, liczbaPodpowiedzi; // blokowane suwaki
    [SerializeField] private Toggle pokazDroge; //  checkbox do blokowania
    private Dictionary<Transform, string> miejsca = new Dictionary<Transform, string>(); // słownik opcji celów
    [HideInInspector] public bool gra; // czy jest ustawienie "Pokaż drogę"
    [HideInInspector] public bool zadanie; // czy jest ustawienie "To zaliczone"
    public Text pietro; // bieżące piętro
    [HideInInspector] public string destName = string.Empty; // nazwa celu gry

    private WaitForSeconds pauzaLogo = new WaitForSeconds(0.1f); // ustalanie szybkości zanikania logo
    private List<string> losoweCele, losoweStarty; // listy dla opcji "Losuj"
    private Movement player;
    private NavMeshAgent agent; // parametry avatara
    private PlayerInput sterowanie;
    private TrailRenderer trail; // do efektu na matsrialu pokazywania drogi
    bool lineVisibility; // widoczność linii ścieżki
    private float czas; // licznik czasu

    void Awake()
    {
        // A second instance destroys only this component, not its GameObject, and the first
        // instance stays in the static.
        if (kontroler)
            Destroy(this);
        else
            kontroler = this;

        player = GetComponentInChildren<Movement>();
        agent = GetComponentInChildren<NavMeshAgent>();
        sterowanie = GetComponent<PlayerInput>();
        trail = pathTarget.GetComponent<TrailRenderer>();
        // Runs in Awake so miejsca and both dropdowns are filled before Start looks up
        // pierwszyCel.
        UtworzListy();
    }

    void Start()
    {
        cel.text = pierwszyCel; // ustawinie pierwszego/bieżącego celu
        // pierwszyCel must match a Punkt description exactly, or NowyCel finds no point.
        player.NewDestination(NowyCel(pierwszyCel));

        UkryjWszystko(parter);
        foreach (GameObject element in parter) widoczne.Add(element);

        HideCursor();
        // NumerOpcji gives 0 when the text is not an option, so an unknown name selects the first
        // option.
        listaCelow.value = NumerOpcji(pierwszyCel, listaCelow); // ustawienie jako wybranego pierwszego celu z listy
        // Invoke takes the method by name, so renaming HideMenu breaks this call without a compile
        // error.
        Invoke("HideMenu", 0.1f); // przycisk "Dalej" ma się wywołać n-sekund po starcie - to rozpoczyna grę
        StartCoroutine("HideLogo");
    }

    /// <summary>
    /// Waits 0.5 s, then lowers alpha by 0.05 twenty times, 0.1 s apart: from alpha 1 this reaches
    /// about 0 in about 2 s. Deactivating afterwards hides the logo even if rounding leaves a trace
    /// of alpha.
    /// </summary>
    IEnumerator HideLogo()
    {
        yield return new WaitForSeconds(0.5f); // pauza
        Color barwa = startLogo.color;
        for (int i = 0; i < 20; i++) // pętla
        {
            barwa.a -= 0.05f;
            startLogo.color = barwa;
            yield return pauzaLogo;
        }
        startLogo.gameObject.SetActive(false);
    }

    void HideMenu() => menu.SetActive(false);


    public void UstawCel(int numerOpcji) //------- wybór celu z listy
    {
        // Rejects indices outside the current option list.
        if (numerOpcji >= listaCelow.options.Count || numerOpcji < 0) return;
        string nowyCel = listaCelow.options[numerOpcji].text;
        listaCelow.value = numerOpcji; // ustala wszsytkie opcje celu (interface i wewnęrtznie)
        cel.text = nowyCel; // bieżący cel
        player.NewDestination(NowyCel(nowyCel)); // ustala konkretny cel na podstawie nazwy i odległości
        player.RedrawLine();
    }

    /// <summary>
    /// Parameterless overload for UI events; it uses the caption currently shown in the start list.
    /// </summary>
    public void UstawStart() => UstawStart(null); // domyślnie: zresetowanie startu

    void UstawStart(string nazwa)
    {
        if(nazwa == null) nazwa = listaStartu.captionText.text;
        Transform punkt = NowyCel(nazwa);
        // An unknown name leaves the avatar where it is.
        if (punkt == null) return;

        // Warp moves the NavMeshAgent itself. The floor test below reads the new position.
        agent.Warp(punkt.position);
        switch (Pietro(player.transform)) // sprawdzenie, z jakiego piętra zaczyna movement (co zdeterminuje widoczne pietra)
        {
            case 0: UkryjWszystko(basen); pietro.text = "Basen"; break;
            case 1: UkryjWszystko(parter); pietro.text = "Parter"; break;
            // Floors 2-4 take their label from the first object's name, so these arrays must not
            // be empty.
            case 2: UkryjWszystko(pietroI); pietro.text = pietroI[0].name; break;
            case 3: UkryjWszystko(pietroII); pietro.text = pietroII[0].name; break;
            case 4: UkryjWszystko(pietroIII); pietro.text = pietroIII[0].name; break;
            default: UkryjWszystko(); pietro.text = "---"; break;
        }
        // Only the yaw of the start point is copied; pitch and roll stay.
        Vector3 rot = player.transform.localEulerAngles; // obrócenie kierunku patrzenia 
        rot.y = punkt.localEulerAngles.y;
        player.transform.localEulerAngles = rot;

        // Recomputed because the nearest of several same-named points depends on the new position.
        player.NewDestination(NowyCel(cel.text)); // ustalenie nowego celu i przerysowanie trasy
        player.RedrawLine();
    }

    /// <summary>
    /// Height bands: y&lt;0 gives 0, [0,2) gives 1, [2,4) gives 2, [4,6) gives 3, and 6 or above
    /// gives 4. For example, y=3.5 gives 2.
    /// </summary>
    int Pietro(Transform t) // aktualne piętro
    {
        if (t.position.y < 0) return 0;
        if (t.position.y < 2) return 1;
        if (t.position.y < 4) return 2;
        if (t.position.y < 6) return 3;
        else return 4;
    }

    /// <summary>
    /// Picks by NavMesh path length, not straight-line distance. An empty list returns null, and
    /// one entry is returned without computing a path.
    /// </summary>
    Transform BliskiCel(List<Transform> wybrane) // znajdzie bliską lokalizację na podstawie dystansu
    {
        Transform wynik = null;
        if (wybrane.Count == 0)
            return wynik;
        else if (wybrane.Count == 1)
            return wybrane[0];

        wynik = wybrane[0]; // 1. uzupełnienie
        Vector3 origin = player.transform.position;
        NavMeshPath path = new NavMeshPath();
        NavMeshPath path2 = new NavMeshPath();
        NavMesh.CalculatePath(origin, wynik.position, NavMesh.AllAreas, path); // Sprawdzanie długości w całości
        float length = PathLength(path);

        for (int i = 1; i < wybrane.Count; i++)
        {
            NavMesh.CalculatePath(origin, wybrane[i].position, NavMesh.AllAreas, path2);
            float l = PathLength(path2);
            // Strict comparison, so on a tie the earlier entry is kept, and the order of miejsca
            // decides.
            if (length > l)
            {
                wynik = wybrane[i];
                length = l;
            }
        }
        return wynik;
    }


    /// <summary>
    /// Sums corner-to-corner segments, so fewer than two corners gives 0. Corners (0,0,0), (3,0,0)
    /// and (3,0,4) give 3 + 4 = 7.
    /// </summary>
    float PathLength(NavMeshPath path)
    {
        Vector3[] wierzcholki = path.corners;
        float l = 0;
        for (int i = 1; i < wierzcholki.Length; i++)
        {
            l += Vector3.Distance(wierzcholki[i - 1], wierzcholki[i]);
        }
        return l;
    }


    public Transform NowyCel(string nazwa) // wybranie celu z adekwatnej nazwę listy (może być kilka)
    {
        return BliskiCel(ZnajdzCele(nazwa));
    }

    /// <summary>
    /// Any name starting with "WC" (case-sensitive) also collects points described only as "WC".
    /// The length check keeps Substring from throwing on one-character names.
    /// </summary>
    List<Transform> ZnajdzCele(string nazwa) // zwrócenie listy punktów o takiej samej nazwie lub wszystkich WC
    {
        List<Transform> cele = new List<Transform>();
        if (nazwa.Length > 1 && nazwa.Substring(0, 2) == "WC")
        {
            foreach (var cel in miejsca)
                if (nazwa == cel.Value || cel.Value == "WC") cele.Add(cel.Key);
        }
        else
        {
            foreach (var cel in miejsca)
                if (nazwa == cel.Value) cele.Add(cel.Key);
        }

        // destName is set only when there are several candidates; Movement then re-picks the
        // nearest while the avatar walks.
        if (cele.Count > 1) destName = nazwa; else destName = string.Empty;
        return cele;
    }

    /// <summary>
    /// A missing text and a match at index 0 both return 0.
    /// </summary>
    int NumerOpcji(string tresc, Dropdown lista) // ustalenie numeru opcji listy wg jej tresci
    {
        int numer = 0;
        for (int i = 0; i < lista.options.Count; i++)
        {
            if (lista.options[i].text == tresc)
            {
                numer = i; break;
            }
        }
        return numer;
    }

    /// <summary>
    /// Runs once, and only active Punkt objects are found. A description is opis plus the non-empty
    /// opisL entries joined by spaces: "Sala" with {"12",""} gives "Sala 12".
    /// </summary>
    void UtworzListy() // utworzenie list dla Dropdown
    {
        Punkt[] punkty = FindObjectsByType<Punkt>(FindObjectsInactive.Exclude, FindObjectsSortMode.None); // znalezienie wszystkich punktów celu
        foreach (var punkt in punkty)
        {
            string tekst = punkt.opis; // wczytanie głównego opisu
            foreach (string s in punkt.opisL) // dodanie elementów do listy length
                if (s != "") tekst += " " + s;
            if (tekst == "") continue; // pominięcie pustych pól opisu
            // Keyed by transform, so several points can share one text; this is what lets NowyCel
            // choose among them. Every point is added here, including ones whose text is skipped
            // below.
            miejsca.Add(punkt.transform, tekst);
            Dropdown.OptionData opcja = new Dropdown.OptionData();
            opcja.text = tekst;
            // Repeats are checked only against listaCelow. A text that has already been added is
            // therefore also kept out of listaStartu.
            if (NaLiscie(tekst)) continue; // pominięcie powtórzeń w tekscie
            // A bare "WC" stays only in miejsca and is reached through any option starting with
            // "WC".
            if (tekst != "WC") listaCelow.options.Add(opcja); // usunięcie pojedynczego WC
            // The start list leaves out any "WC" prefix and the exact text "SZATNIA", in any case.
            if (!tekst.ToUpper().StartsWith("WC") && tekst.ToUpper() != "SZATNIA") listaStartu.options.Add(opcja); // pominięcie WC, SZATNIA
        }
        System.Comparison<Dropdown.OptionData> comparison = delegate (Dropdown.OptionData a, Dropdown.OptionData b)
        {
            // string.CompareTo uses the current culture's ordering.
            return a.text.CompareTo(b.text);
        };
        listaCelow.options.Sort(comparison); // alfabetyczne ustawienie opcji listy
        listaStartu.options.Sort(comparison);

        // Random picks skip options starting with "WC" or "SZAT", in any case.
        losoweCele = new List<string>(); // opcje wylosowania elementu z listy
        losoweStarty = new List<string>();
        foreach (var element in listaCelow.options)
            if (!element.text.ToUpper().StartsWith("WC") && !element.text.ToUpper().StartsWith("SZAT")) losoweCele.Add(element.text);
        foreach (var element in listaStartu.options)
            if (!element.text.ToUpper().StartsWith("WC") && !element.text.ToUpper().StartsWith("SZAT")) losoweStarty.Add(element.text);
    }

    bool NaLiscie(string nazwa) // sprawdza, czy już dodany element listy istnieje
    {
        foreach (Dropdown.OptionData element in listaCelow.options)
            if (element.text == nazwa) return true;
        return false;
    }

    public void PokazWszystko()
    {
        foreach (GameObject obiekt in elementy) obiekt.SetActive(true);
    }

    /// <summary>
    /// Restores the floors recorded in widoczne, for example after PokazWszystko during the
    /// preview.
    /// </summary>
    public void PokazWidoczne() => UkryjWszystko(widoczne);

    public void UkryjWszystko()
    {
        foreach (GameObject obiekt in elementy) obiekt.SetActive(false);
        // With widoczne empty, a later PokazWidoczne shows nothing.
        widoczne.Clear();
    }

    /// <summary>
    /// Only objects in elementy are touched; exceptions outside elementy are neither changed nor
    /// recorded. widoczne is rebuilt from scratch.
    /// </summary>
    public void UkryjWszystko(GameObject[] wyjatki)
    {
        widoczne.Clear();
        foreach (GameObject obiekt in elementy)
        {
            bool match = false;
            foreach (GameObject w in wyjatki)
                if (obiekt == w)
                {
                    match = true; break;
                }
            if (!match) obiekt.SetActive(false);
            else
            {
                obiekt.SetActive(true);
                widoczne.Add(obiekt);
            }
        }
    }

    /// <summary>
    /// Unlike the array overload, this one does not clear widoczne first.
    /// </summary>
    public void UkryjWszystko(List<GameObject> wyjatki)
    {
        foreach (GameObject obiekt in elementy)
        {
            bool match = false;
            foreach (GameObject w in wyjatki)
                if (obiekt == w)
                {
                    match = true; break;
                }
            if (!match) obiekt.SetActive(false);
            else
            {
                obiekt.SetActive(true);
                widoczne.Add(obiekt);
            }
        }
    }

    /// <summary>
    /// PlayerInput calls On&lt;Action&gt; methods by name, so these names must match the input
    /// action names.
    /// </summary>
    void OnPause() // wywołanie służby Esc
    {
        if (menu.activeSelf) // path/esc - przełączenie kursora i menu
        {
            HideCursor();
            menu.SetActive(false);
        }
        else
        {
            ShowCursor();
            menu.SetActive(true);
        }
    }

    void OnAttack(InputValue input) { ShowCursor(); } // wywolanie sluzby lewego przycisku myszy

    void OnInteract() // wywołanie służby prawego przycisku myszy
    {
        if (menu.activeSelf) menu.SetActive(false);
        HideCursor();
    }

    void OnHelp() // wywołanie służby H
    {
        helpText1.SetActive(!helpText1.activeSelf);
        helpText2.SetActive(!helpText2.activeSelf);
    }

    public void HideCursor()
    {
        EventSystem.current.SetSelectedGameObject(null); // by móc uspod-widzialnić kursor
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    public void ShowCursor()
    {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }

    public void Exit() { Application.Quit(); }

    //-------------------------------- do zadań

    public void ShowPath()
    {
        // Nothing to preview within 0.5 of the destination.
        Vector3 targetPosition = agent.destination;
        if (Vector3.Distance(agent.transform.position, targetPosition) < 0.5f) return;
        if (agent.path.status != NavMeshPathStatus.PathComplete) agent.CalculatePath(targetPosition, agent.path); // for outofmesh
        trail.Clear(); // czyszczenie z poprzednich śladów
        material.SetColor("_Back_Color", bColor); // kolory od tyłu
        // Saved so PokazDroge can restore the line's visibility at the end.
        lineVisibility = player.line.enabled;
        player.line.enabled = false;
        // Input stays off for the whole preview and is turned back on at the end of PokazDroge.
        sterowanie.enabled = false; // wyłączenie sterowania na czas pokazywania drogi
        HideCursor();
        pathCamera.enabled = true; // kamera pokazywania
        avatarCamera.enabled = false;
        Vector3 pos = pathCamera.transform.position;
        // Starting camera spot is 20 units along +z from pathDummy, at the camera's current
        // height.
        pos.x = pathDummy.position.x; pos.z = pathDummy.position.z + 20;
        pathCamera.transform.position = pos;
        pathCamera.transform.LookAt(pathDummy);
        pathTarget.SetActive(true);
        // All floors are shown so the whole route is visible; PokazWidoczne undoes this
        // afterwards.
        PokazWszystko();
        StartCoroutine(PokazDroge());
    }

    /// <summary>
    /// Moves pathTarget along the corners by 0.1 per 0.02 s step, about 5 units/s, and the trail
    /// draws the route. A 10-unit segment takes 100 steps, about 2 s.
    /// </summary>
    IEnumerator PokazDroge()
    {
        WaitForSeconds wait = new WaitForSeconds(0.02f); // pauza co każdą pętlę
        if (agent.path.corners.Length > 0) pathTarget.transform.position = agent.path.corners[0];
        for (int i = 1; i < agent.path.corners.Length; i++)
        {
            do
            {
                pathTarget.transform.position = Vector3.MoveTowards(pathTarget.transform.position, agent.path.corners[i], 0.1f);
                pathCamera.transform.position = PozycjaKamery();
                pathCamera.transform.LookAt(pathDummy);
                yield return wait;
            }
            while (Vector3.Distance(pathTarget.transform.position, agent.path.corners[i]) > 0.01f);
        }
        yield return new WaitForSeconds(2f);
        pathTarget.SetActive(false);
        PokazWidoczne();
        avatarCamera.enabled = true; // ustawienie kamery na avatara
        pathCamera.enabled = false;
        sterowanie.enabled = true;
        player.line.enabled = lineVisibility;
        material.SetColor("_Back_Color", fColor); // ustawienie kolorów na podstawowe
        // The task starts after the preview only in game mode.
        if (gra) zadanie = true;
    }

    /// <summary>
    /// a is pathDummy and b is the agent, both in XZ. perp turned 90° gives a side direction. (x +
    /// perpendicular) is normalized and scaled by 25, so the camera stays 25 units from the world
    /// origin. For a=(0,0) and b=(4,0): x=(2,0), perpendicular=(0,-2), result ≈ (17.68, -17.68).
    /// </summary>
    Vector3 PozycjaKamery() // pozycja kamery ślizgającej ponad linią drogi
    {
        Vector2 a = new Vector2(pathDummy.position.x, pathDummy.position.z);
        Vector2 b = new Vector2(agent.transform.position.x, agent.transform.position.z);
        Vector2 x = (a + b) / 2; // punkt na połowie odcinka
        Vector2 perp = b - x; // odcinek do punktu na połowie
        Vector2 perpendicular = new Vector2(perp.y, -perp.x); // odcinek prostopadły do perp
        perpendicular = (x + perpendicular).normalized * 25; // punkt przebicia prostopadłego
        return new Vector3(perpendicular.x, pathDummy.position.y + 3, perpendicular.y);
    }

    public void LosujCel() // wylosowanie celu gry
    {
        int nr;
        // At least one entry must lie minDystans (straight line) from the agent, or this loop does
        // not end.
        do // powtarzaj aż do uzyskania dostatecznej odległości
        {
            nr = Random.Range(0, losoweCele.Count);
        }
        while (Vector3.Distance(agent.transform.position, NowyCel(losoweCele[nr]).position) < minDystans);
        cel.text = losoweCele[nr];
        // NowyCel also sets destName; this last call leaves it matching the chosen target.
        player.NewDestination(NowyCel(losoweCele[nr]));
        player.RedrawLine();
    }

    public void LosujStart() // wylosowanie startu gry
    {
        int nr;
        do // tak samo jak dla celu gry
        {
            nr = Random.Range(0, losoweStarty.Count);
        }
        while (Vector3.Distance(agent.destination, NowyCel(losoweStarty[nr]).position) < minDystans);
        UstawStart(losoweStarty[nr]);
    }

    public void StartZadania()
    {
        // && binds tighter than ||, so each length check guards its own Substring.
        if (cel.text.Length > 1 && cel.text.Substring(0, 2).ToUpper() == "WC" || cel.text.Length > 3 && cel.text.Substring(0, 4).ToLower() == "szat") // gdy celem jest WC lub szatnia - losowanie innego celu
            LosujCel();
        zadanie = false; // wstepne ustawienia przed zadaniem
        przyciskGry.SetActive(false);
        timer.gameObject.SetActive(true);
        // The slider is in minutes: 2.5 gives 150 s, shown as "02:30". The value 0 means no limit.
        czas = czasZadania.value * 60;
        timer.text = MinSec((int)czas);
        grupaCelu.SetActive(false);
        grupaStartu.SetActive(false);
        HideCursor();
        sterowanie.enabled = true;
        // Hint count for this task; Movement decreases pozPodp.
        player.pozPodp = (int)liczbaPodpowiedzi.value;
        pozostale.text = "Podpowiedzi: " + liczbaPodpowiedzi.value.ToString();
        pozostale.gameObject.SetActive(true);
        // With the preview on, zadanie is set only when it ends, and only if gra is true.
        if (pokazDroge.isOn) ShowPath(); else zadanie = true;
    }

    public void StartGry(bool ok) // funkcja do rozpoczęcia gry lub powrotu do trybu bez zadania
    {
        if (cel.text.Length > 1 && cel.text.Substring(0, 2).ToUpper() == "WC" || cel.text.Length > 3 && cel.text.Substring(0, 4).ToLower() == "szat") // gdy celem jest WC lub szatnia - losowanie innego celu
            LosujCel();
        // gra decides whether PokazDroge ends by starting the task.
        gra = ok; // do decyzji, co robić po pokazaniu drogi
        pokazButton.SetActive(!gra);
        if (!gra) // restart do przed zadania
        {
            zadanie = false;
            czas = 0;
            grupaCelu.SetActive(true);
            grupaStartu.SetActive(true);
            przyciskGry.SetActive(false);
            timer.gameObject.SetActive(false);
            pathTarget.SetActive(false);
            PokazWidoczne();
            avatarCamera.enabled = true;
            pathCamera.enabled = false;
            sterowanie.enabled = true;
            player.line.enabled = false;
            pozostale.gameObject.SetActive(false);
            material.SetColor("_Back_Color", fColor); // kolory podstawowe - jak przed pokazywaniem drogi
            // The result panel is the grandparent of the zaliczenie text.
            zaliczenie.transform.parent.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 125 gives "02:05". Minutes are not capped: 6000 gives "100:00".
    /// </summary>
    string MinSec(int sec) // ładne formatowanie czasu
    {
        int min = sec / 60;
        sec = sec % 60;
        return min.ToString("00") + ":" + sec.ToString("00");
    }

    void Update()
    {
        // Counts down only while a task runs and a time limit is set.
        if (!zadanie || czasZadania.value == 0) return;
        czas -= Time.deltaTime;
        // Time-out is checked before arrival, so if both happen in one frame the task fails.
        if (czas <= 0) { KoniecZadania(false); return; }
        
        if (agent.remainingDistance < 0.5f) { KoniecZadania(true); return; }
        timer.text = MinSec((int)czas);
    }

    void KoniecZadania(bool ok)
    {
        // Input stays disabled until ZadanieOK closes the result panel.
        zadanie = false; // ustawnienia po zadaniu
        przyciskGry.SetActive(true);
        zaliczenie.text = "Zadanie" + System.Environment.NewLine;
        if (ok) zaliczenie.text += "zaliczone"; else zaliczenie.text += "niezaliczone";
        zaliczenie.transform.parent.parent.gameObject.SetActive(true);
        grupaCelu.SetActive(true);
        grupaStartu.SetActive(true);
        pozostale.gameObject.SetActive(false);
        ShowCursor();
        sterowanie.enabled = false;
    }

    public void ZadanieOK() // funkcja do zamykania okienka o zaliczeniu
    {
        // Ignored while the menu is open.
        if (menu.activeSelf) return;
        zaliczenie.transform.parent.parent.gameObject.SetActive(false);
        HideCursor();
        sterowanie.enabled = true;
        grupaCelu.SetActive(true);
        grupaStartu.SetActive(true);
    }
}
