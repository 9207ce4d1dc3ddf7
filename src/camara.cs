/*
 * Every physics step eases the camera a fraction tiempo toward the player's position and copies
 * the player's rotation exactly.
 */
using UnityEngine;

public class camara : MonoBehaviour
{
public Transform player;
public float tiempo;
public float a;
public float b;

public Vector3 dist;

void FixedUpdate()
{

transform.position = Vector3.Lerp(this.transform.position,player.position,tiempo);


transform.rotation = Quaternion.Euler(player.rotation.eulerAngles.x,player.rotation.eulerAngles.y,player.rotation.eulerAngles.z);

}
}
