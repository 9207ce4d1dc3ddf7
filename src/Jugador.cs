/*
 * Controls the player ship: keyboard input applies torque and thrust to a Rigidbody kept flat on
 * the y = 0 plane, shows thruster effects and fires bullets on a cooldown. It also holds health,
 * experience, level, money and the dano that Enemigo reads, and handles spawning, death and
 * levelling. Spawning and respawning move the ship to a random object tagged Inicio.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Jugador : MonoBehaviour {

    public bool can = true;

    public float acel;
    public float velGiro;
    public float desaGiro;
    public float desa;
    public float spm, spt;
    public float espera;

    public GameObject avan, avanb, avanc;
    public GameObject reve, girIz, girDer;

    public GameObject canon;

    public Rigidbody player, bala, clone;

    public int dano;

    public KeyCode ad;//Adelante
    public KeyCode at;//Atrás
    public KeyCode iz;//Izquierda
    public KeyCode der;//Derecha
    public KeyCode disp;//Disparo

    public float vida;
    public float vidaMax;
    public float exp;
    public float expMax;
    public float nivel;
    public int puntos;
    public int dinero;

    public Image HP;
    public Image XP;
    public Text lvl;
    public Text money;

    public GameObject spNone;
    public GameObject spAlm;

    public GameObject inter;

    public GameObject death;
    
	void Start () {
        // spawn hides the thruster effects and fills health, then after 0.15 seconds hides the
        // object named Viaja and calls go, which teleports after a further 0.5 seconds.
        StartCoroutine(spawn());
	}

    public void go()
    {
        StartCoroutine(pos());
    }

    public IEnumerator pos()
    {
        yield return new WaitForSeconds(0.5f);
        // At least one object tagged Inicio must exist for the index below.
        GameObject[] spawns = GameObject.FindGameObjectsWithTag("Inicio");
        int rand = Random.Range(0, spawns.Length);
        gameObject.GetComponent<Transform>().position = spawns[rand].GetComponent<Transform>().position;
        gameObject.GetComponent<Transform>().rotation = spawns[rand].GetComponent<Transform>().rotation;
    }

    IEnumerator spawn()
    {
        avan.SetActive(false);
        avanb.SetActive(false);
        avanc.SetActive(false);

        reve.SetActive(false);

        girIz.SetActive(false);
        girDer.SetActive(false);

        vida = vidaMax;
        lvl.text = nivel.ToString();
        yield return new WaitForSeconds(0.15f);
        // GameObject.Find returns only active objects, so Viaja must be active when this runs.
        GameObject texto = GameObject.Find("Viaja");
        texto.SetActive(false);

        go();
    }

    IEnumerator muerte()
    {
        death.GetComponent<Animation>().Play("muerte");
        // Refilling vida before the first yield makes Update's vida <= 0 test fail on the next
        // frame, so only one muerte runs per death.
        vida = vidaMax;
        yield return new WaitForSeconds(0.15f);
        // Death costs a thirtieth of current experience, so 300 becomes 290.
        exp -= exp / 30;
        GameObject[] spawns = GameObject.FindGameObjectsWithTag("Inicio");
        int rand = Random.Range(0, spawns.Length);
        gameObject.GetComponent<Transform>().position = spawns[rand].GetComponent<Transform>().position;
        gameObject.GetComponent<Transform>().rotation = spawns[rand].GetComponent<Transform>().rotation;
    }

    void subeNivel()
    {
        nivel++;
        // Excess experience is dropped: exp 130 against expMax 100 becomes 0, and the next level
        // then needs 200.
        exp = 0;
        expMax += 100;
        vidaMax += 100;
        vida = vidaMax;
        puntos += 1;
        lvl.text = nivel.ToString();
    }

    void LateUpdate()
    {
        // Only yaw survives and y is pinned to 0 after this frame's physics and Update, keeping
        // the ship on the plane.
        transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);
        transform.position = new Vector3(transform.position.x, 0, transform.position.z);
    }
	
	void Update () {
        money.text = "Cr " + dinero.ToString();

        // Below 75% of tope neither icon shows, from 75% up to full spAlm shows, and at or above
        // tope spNone shows; with tope 100, tots 80 shows spAlm.
        if (gameObject.GetComponent<Inventario>().tots < gameObject.GetComponent<Inventario>().tope * 0.75)
        {
            spNone.SetActive(false);
            spAlm.SetActive(false);
        }
        if (gameObject.GetComponent<Inventario>().tots >= gameObject.GetComponent<Inventario>().tope * 0.75 && gameObject.GetComponent<Inventario>().tots != gameObject.GetComponent<Inventario>().tope)
        {
            spNone.SetActive(false);
            spAlm.SetActive(true);
        }
        // When tots exceeds tope, both this test and the previous one pass, and this later one
        // wins.
        if(gameObject.GetComponent<Inventario>().tots >= gameObject.GetComponent<Inventario>().tope)
        {
            spNone.SetActive(true);
            spAlm.SetActive(false);
        }

        HP.fillAmount = vida / vidaMax;

        XP.fillAmount = exp / expMax;

        if (vida <= 0)
        {
            StartCoroutine(muerte());
        }
        if (exp >= expMax)
        {
            subeNivel();
        }
        // Linear drag is reapplied every frame from desa, so a runtime change to desa takes effect
        // at once.
        player.drag = desa;

        if (Input.GetKey(ad))
        {
            avan.SetActive(true);
            avanb.SetActive(true);
            avanc.SetActive(true);
            // Any movement key clears isKinematic, so a ship held kinematic can be moved by forces
            // again.
            if (gameObject.GetComponent<Rigidbody>().isKinematic)
            {
                gameObject.GetComponent<Rigidbody>().isKinematic = false;
            }
        }
        else
        {
            avan.SetActive(false);
            avanb.SetActive(false);
            avanc.SetActive(false);
        }

        if (Input.GetKey(at))
        {
            reve.SetActive(true);
            if (gameObject.GetComponent<Rigidbody>().isKinematic)
            {
                gameObject.GetComponent<Rigidbody>().isKinematic = false;
            }
        }
        else
        {
            reve.SetActive(false);
        }

        if (Input.GetKey(iz))
        {
            // Turning torque is applied in Update and scaled by deltaTime; left uses negative yaw,
            // right positive.
            player.AddTorque(Vector3.up * -velGiro * Time.deltaTime);
            girIz.SetActive(true);
            if (gameObject.GetComponent<Rigidbody>().isKinematic)
            {
                gameObject.GetComponent<Rigidbody>().isKinematic = false;
            }
        }
        else
        {
            girIz.SetActive(false);
        }

        if (Input.GetKey(der))
        {
            player.AddTorque(Vector3.up * velGiro * Time.deltaTime);
            girDer.SetActive(true);
            if (gameObject.GetComponent<Rigidbody>().isKinematic)
            {
                gameObject.GetComponent<Rigidbody>().isKinematic = false;
            }
        }
        else
        {
            girDer.SetActive(false);
        }

        // This impulse opposes the current spin, scaled by desaGiro and deltaTime, so the ship
        // stops turning once the keys are released.
        player.AddTorque((player.angularVelocity * -desaGiro) * Time.deltaTime, ForceMode.Impulse);

        if (Input.GetKey(disp) && can)
        {
            // disparo re-enables can after espera.
            can = false;
            StartCoroutine(disparo());
        }
    }

    IEnumerator disparo()
    {
        clone = Instantiate(bala, canon.transform.position, canon.transform.rotation);
        // Launch force is a float between spm and spt along the cannon's forward.
        clone.AddForce(clone.transform.forward * Random.Range(spm, spt));
        clone.GetComponent<Bala>().dano = dano;
        yield return new WaitForSeconds(espera);
        can = true;
    }

    void FixedUpdate()
    {
        if (Input.GetKey(ad))
        {
            // Thrust goes in FixedUpdate so it acts per physics step; reverse is a third of
            // forward.
            player.AddRelativeForce(Vector3.forward * acel);
        }

        if (Input.GetKey(at))
        {
            player.AddRelativeForce(Vector3.forward * -acel/3);
        }
    }
}
