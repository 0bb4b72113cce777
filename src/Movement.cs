using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.InputSystem;
using UnityEngine.UI;

/// <summary>
/// Moves the avatar through NavMeshAgent.Move from input and draws the hint line along the agent's
/// path.
/// </summary>
public class Movement : MonoBehaviour
{
    [SerializeField] private float speed; // szybkość poruszania
    [SerializeField] private Toggle obrotKlawiszami; // czy włączone sterowanie klawiaturą
    [SerializeField] private Slider szybkoscObrotu, liczbaPodpowiedzi, czasPodpowiedzi; // suwaki ustawień
    [SerializeField] private Text pozostale; // ilość pozostałych podpowiedzi
    /// <summary>
    /// One slider serves both turning modes, so each mode's last speed is kept here.
    /// </summary>
    float klawSpeed = 100, mouseSpeed = 10; // przechowanie szybkości, gdy nie ma aktywnej na bieżąco
    Vector3 movement = Vector3.zero; // postać porusza się w kierunku tej wartości
    Vector3 up = Vector3.up * 0.03f; // pozycja narysowanej linii względem podłoża
    Transform destination; // cel trasy
    NavMeshAgent agent;
    float rotation; // jak szybko się obraca
    float rotationSpeed; // szybkość obrotu podczas grywania - bez kursora
    Vector2 direction; // kierunek w jakim chcemy iść
    float sprint; // sprint kiedy jest chodzenie szybsze
    NavMeshPath path;
    [HideInInspector] public LineRenderer line;
    [HideInInspector] public int pozPodp;
    private Animator animator;

    void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        agent = GetComponent<NavMeshAgent>();
        line = GetComponent<LineRenderer>();
        line.enabled = false;
        rotationSpeed = mouseSpeed;
    }

    void OnMove(InputValue input) // sterowanie ruchem postaci klawiszami
    {
        direction = input.Get<Vector2>();
        if (obrotKlawiszami.isOn)
        {
            // With keyboard turning, the horizontal axis turns (x times 5) instead of strafing.
            rotation = direction.x * 5;
            direction.x = 0;
        }
    }

    void OnLook(InputValue input) // sterowanie kamerą myszą
    {
        rotation = input.Get<Vector2>().x / 2;
    }

    void OnSprint(InputValue input) // sterowanie biegiem
    {
        sprint = input.Get<float>();
        // sprint doubles speed in Update through (sprint + 1).
        animator.SetBool("run", sprint > 0);
    }

    void OnJump(InputValue input) // wywołanie służby spacji
    {
        // Space toggles: pressing while the line is shown hides it.
        if (line.enabled || agent.remainingDistance < 0.5f) { line.enabled = false; return; } // gdy hide lub doszlo do celu akurat
        if (Kontroler.kontroler.gra && !Kontroler.kontroler.zadanie) { line.enabled = false; return; } // "Pokazuj drogę" widoczność zależy od checkboksa w obu przypadkach
        if (Kontroler.kontroler.zadanie) // w zadaniu właściwym rezerwa podpowiedzi
        {
            // A hint limit of 0 means unlimited: pozPodp is left alone. Each hint restarts the
            // hide timer so an older timer cannot cut the new hint short.
            if (liczbaPodpowiedzi.value > 0)
                if (pozPodp > 0)
                {
                    pozPodp--;
                    pozostale.text = "Podpowiedzi: " + pozPodp.ToString();
                    // Stopping by name works only for a coroutine started by name, so both calls
                    // use the string.
                    StopCoroutine("SchowajLinie");
                    StartCoroutine("SchowajLinie");
                }
                else
                    return;
        }
        RedrawLine();
        line.enabled = true;
    }

    IEnumerator SchowajLinie()
    {
        yield return new WaitForSeconds(czasPodpowiedzi.value);
        line.enabled = false;
    }

    /// <summary>
    /// NewDestination must have set destination before the first call.
    /// </summary>
    public void RedrawLine() // przerysowanie linii trasy
    {
        path = new NavMeshPath();
        agent.CalculatePath(destination.position, path);
        // Giving the agent the same path keeps remainingDistance in step with the drawn line.
        agent.path = path;
        line.positionCount = path.corners.Length;
        for (int i = 0; i < path.corners.Length; i++)
            line.SetPosition(i, path.corners[i] + up); // up ponad podłogą    
    }

    public void ChangeRotationSpeed(float value) // zmiana obrotu kamery na suwaku
    {
        rotationSpeed = value;
        if (obrotKlawiszami.isOn) klawSpeed = value; else mouseSpeed = value;
    }

    public void ZmianaObrotu(bool klawisze) // zmiana obrotu na checkbox
    {
        if (klawisze)
        {
            szybkoscObrotu.value = klawSpeed;
            rotationSpeed = klawSpeed;
        }
        else
        {
            szybkoscObrotu.value = mouseSpeed;
            rotationSpeed = mouseSpeed;
        }
    }
    public void NewDestination(Transform gdzie) // ustawienie lokalizacji docelowej dla agenta
    {
        agent.SetDestination(gdzie.position);
        destination = gdzie;
    }

    void Update()
    {
        // A visible cursor means UI use, so input is dropped and the avatar stays still.
        if (Cursor.visible) // gdy kursor widoczny, postać się nie porusza
        { rotation = 0; direction = Vector2.zero; }

        if (rotation != 0) // obrót postaci
            transform.Rotate(0, rotation * rotationSpeed * Time.deltaTime, 0);

        if (direction != Vector2.zero) // gdy jest kierunek ruchu
        {
            movement.x = direction.x;
            movement.y = 0f;
            movement.z = direction.y;
            movement = transform.TransformVector(movement);
            // Input is turned into local space. With speed 2 and full input: 2 units/s walking, 4
            // units/s sprinting.
            agent.Move(movement * speed * (sprint + 1) * Time.deltaTime);
            animator.SetFloat("speed", speed * (sprint + 1));
        }
        else
            animator.SetFloat("speed", 0);

        if (line.enabled)
        {

            if (agent.remainingDistance < 0.5f) // dotarcie do celu - wyłączenie linii pomocy
            {
                line.enabled = false;
                return;
            }
            path = new NavMeshPath(); // ustawnienie od nowa ścieżki i linii
            // The nearest of a multi-location target is re-picked only while the avatar is moving.
            if (Kontroler.kontroler.destName != string.Empty && direction != Vector2.zero) // cel o kilku lokalizacjach - wybór najbliższej
                destination = Kontroler.kontroler.NowyCel(Kontroler.kontroler.destName);
            agent.CalculatePath(destination.position, path);
            agent.path = path;
            line.positionCount = path.corners.Length;
            for (int i = 0; i < line.positionCount; i++)
                line.SetPosition(i, path.corners[i] + up);
        }
    }
}
