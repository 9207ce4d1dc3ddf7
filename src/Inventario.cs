/*
 * Holds the player's cargo as per-slot amounts, prices and names, plus the running total tots
 * against the capacity tope. Each frame it refreshes the count labels, the capacity bar and the
 * can flag that Loot checks before a pickup.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inventario : MonoBehaviour {

    public int[] cantidad;
    public int[] precio;
    public string[] nombre;

    public float tope;
    public float tots;
    public bool can = false;

    public Image load;

    public Text[] cant;
    public Text[] namae;

    void Start () {
        for (int i = 0; i < cant.Length; i++)
        {
            // cant and namae are indexed in step with cantidad and nombre, so they must be no
            // longer than those arrays.
            cant[i].text = cantidad[i].ToString();
            namae[i].text = nombre[i];
        }
	}
	
	void Update () {
        if (tots >= tope)
        {
            can = false;
        }
        else
        {
            can = true;
        }

        for (int i = 0; i < cant.Length; i++)
        {
            cant[i].text = cantidad[i].ToString();
        }

        load.fillAmount = tots / tope;
	}
}
