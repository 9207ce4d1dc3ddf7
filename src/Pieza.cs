/*
 * Holds one ship part's stats. Activame2 adds them to a Jugador, doubling trn, and activa copies
 * disparo into an Enemigo's time.
 */
using UnityEngine;

public class Pieza : MonoBehaviour {

    public Enemigo nave;
    public float disparo;
    public Jugador player;
    public int hp;
    public int dmg;
    public int spd;
    public int trn;
    public float rof;

    public void activa()
    {
        nave.time = disparo;
    }

    public void Activame2()
    {
        player.vidaMax += hp;
        player.dano += dmg;
        player.acel += spd;
        player.espera += rof;
        player.velGiro += trn * 2;
    }
}
