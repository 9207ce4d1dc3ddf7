/*
 * Drives one enemy ship. Start rolls its looks and stats, several of them scaled from the player's
 * Jugador values, and Update runs one of three behaviours every frame. While vida is above run,
 * the ship either wanders between random "Nada" points (player out of range or docked, per
 * Bases.enBase) or chases and shoots the player. Once vida falls to run, it flees to a "run" point
 * and heals there. The coroutines heal, change, changeSun and disparo flip the flags huyendo,
 * healing, yendo, can and dispa that gate these branches. On death it drops loot, pays exp and may
 * advance the mission in Bases.
 */
using UnityEngine;
using System.Collections;

public class Enemigo : MonoBehaviour {

    public GameObject[] piezasVid;
    public GameObject[] vidrio;
    public Material[] vidrios;

    public GameObject[] piezasAla;

    public GameObject[] piezasCanon;

    public GameObject[] cuerpo;
    public Material[] cuerpos;

    public GameObject[] piezasThr;
    public GameObject[] thrust;
    public Material[] thrusts;

    public GameObject[] piezasDet;
    public GameObject[] detail;
    public Material[] details;

    public GameObject[] loot;

    public GameObject jugador;
    public Transform canon;
    public GameObject bullet;
    GameObject clone;
    GameObject bala;
    Transform player;
    Transform sun;

    float exp;
    bool dispa = true;
    bool can = true;
    float stop = 0;
    float dano = 0;
    public int vida = 0;
    public int vidaMax = 0;
    float vel = 0;
    float sigue = 0;
    float sol = 0;
    float follow = 0;
    float rango = 0;
    float velGiro = 0;
    int dispMin = 0;
    int dispMax = 0;
    Bases bases;
    Vector3 dir;
    Vector3 dirNuevo;
    float pasoGiro;
    public float time;

    bool yendo = false;
    bool huyendo = false;
    bool healing = false;

    int randomizer = 0;
    int run = 0;

    GameObject[] target;
    GameObject[] targetRun;

    void Start()
    {
        pasoGiro = velGiro * Time.deltaTime;

        // Scene objects are looked up by name, so objects named Jugador, Sol and Camara B (the
        // last with a Bases component) must exist when the enemy starts.
        player = GameObject.Find("Jugador").transform;
        sun = GameObject.Find("Sol").transform;
        jugador = GameObject.Find("Jugador");
        bases = GameObject.Find("Camara B").GetComponent<Bases>();
        //JUEGO

        exp = Random.Range(10, jugador.GetComponent<Jugador>().expMax / 5);

        //INDIVIDUAL

        vel = Random.Range(3, 7);
        rango = Random.Range(10, 25);
        stop = Random.Range(5, 10);

        //PIEZAS

        int rando = Random.Range(0, vidrios.Length);

        // One material is drawn per category and applied to every renderer in it, so all glass
        // pieces share one colour; each element needs a MeshRenderer.
        for (int i = 0; i < vidrio.Length; i++)
        {
            vidrio[i].GetComponent<MeshRenderer>().material = vidrios[rando];
        }

        rando = Random.Range(0, cuerpos.Length);

        for (int i = 0; i < cuerpo.Length; i++)
        {
            cuerpo[i].GetComponent<MeshRenderer>().material = cuerpos[rando];
        }

        rando = Random.Range(0, thrusts.Length);

        for (int i = 0; i < thrust.Length; i++)
        {
            thrust[i].GetComponent<MeshRenderer>().material = thrusts[rando];
        }

        rando = Random.Range(0, details.Length);

        for (int i = 0; i < detail.Length; i++)
        {
            detail[i].GetComponent<MeshRenderer>().material = details[rando];
        }

        //PIEZAS AZAR

        rando = Random.Range(0, piezasVid.Length);
        // One variant per slot is activated; the others keep whatever active state they have in
        // the prefab.
        piezasVid[rando].SetActive(true);

        rando = Random.Range(0, piezasAla.Length);
        piezasAla[rando].SetActive(true);

        rando = Random.Range(0, piezasThr.Length);
        piezasThr[rando].SetActive(true);

        rando = Random.Range(0, piezasDet.Length);
        piezasDet[rando].SetActive(true);

        rando = Random.Range(0, piezasCanon.Length);
        piezasCanon[rando].SetActive(true);

        // Only the chosen cannon variant gets Pieza.activa(); rando still holds its index from the
        // line above.
        piezasCanon[rando].GetComponent<Pieza>().activa();

        // Turn rate in radians per second for RotateTowards; set after Start's first use of
        // pasoGiro.
        velGiro = 1;

        //PUNTOS CONJUNTOS

        vida = Random.Range(4, 10);
        // Random.Range(4, 10) gives 4..9, so with a player dano of 3 vida is 12..27, that is 4 to
        // 9 times the player's dano.
        vida *= jugador.GetComponent<Jugador>().dano;
        // Bullet damage is the player's vidaMax divided by an int from 8..14, so vidaMax 140 over
        // 10 gives 14.
        dano = jugador.GetComponent<Jugador>().vidaMax / Random.Range(8,15);
        // Thrust is a float between 2 and the player's acel, then multiplied by 5, so acel 6 gives
        // 10 to 30.
        vel = Random.Range(2f, jugador.GetComponent<Jugador>().acel);
        vel *= 5f;
        rango = Random.Range(30, 50);
        stop = Random.Range(10, 20);
        // Launch force comes from the int overload, so it lies in dispMin..dispMax-1, with dispMin
        // in 1000..1499 and dispMax up to 699 above it.
        dispMin = Random.Range(1000, 1500);
        dispMax = Random.Range(dispMin, dispMin + 700);

        // vidaMax records the rolled health so that heal can restore it and run can be derived
        // from it.
        vidaMax = vida;

        // run is the flee threshold, an int from 10 up to vidaMax/4 exclusive; vidaMax 80 gives
        // 10..19.
        run = Random.Range(10, vidaMax / 4);
    }

