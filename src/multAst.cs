/*
 * Spawns one random asteroid prefab at each pos transform and gives every one the same material
 * index, mat.
 */
using UnityEngine;

public class multAst : MonoBehaviour {

    public int mat;

    public GameObject[] asteroides;

    public Transform[] pos;

    public Asteroide[] asts;

    public void Start () {
        int rando = Random.Range(0, 100);

        // rando is 0..99: 71% of rolls give mat 0 or 1, 10% give 3 and 19% give 5, since the int
        // Random.Range excludes its max.
        if (rando <= 70)
        {
            mat = Random.Range(0, 2);
        }

        if (rando > 70 && rando <= 80)
        {
            mat = Random.Range(3, 4);
        }

        if (rando > 80)
        {
            mat = Random.Range(5, 6);
        }

        for (int i = 0; i < pos.Length; i++)
        {
            GameObject clone = Instantiate(asteroides[Random.Range(0, asteroides.Length)], pos[i].position, pos[i].rotation);
            // asts needs at least pos.Length slots, and each prefab needs an Asteroide component.
            asts[i] = clone.GetComponent<Asteroide>();
        }

        for (int i = 0; i < asts.Length; i++)
        {
            asts[i].mat = mat;
        }
	}
}
