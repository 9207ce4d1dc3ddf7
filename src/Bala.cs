/*
 * Acts as a projectile. It destroys itself after tiempo seconds, or when it hits an enemy, player,
 * asteroid, loot or untagged collider. It subtracts dano from the vida field of enemies, players
 * and asteroids, and pushes asteroids and loot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Bala : MonoBehaviour
{
public int tiempo;
public int dano;
public GameObject explo;
    void Start()
    {
    StartCoroutine(bai());
    }

    void OnTriggerEnter(Collider otro)
    {
    // Spawn-tagged triggers get no explosion. Every other collider spawns explo, including one
    // whose tag matches none of the checks below, which leaves the bullet alive.
    if(!otro.CompareTag("Spawn"))
{
Instantiate(explo, transform.position, transform.rotation);
}
    if(otro.CompareTag("Enemigo"))

    {
    otro.GetComponent<Enemigo>().vida-=dano;
    Destroy(gameObject);
    }

    if(otro.CompareTag("Jugador"))
    {
    otro.GetComponent<Jugador>().vida-=dano;
    Destroy(gameObject);
    }
    if(otro.CompareTag("Asteroide"))
    {
    otro.GetComponent<Rigidbody>().AddForce(transform.forward*Random.Range(30,45));
    // The torque is scaled by Time.deltaTime, so the spin kick shrinks at high frame rates.
    otro.GetComponent<Rigidbody>().AddTorque(transform.up*Random.Range(-500,500)*Time.deltaTime);
    otro.GetComponent<Asteroide>().vida-=dano;
    Destroy(gameObject);
    }
    if(otro.CompareTag("Loot"))
    {
    otro.GetComponent<Rigidbody>().AddForce(transform.forward*Random.Range(10,15));
    otro.GetComponent<Rigidbody>().AddTorque(transform.up*Random.Range(-500,500)*Time.deltaTime);
    Destroy(gameObject);
    }
    if(otro.CompareTag("Untagged"))
    {
    Destroy(gameObject);
    }
    }
    IEnumerator bai()
    {
    // tiempo is an int, so lifetimes are whole seconds.
    yield return new WaitForSeconds (tiempo);
    Destroy(gameObject);
    }
}
