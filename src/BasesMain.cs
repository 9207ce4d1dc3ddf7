/*
 * Holds one base's randomized shop prices, three upgrade offers and a mission counter, and copies
 * them into the shared Bases component on Camara B. The copy happens when the bases key is
 * released inside the trigger. Start looks up Camara B, Jugador and Player by name, so they must
 * exist then. Bases also receives a reference back to this component in basesita.
 */
using UnityEngine;

public class BasesMain : MonoBehaviour
{
public KeyCode bases;
public Bases script;
public Inventario inv;
public Jugador player;
public bool enBase;
public bool abierto;
public GameObject aVer;
public GameObject bas;
public int[] precio;
public int accion;
public int objeto;
public int cantidadMisiones;
public int reward;
public int cantidadReward;
public int cantidadAccion;
public bool collected;
public int[] A;
public int[] B;
public int[] C;
public int[] dificultades;
public int[] riqueza;


    // Start is called before the first frame update
    void Start()
    {
    script = GameObject.Find("Camara B").GetComponent<Bases>();
    inv = GameObject.Find("Jugador").GetComponent<Inventario>();
    player = GameObject.Find("Jugador").GetComponent<Jugador>();
    aVer = GameObject.Find("Player").GetComponent<manager>().click;
    bas = GameObject.Find("Player").GetComponent<manager>().bases;
    for(int x = 0; x < precio.Length; x ++)
    {
    // Each price is the inventory's base price shifted by a whole number from -10 to 9. For
    // example, a base price of 50 becomes 40 to 59. precio must not be longer than inv.precio.
    precio[x] = inv.precio[x]+ Random.Range(-10,10);
    }
    UpgA();
    UpgB();
    UpgC();
    cantidadMisiones = Random.Range(4,11);
    mision();
    }

    public void mision()
    {
    // The check is >= 0, so a mission is still rolled when the counter is 0, which leaves the
    // counter at -1.
    if(cantidadMisiones >=0)
    {
accion = Random.Range(0,script.accion.Length);
// Action index 0 always uses the last object entry; every other action picks any object.
if(accion != 0)
{
objeto = Random.Range(0,script.objeto.Length);
}else
{
objeto = script.objeto.Length-1;
}
reward = Random.Range(0,script.reward.Length);
cantidadReward = Random.Range(1,10);
cantidadAccion = Random.Range(1,10);
cantidadMisiones--;
script.cantidadMisiones = cantidadMisiones;
    }
    }
    public void UpgA()
    {
    A[0] = Random.Range(5,20);
    // Integer Random.Range excludes its max, so with Length-1 the last entry of prices and upgrade
    // is never chosen. The third slot is 1 or 2. UpgB and UpgC follow the same pattern.
    A[1] = Random.Range(0,script.prices.Length-1);
    A[2] = Random.Range(1,3);
    A[3] = Random.Range(0,script.upgrade.Length -1);
    }
    public void UpgB()
    {
    B[0] = Random.Range(5,20);
    B[1] = Random.Range(0,script.prices.Length-1);
    B[2] = Random.Range(1,3);
    B[3] = Random.Range(0,script.upgrade.Length -1);
    }
    public void UpgC()
    {
    C[0] = Random.Range(5,20);
    C[1] = Random.Range(0,script.prices.Length-1);
    C[2] = Random.Range(1,3);
    C[3] = Random.Range(0,script.upgrade.Length -1);
    }
    // Update is called once per frame
    void Update()
    {
    if(Input.GetKeyUp(bases))
    {
    if(enBase)
    {
     // The same key closes the panel if open and otherwise fills Bases and opens it.
     if(abierto)
     {
    bas.SetActive(false);
    abierto = false;
     }else
     {
    for(int i = 0; i < precio.Length; i++)
    {
    script.precios[i].text = "Cr "+precio[i];
    script.precio[i] = precio[i];
    }
    script.basesita = gameObject.GetComponent<BasesMain>();
    script.cantidadMisiones = cantidadMisiones;
    script.cantidadReward = cantidadReward;
    script.cantidadAccion = cantidadAccion;
    script.accionN = accion;
    script.objetoN = objeto;
    script.rewardN = reward;
        for(int x = 0; x < A.Length; x ++)
        {
        script.upgA[x] = A[x];
        }
        for(int x = 0; x < B.Length; x ++)
        {
        script.upgB[x] = B[x];
        }
        for(int x = 0; x < C.Length; x ++)
        {
        script.upgC[x] = C[x];
        }
    // precioFix is rerolled on every opening, from a tenth to just under a quarter of the player's
    // money, using integer division. For example, 100 credits gives 10 to 24.
    script.precioFix = Random.Range(player.dinero/10,player.dinero/4);
    bas.SetActive(true);
    abierto = true;
     }
    }

    }
    }

    void OnTriggerEnter(Collider otro)
    {
    if(otro.CompareTag("Jugador"))
    {
    script.enBase = true;
    enBase = true;
    }
    }

    void OnTriggerExit(Collider otro)
    {
    if(otro.CompareTag("Jugador"))
    {
    // Leaving resets the open flags, but bas stays active.
    script.abierto = false;
    abierto = false;
    script.enBase = false;
    enBase = false;
    }
    }
}
