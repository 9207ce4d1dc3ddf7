/*
 * A level-exit trigger. Entering it shows the destination name plus wealth and difficulty labels,
 * taken from the manager's arrays at index nivel. Releasing inter while inside fades the screen
 * and loads nivelesLoad[nivel]. Start takes its UI objects from the manager on the object named
 * Player.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class cambioNivel : MonoBehaviour
{
public KeyCode inter;
public string[] nivelesDisplay;
public string[] nivelesLoad;
public int nivel;
public int riqueza;
public int dificultad;
public bool dentro;
public GameObject texto;
public GameObject fade;
public manager manager;
public Text textoCh;
public Text textoRiqueza;
public Text textoDificultad;
    // Start is called before the first frame update
    void Start()
    {
    this.manager = GameObject.Find("Player").GetComponent<manager>();
    texto = GameObject.Find("Player").GetComponent<manager>().textoNivel;
    fade = GameObject.Find("Player").GetComponent<manager>().fade;
    textoCh = GameObject.Find("Player").GetComponent<manager>().textoNivelDisplay;
    textoRiqueza = GameObject.Find("Player").GetComponent<manager>().textoRiq;
    textoDificultad = GameObject.Find("Player").GetComponent<manager>().textoDif;
    // nivel indexes these manager arrays and both name arrays, so each must be long enough for it.
    riqueza = this.manager.riqueza[nivel];
    dificultad = this.manager.dificultades[nivel];
    }

    // Update is called once per frame
    void Update()
    {
    if(Input.GetKeyUp(inter))
    {
    if(dentro)
    {
    StartCoroutine(change());
    }
    }
    }
    public IEnumerator change()
    {
    // Travel is blocked while Bases reports the player inside a base; the coroutine then ends
    // without fading.
    if(!(GameObject.Find("Camara B").GetComponent<Bases>().enBase))
    {
    fade.GetComponent<Animation>().Play("fullFade");
    // The half-second wait lets the fullFade animation run before the scene is replaced and the
    // sector is recorded.
    yield return new WaitForSeconds(0.5f);
    texto.SetActive(false);
    GameObject.Find("Jugador").GetComponent<Jugador>().go();
    manager.sectorActual = nivel;
    SceneManager.LoadScene(nivelesLoad[nivel]);
    }
    }
    void OnTriggerEnter(Collider col)
    {
    if(col.CompareTag("Jugador"))
    {
    dentro = true;
    textoCh.text = "Presiona E para viajar a " +nivelesDisplay[nivel];
    // Wealth bands are: below 4 low, 4 to 7 medium, 8 and up high. For example, 6 shows Media.
    if(riqueza < 4)
    {
    textoRiqueza.text ="Riqueza: Baja";
    }
    if(riqueza >= 4 && riqueza < 8)
    {
    textoRiqueza.text ="Riqueza: Media";
    }
    if(riqueza >=8)
    {
    textoRiqueza.text ="Riqueza: Alta";
    }
    // Difficulty bands are: below 10 low, 10 to 15 inclusive medium, above 15 high.
    if(dificultad < 10)
    {
    textoDificultad.text ="Dificultad: Baja";
    }
    if(dificultad >= 10 && dificultad <= 15)
    {
    textoDificultad.text ="Dificultad: Media";
    }
    if(dificultad > 15)
    {
    textoDificultad.text ="Dificultad: Alta";
    }
    texto.SetActive(true);
    }
    }

    void OnTriggerExit(Collider col)
    {
    if(col.CompareTag("Jugador"))
    {
    texto.SetActive(false);
    dentro = false;
    }
    }
}