    /// <summary>
    /// The death block runs first; the flee, wander and chase blocks follow, and their
    /// vida-versus-run tests keep flee apart from the other two.
    /// </summary>
    void Update()
    {
        //MUERTE

        if (vida <= 0)
        {
            // Random.Range(1, 3) gives 1 or 2 drops, each a random loot prefab pushed along its
            // forward axis with force 5..9, so loot prefabs need a Rigidbody.
            int random = Random.Range(1, 3);

            for (int i = 0; i < random; i++)
            {
                int rand = Random.Range(0, loot.Length);
                clone = Instantiate(loot[rand], transform.position, transform.rotation);
                clone.GetComponent<Rigidbody>().AddForce(clone.transform.forward * Random.Range(5, 10));
            }

            // exp was fixed in Start as a float between 10 and a fifth of the player's expMax at
            // that time.
            jugador.GetComponent<Jugador>().exp += exp;

            // Kills only count toward the mission taken when its accionNF is 0.
            if (bases.accionNF == 0)
            {
                bases.avance++;
            }

            // Destroy takes effect at the end of the frame, so the rest of this Update still runs
            // once.
            Destroy(gameObject);
        }

        //MISIONES

        sigue = Vector3.Distance(player.position, transform.position);
        // sol feeds the wander branch, where coming within 50 units of the sun forces a new wander
        // point.
        sol = Vector3.Distance(sun.position, transform.position);

        Vector3 vectorToTarget = player.position - gameObject.transform.position;
        // angle is measured against the facing at the start of this frame, before any branch below
        // rotates the ship, and it gates chase thrust and firing at 10 degrees.
        float angle = Vector3.Angle(vectorToTarget, gameObject.transform.forward);

            // Fleeing excludes wander and chase, because both of those require vida > run.
            if (vida <= run)
            {
                if (!huyendo)
                {
                    // The run point is drawn once per flight; huyendo stays true until heal
                    // finishes, so the ship keeps heading for the same point. At least one object
                    // tagged run must exist.
                    targetRun = GameObject.FindGameObjectsWithTag("run");
                    randomizer = Random.Range(0, targetRun.Length);
                    huyendo = true;
                }

                dir = targetRun[randomizer].GetComponent<Transform>().position - transform.position;
                // RotateTowards with maxMagnitudeDelta 0 only turns the heading, by at most
                // velGiro radians per second, so the ship curves toward the target instead of
                // snapping.
                pasoGiro = velGiro * Time.deltaTime;
                dirNuevo = Vector3.RotateTowards(transform.forward, dir, pasoGiro, 0);
                transform.rotation = Quaternion.LookRotation(dirNuevo);

                Vector3 vectorToTargetS = targetRun[randomizer].GetComponent<Transform>().position - gameObject.transform.position;
                float angleS = Vector3.Angle(vectorToTargetS, gameObject.transform.forward);

                follow = Vector3.Distance(targetRun[randomizer].GetComponent<Transform>().position, transform.position);

                if (follow >= 5)
                {
                    // Thrust is applied only within 10 degrees of the target, so the ship turns
                    // first and then accelerates; inside 5 units it stops pushing.
                    if (angleS <= 10)
                    {
                        GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * vel);
                    }
                }
                else
                {
                    // healing keeps a second heal coroutine from starting while the ship waits at
                    // the point.
                    if (!healing)
                    {
                        StartCoroutine(heal());
                    }
                }
            }

