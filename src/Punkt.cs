/*
 * Runs in the editor and in play: tints the child TextMesh and writes opis, then each opisL entry
 * on its own line.
 */
using UnityEngine;

[ExecuteAlways]
public class Punkt : MonoBehaviour
{
    public string opis;
    public string[] opisL;
    [SerializeField] private Color kolor;
    private void Start()
    {
        TextMesh t = GetComponentInChildren<TextMesh>();
        t.color = kolor;
        Transform napis = t.transform;
        // With a mesh marker present, the label takes the marker's local z so the text lines up
        // with it.
        if (GetComponent<MeshFilter>()) // oznaczenie punktu na podlodze - poprawienie odległości tekstu
        {
            Transform znacznik = GetComponentInChildren<MeshFilter>().transform;
            Vector3 poz = napis.localPosition;
            poz.z = znacznik.localPosition.z;
            napis.localPosition = poz;
        }
        t.text = opis;
        for (int i = 0; i < opisL.Length; i++) t.text += System.Environment.NewLine + opisL[i];
    }
}
