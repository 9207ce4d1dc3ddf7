/*
 * Fills a sector's spawn points with objects from objetos and remembers the choices in the manager
 * component found on the object named Player. In normal mode Start copies this sector's caps and
 * riqueza from the manager's per-sector arrays, and if sector 1, 2 or 3 was filled before, it
 * replays the stored IDs at once. Otherwise a collider tagged Jugador entering the trigger rolls,
 * stores and spawns one ID per point. With pls set, Start spawns a random object at every point
 * once.
 */
using UnityEngine;

public class randomGen : MonoBehaviour {

    /// <summary>
    /// ID and the manager's sector arrays are indexed by spawn point, so each needs at least
    /// spawns.Length entries.
    /// </summary>
    public Transform[] spawns;
    /// <summary>
    /// The enemy roll picks the last entry, and empty or capped rolls spawn index 5, so more than
    /// five entries are needed.
    /// </summary>
    public GameObject[] objetos;
    public int[] ID;
    public int maxEnemigos;
    public int enemigosActual;
    public int riqueza;
    public int maxMat;
    public int matActual;
    public bool dentro;
    public bool pls;
    /// <summary>
    /// Set once the pls spawn has run; while true it also blocks trigger generation.
    /// </summary>
    public bool nm;
    public bool spawned;
    public manager manager;

	void Start () {
        if(!pls)
        {
            manager = GameObject.Find("Player").GetComponent<manager>();
            maxEnemigos = manager.dificultades[manager.sectorActual];
            riqueza = manager.riqueza[manager.sectorActual];
            maxMat = manager.maxMat[manager.sectorActual];
            // Only sectors 1 to 3 have stored layouts; any other sectorActual is never replayed.
            if (manager.sectorActual ==1 && manager.A)
            {
                spawned = true;
            }
            if (manager.sectorActual == 2 && manager.B)
            {
                spawned = true;
            }
            if (manager.sectorActual == 3 && manager.C)
            {
                spawned = true;
            }
        } 
        if(pls && nm == false)
        {
            for (int i = 0; i < spawns.Length; i++)
            {
                ID[i] = Random.Range(0, objetos.Length);
                Instantiate(objetos[ID[i]], spawns[i].position, spawns[i].rotation);
                // Set inside the loop, so with no spawn points nm stays false.
                nm = true;
            }
        }
        if(spawned)
        {
            for (int i = 0; i < spawns.Length; i++)
            {
                if (manager.sectorActual == 1)
                {
                    ID[i] = manager.sectorA[i];
                }
                if (manager.sectorActual == 2)
                {
                    ID[i] = manager.sectorB[i];
                }
                if (manager.sectorActual == 3)
                {
                    ID[i] = manager.sectorC[i];
                }
                Instantiate(objetos[ID[i]], spawns[i].position, spawns[i].rotation);
            }
        }
	}

    void OnTriggerEnter(Collider col)
    {
        
        // Generation runs at most once per instance and never for a replayed or pls sector.
        if(col.CompareTag("Jugador")&& dentro == false && nm == false && spawned == false)
        {
            for (int i = 0; i < spawns.Length; i++)
            {
                // The riqueza bands (up to 4, 5 to 7, 8 or more) differ only in asteroid chance
                // and ID range. Range(0, 100) gives 0 to 99, so here y 0 to 30 (31 in 100) tries
                // an asteroid with ID 0 or 1, 31 to 80 gives ID 5, and 81 to 99 (19 in 100) tries
                // the last objetos entry.
                if (riqueza <= 4)
                {
                    int y = Random.Range(0, 100);
                    if (y <= 30)
                    {
                        // Once matActual reaches maxMat, asteroid rolls fall back to ID 5; with
                        // maxMat 0 none are placed.
                        if (maxMat > matActual)
                        {
                            Debug.Log("Asteroide");
                            ID[i] = Random.Range(0, 2);
                            matActual += 1;
                        }
                        else if (maxMat <= matActual)
                        {
                            Debug.Log("No asteroide");
                            ID[i] = 5;
                        }
                    }
                    if (y > 30 && y <= 80)
                    {
                        Debug.Log("Nada");
                        ID[i] = 5;
                    }
                    if (y > 80)
                    {
                        // enemigosActual is raised further down whenever the last index is chosen,
                        // so this cap holds across spawn points.
                        if (maxEnemigos > enemigosActual)
                        {
                            Debug.Log("Enemigo");
                            ID[i] = objetos.Length - 1;
                        }
                        else if (maxEnemigos <= enemigosActual)
                        {
                            Debug.Log("No enemigo");
                            ID[i] = 5;

                        }
                    }
                }
                if (riqueza > 4 && riqueza < 8)
                {
                    // Middle band: 41 in 100 asteroid tries with IDs 0 to 2, 40 in 100 ID 5, 19 in
                    // 100 enemy tries.
                    int y = Random.Range(0, 100);
                    if (y <= 40)
                    {
                        if (maxMat > matActual)
                        {
                            Debug.Log("Asteroide");
                            ID[i] = Random.Range(0, 3);
                            matActual += 1;
                        }
                        else if (maxMat <= matActual)
                        {
                            Debug.Log("No asteroide");
                            ID[i] = 5;
                        }
                    }
                    if (y > 40 && y <= 80)
                    {
                        Debug.Log("Nada");
                        ID[i] = 5;
                    }
                    if (y > 80)
                    {
                        if (maxEnemigos > enemigosActual)
                        {
                            Debug.Log("Enemigo");
                            ID[i] = objetos.Length - 1;
                        }
                        else if (maxEnemigos <= enemigosActual)
                        {
                            Debug.Log("No enemigo");
                            ID[i] = 5;

                        }
                    }
                }
                if (riqueza >= 8)
                {
                    // Top band: 51 in 100 asteroid tries with IDs 0 to 3, 30 in 100 ID 5, 19 in
                    // 100 enemy tries.
                    int y = Random.Range(0, 100);
                    if (y <= 50)
                    {
                        if (maxMat > matActual)
                        {
                            Debug.Log("Asteroide");
                            ID[i] = Random.Range(0, 4);
                            matActual += 1;
                        }
                        else if (maxMat <= matActual)
                        {
                            Debug.Log("No asteroide");
                            ID[i] = 5;
                        }
                    }
                    if (y > 50 && y <= 80)
                    {
                        Debug.Log("Nada");
                        ID[i] = 5;
                    }
                    if (y > 80)
                    {
                        if (maxEnemigos > enemigosActual)
                        {
                            Debug.Log("Enemigo");
                            ID[i] = objetos.Length - 1;
                        }
                        else if (maxEnemigos <= enemigosActual)
                        {
                            Debug.Log("No enemigo");
                            ID[i] = 5;

                        }
                    }
                }
                // Storing each ID and setting the sector flag makes the next Start for this sector
                // replay exactly this layout.
                if (manager.sectorActual == 1)
                {
                    manager.sectorA[i] = ID[i];
                    manager.A = true;
                }
                if (manager.sectorActual ==2)
                {
                    manager.sectorB[i] = ID[i];
                    manager.B = true;
                }
                if (manager.sectorActual == 3)
                {
                    manager.sectorC[i] = ID[i];
                    manager.C = true;
                }
                if(ID[i]==objetos.Length-1)
                {
                    enemigosActual += 1;
                }
                Instantiate(objetos[ID[i]], spawns[i].position, spawns[i].rotation);
            }
            // Set after the loop so a later entry into the trigger does nothing.
            dentro = true;
        }
    }
      
}