        // Because && binds tighter than ||, vida > run applies to both sides: wander when the
        // player is beyond rango or docked, unless fleeing.
        if (sigue > rango && vida > run || GameObject.Find("Camara B").GetComponent<Bases>().enBase && vida > run)
        {
            if (!yendo)
            {
                // A new wander point is drawn whenever yendo is false: at the start, after
                // change's wait, on arriving within 5 units, or when changeSun clears it. change
                // sets yendo before its first yield, so the draw happens once. At least one object
                // tagged Nada must exist.
                target = GameObject.FindGameObjectsWithTag("Nada");
                randomizer = Random.Range(0, target.Length);

                StartCoroutine(change());
            }

            dir = target[randomizer].GetComponent<Transform>().position - transform.position;
            pasoGiro = velGiro * Time.deltaTime;
            dirNuevo = Vector3.RotateTowards(transform.forward, dir, pasoGiro, 0);
            transform.rotation = Quaternion.LookRotation(dirNuevo);

            Vector3 vectorToTargetS = target[randomizer].GetComponent<Transform>().position - gameObject.transform.position;
            float angleS = Vector3.Angle(vectorToTargetS, gameObject.transform.forward);

            follow = Vector3.Distance(target[randomizer].GetComponent<Transform>().position, transform.position);

            // can blocks another turn from the sun until changeSun waits out.
            if (sol <= 50 && can)
            {
                StartCoroutine(changeSun());
            }
            if (follow >= 5)
            {
                if (angleS <= 10)
                {
                    GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * vel);
                }
            }
            else
            {
                yendo = false;
            }
        }
        // Chase runs when the player is inside rango, not docked, and the ship is not fleeing; at
        // exactly sigue == rango neither wander nor chase runs.
        if (sigue < rango && !GameObject.Find("Camara B").GetComponent<Bases>().enBase && vida > run)
        {
            dir = player.position - transform.position;
            pasoGiro = velGiro * Time.deltaTime;
            dirNuevo = Vector3.RotateTowards(transform.forward, dir, pasoGiro, 0);
            transform.rotation = Quaternion.LookRotation(dirNuevo);

            // Beyond stop (10..19) the ship closes in; inside it, it stops thrusting and fires
            // when it faces the player within 10 degrees.
            if (sigue >= stop)
            {
                if (angle <= 10)
                {
                    GetComponent<Rigidbody>().AddRelativeForce(Vector3.forward * vel);
                }
            }
            else
            {
                if (dispa == true)
                {
                    if (angle <= 10)
                    {
                        StartCoroutine(disparo());
                        // dispa is cleared right after disparo starts and restored by it after
                        // time seconds, so there is at most one shot per interval.
                        dispa = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs once per stop at the run point; the int range makes the wait 7..14 seconds.
    /// </summary>
    IEnumerator heal()
    {
        healing = true;
        yield return new WaitForSeconds(Random.Range(7, 15));
        // Full heal; huyendo is cleared, so the next flee draws a run point again.
        vida = vidaMax;
        huyendo = false;
        healing = false;
    }

    /// <summary>
    /// Holds yendo true for 10..19 seconds, so a wander point is kept at most that long before
    /// Update draws another.
    /// </summary>
    IEnumerator change()
    {
        yendo = true;
        yield return new WaitForSeconds(Random.Range(10, 20));
        yendo = false;
    }

    /// <summary>
    /// Clearing yendo makes Update draw a new wander point next frame, while can stays false for
    /// 5..9 seconds so the sun check doesn't re-fire every frame near the sun.
    /// </summary>
    IEnumerator changeSun()
    {
        can = false;
        yendo = false;
        yield return new WaitForSeconds(Random.Range(5, 10));
        can = true;
    }

    IEnumerator disparo()
    {
        // Recomputing dano uses the player's current vidaMax, so enemy damage grows as the player
        // levels up.
        dano = jugador.GetComponent<Jugador>().vidaMax / Random.Range(8, 15);

        bala = Instantiate(bullet, canon.position, canon.rotation);
        bala.GetComponent<Bala>().dano = (int)dano;
        // LookAt aims the bullet at the player whatever the cannon's rotation, and the force below
        // follows that new forward.
        bala.transform.LookAt(player);
        bala.GetComponent<Rigidbody>().AddForce(bala.transform.forward * Random.Range(dispMin, dispMax));

        // time is the public reload delay; dispa is restored only after it.
        yield return new WaitForSeconds(time);
        dispa = true;
    }
}
