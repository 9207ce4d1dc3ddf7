/*
 * A stat-allocation panel. Update refreshes every label each frame from its own counters and from
 * the Jugador and Inventario stats, and toggles personaje on the character key. Each more method
 * spends one of player.puntos to raise a counter and its matching stat by a fixed step. Each less
 * method refunds it, so the counters track the points invested per stat.
 */
using UnityEngine;
using UnityEngine.UI;

public class Character : MonoBehaviour
{
public int vida;
public int velocidad;
public int dano;
public int giro;
public int inventario;
public Jugador player;
public Inventario inventory;
public Text HP;
public Text SPD;
public Text DMG;
public Text TRN;
public Text INV;
public Text points;
public KeyCode character;
public bool abierto;
public GameObject personaje;
public Text vidP;
public Text velP;
public Text danP;
public Text giroP ;
public Text rof;
public Text topeP;

    // Start is called before the first frame update
    void Start()
    {
    // The panel is hidden at start whatever its state in the scene.
    personaje.SetActive(false);
    abierto = false;
    }

    // Update is called once per frame
    void Update()
    {
    points.text = player.puntos.ToString();
    HP.text = vida.ToString();
    SPD.text = velocidad.ToString();
    DMG.text = dano.ToString();
    TRN.text = giro.ToString();
    INV.text = inventario.ToString();
    vidP.text = player.vidaMax.ToString();
    danP.text = player.dano.ToString();
    rof.text = player.espera.ToString();
    velP.text = player.acel.ToString();
    giroP.text = player.velGiro.ToString();
    topeP.text = inventory.tope.ToString();
    if(Input.GetKeyUp(character))
    {
    if(abierto)
    {
    personaje.SetActive(false);
    abierto = false;
    }else
    {
    personaje.SetActive(true);
    abierto = true;
    }
    }
    }

    public void Close()
    {
    personaje.SetActive(false);
    abierto = false;
    }
    public void moreHP()
    {
    // Spending needs at least one free point. Each HP point is worth 10 maximum health, so 3
    // points add 30.
    if(player.puntos - 1 >= 0)
    {
    vida++;
    player.puntos--;
    player.vidaMax+=10;
    }
    }
    public void lessHP()
    {
    // Refunds stop once the counter reaches 0, and each refund reverses the same step its matching
    // more method applied.
    if(vida - 1 >= 0)
    {
    vida--;
    player.puntos++;
    player.vidaMax-=10;
    }
    }
    public void moreSPD()
    {
   if(player.puntos - 1 >= 0)
    {
    velocidad++;
    player.puntos--;
    player.acel+=1;
    }
    }
    public void lessSPD()
    {
    if(velocidad - 1 >= 0)
    {
    velocidad--;
    player.puntos++;
    player.acel-=1;
    }
    }
    public void moreDMG()
    {
    if(player.puntos - 1 >= 0)
    {
    dano++;
    player.puntos--;
    player.dano+=1;
    }
    }
    public void lessDMG()
    {
    if(dano - 1 >= 0)
    {
    dano--;
    player.puntos++;
    player.dano-=1;
    }
    }
    public void moreTRN()
    {
    if(player.puntos - 1 >= 0)
    {
    giro++;
    player.puntos--;
    player.velGiro+=1;
    }
    }

    public void lessTRN()
    {
    if(giro - 1 >= 0)
    {
    giro--;
    player.puntos++;
    player.velGiro-=1;
    }
    }

    public void moreINV()
    {
    if(player.puntos - 1 >= 0)
    {
    inventario++;
    player.puntos--;
    // Each inventory point raises tope by 5, so 4 points add 20 capacity.
    inventory.tope+=5;
    }
    }
    public void lessINV()
    {
    if(inventario - 1 >= 0)
    {
    inventario--;
    player.puntos++;
    inventory.tope-=5;
    }
    }
}
