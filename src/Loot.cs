/*
 * A pickup dropped by destroyed enemies. It homes toward the player for three seconds, then
 * drifts. On touching the player it adds cantidad units to slot valor of the Inventario, grants
 * exp and may advance the Bases mission. When the hold is full it stops homing and stays in the
 * scene.
 */
using UnityEngine;
using System.Collections;


public class Loot : MonoBehaviour {

    public GameObject[] partes;
    public Material[] materiales;
    public Bases coso;

    public int exp;
    public int valor;
    public int cantidad;
    public bool material;
    public bool stop = false;

	void Start () {
        coso = GameObject.Find("Camara B").GetComponent<Bases>();
        
        if (material)
        {
            for (int i = 0; i < partes.Length; i++)
            {
                // valor serves as both the material index and the inventory slot, so materiales
                // and Inventario.cantidad must both cover it.
                partes[i].GetComponent<MeshRenderer>().material = materiales[valor];
            }
        }

        exp = Random.Range(1, 7);

        // Experience is 1..6 per unit, so cantidad 4 gives 4 to 24.
        exp *= cantidad;

        StartCoroutine(wait());
	}
	
	void Update () {
        if (!stop)
        {
            // Each frame it faces the player, found by name, and pushes forward with force 5 until
            // wait or a full hold sets stop.
            gameObject.transform.LookAt(GameObject.Find("Jugador").GetComponent<Transform>());
            GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * 5);
        }
	}

    void OnTriggerEnter(Collider otro)
    {
        if (otro.CompareTag("Jugador"))
        {
            if (otro.GetComponent<Inventario>().can == true)
            {
                // When this pickup fills the hold, only the free space is taken: slot, tots and
                // mission progress grow by that amount.
                if (otro.GetComponent<Inventario>().tots + cantidad >= otro.GetComponent<Inventario>().tope)
                {
                    // With tope 100, tots 95 and cantidad 10, cantidad becomes 5, while exp stays
                    // the full amount rolled in Start.
                    cantidad = (int)(otro.GetComponent<Inventario>().tope - otro.GetComponent<Inventario>().tots);
                    otro.GetComponent<Inventario>().cantidad[valor] += cantidad;
                    otro.GetComponent<Inventario>().tots += cantidad;

                    otro.GetComponent<Jugador>().exp += exp;
                }
                else
                {
                    otro.GetComponent<Inventario>().cantidad[valor] += cantidad;

                    otro.GetComponent<Inventario>().tots += cantidad;
                    otro.GetComponent<Jugador>().exp += exp;
                }
                // Mission progress counts units only when the mission's objetoNF matches this
                // loot's slot.
                if (coso.objetoNF == valor)
                {
                    coso.avance += cantidad;
                }
                Destroy(this.gameObject);
            }
            else
            {
                stop = true;
            }
        }
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(3);
        stop = true;
    }
}
