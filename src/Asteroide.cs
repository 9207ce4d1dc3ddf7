using UnityEngine;

public class Asteroide : MonoBehaviour
{
public int vida;
public int mat;
public int cant;
public GameObject[] partes;
public Material[] materiales;
public GameObject[] loot;
private GameObject clone;
private float tamano;


    void Start()
    {
    // Random.Range with int arguments excludes the max, so tamano is a whole number from -5 to 4;
    // scale changes by -0.5 to +0.4 per axis.
    tamano = Random.Range(-5,5);
    gameObject.GetComponent<Transform>().rotation = Random.rotation;
    gameObject.GetComponent<Transform>().localScale += new Vector3(tamano/10,tamano/10,tamano/10);
    vida = Random.Range(30,50);
    for(int x = 0; x < partes.Length; x++)
    {
    partes[x].GetComponent<MeshRenderer>().material = materiales[mat];
    }
    }

    // Update is called once per frame
    void Update()
    {
    if(vida <= 0)
    {
    // A non-positive tamano would drop no loot, so at least one piece is always spawned.
    if(tamano <= 0)
    {
    tamano = 1;
    }
    for(int x = 0; x < tamano; x ++)
    {
    clone = Instantiate(loot[Random.Range(0,loot.Length)],transform.position,transform.rotation);
    clone.GetComponent<Rigidbody>().AddForce(clone.transform.forward*Random.Range(5,10));
    // Loot inherits the material index, so a drop's valor matches the asteroid's material.
    clone.GetComponent<Loot>().valor = mat;
    }
    Destroy(gameObject);
    }
    }
}
