/*
 * Runs the inventory panel. A key toggles the panel, buttons step through the slots of an
 * Inventario and pick an amount, and the burn panel discards that amount from the selected slot.
 * current indexes the slot and cantidad is the chosen amount, and both are shown every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Info : MonoBehaviour {

    public KeyCode inventario;
    public GameObject inv;
    public GameObject burn;
    public bool abierto;
    public bool burnAbierto;
    public int current;
    public int cantidad;
    public Inventario inventory;
    public Text objeto;
    public Text quantity;

	void Start () {
        inv.SetActive(false);
        abierto = false;
	}
	
	void Update () {
        // current must stay within inventory.nombre; it only moves through nextMat and lastMat,
        // which wrap on the length of inventory.cantidad.
        objeto.text = inventory.nombre[current];
        quantity.text = cantidad.ToString();

        if (Input.GetKeyUp(inventario))
        {
            if (abierto)
            {
                inv.SetActive(false);
                abierto = false;
            }
            else
            {
                inv.SetActive(true);
                abierto = true;
            }
        }
	}

    public void cierra()
    {
        inv.SetActive(false);
        abierto = false;
    }

    public void cantMore()
    {
        // Wraps from the slot's stock back to 0, so with 3 held the presses go 1, 2, 3, 0.
        if (cantidad >= inventory.cantidad[current])
        {
            cantidad = 0;
        }
        else
        {
            cantidad += 1;
        }
    }

    public void cantLess()
    {
        // Wraps from 0 up to the slot's stock, the mirror of cantMore.
        if (cantidad <= 0)
        {
            cantidad = inventory.cantidad[current];
        }
        else
        {
            cantidad -= 1;
        }
    }

    public void nextMat()
    {
        if (current >= inventory.cantidad.Length - 1)
        {
            current = 0;
        }
        else
        {
            current += 1;
        }
        // Changing slot resets the chosen amount to 0 for the new slot.
        cantidad = 0;
    }

    public void lastMat()
    {
        if (current <= 0)
        {
            current = inventory.cantidad.Length - 1;
        }
        else
        {
            current -= 1;
        }
        cantidad = 0;
    }

    public void burnMe()
    {
        if (burnAbierto)
        {
            burn.SetActive(false);
            burnAbierto = false;
        }
        else
        {
            burn.SetActive(true);
            burnAbierto = true;
        }
    }

    public void quemame()
    {
        // Never burns more than the slot holds, e.g. a second burn of 2 with 1 left burns 1.
        cantidad = Mathf.Min(cantidad, inventory.cantidad[current]);
        // tots tracks the hold's total, so it drops by the same amount and frees capacity for Loot
        // pickups.
        inventory.cantidad[current] -= cantidad;
        inventory.tots -= cantidad;
        burn.SetActive(false);
        burnAbierto = false;
    }
}
