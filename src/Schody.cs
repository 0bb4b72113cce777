using UnityEngine;

[ExecuteAlways]
public class Schody : MonoBehaviour
{
    [SerializeField] Typ typ;
    [SerializeField] private GameObject[] pokaz;

    MeshFilter meshF;

    /// <summary>
    /// Builds a trigger box from the mesh bounds; ExecuteAlways runs this in the editor too, and
    /// the early return on an existing collider stops repeated Awake calls from adding more boxes.
    /// </summary>
    void Awake()
    {
        meshF = GetComponentInChildren<MeshFilter>();
        if (meshF)
        {
            if (GetComponent<Collider>()) return;   // SĄ już CUSTOM 
            Vector3 size = meshF.sharedMesh.bounds.size;
            Vector3 center = meshF.sharedMesh.bounds.center;
            center.x *= Mathf.Sign(meshF.transform.localScale.x);
            center.y *= Mathf.Sign(meshF.transform.localScale.y);
            center.z *= Mathf.Sign(meshF.transform.localScale.z);
            size.z *= Mathf.Abs(meshF.transform.localScale.z);
            // A flat mesh gets a box 0.5 deep; otherwise the center moves back by depth times the
            // typ value, e.g. depth 2, scale 1, up gives center.z minus 6.
            if (size.z < 0.1f)
            {
                size.z = 0.5f;          // domyślna szerokość
                center.z *= -meshF.transform.localScale.z;
            }
            else
                center.z -= size.z * meshF.transform.localScale.z * (int)typ;
            BoxCollider collider = gameObject.AddComponent<BoxCollider>();
            collider.size = size;
            collider.center = center;
            collider.isTrigger = true;
        }
    }

    /// <summary>
    /// These values are the depth multipliers used when offsetting the box center in Awake.
    /// </summary>
    enum Typ { down = 1, up = 3 }    // "mnożnik"

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag != "Player") return;  // nie gracz? NIC
        // All but the stairs mesh is hidden, then the visible list is rebuilt from that mesh plus
        // each pokaz object.
        GameObject[] schody = { meshF.gameObject };
        Kontroler.kontroler.UkryjWszystko(schody);
        Kontroler.kontroler.widoczne.Clear();       // CZYŚĆ do zera
        Kontroler.kontroler.widoczne.Add(meshF.gameObject);  // musi być - aby pokazywać Mesh schodów
        foreach (GameObject s in pokaz)      // wszystko INNE niż schody muszą być pokazane
        {
            s.SetActive(true);
            Kontroler.kontroler.widoczne.Add(s);
        }
        // The label takes the second pokaz name unless it starts with 's'.
        if (pokaz.Length > 1 && pokaz[1].name[0] != 's')
        {
            Kontroler.kontroler.pietro.text = pokaz[1].name;
        } else
            Kontroler.kontroler.pietro.text = "Schody";
    }
}
