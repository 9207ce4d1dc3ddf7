/*
 * Destroys its GameObject when entering a Spawn-tagged trigger, setting dentro just before.
 */
using UnityEngine;

public class borrame : MonoBehaviour
{
public bool dentro;

    void OnTriggerEnter(Collider col)
    {
    if(col.CompareTag("Spawn"))
    {
    dentro = true;
    Destroy(gameObject);
    }
    }
}
