/*
 * Handles the main menu buttons: Jugar slides the play submenu in or out, NG fades and loads the
 * jugador scene, and Bye quits the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.UI;

public class mainMenu : MonoBehaviour {

    public GameObject fade;
    public GameObject play;
    public GameObject opt;
    public GameObject ex;

    public bool p, o, e;

    public void Jugar()
    {
        if (p == true)
        {
            play.GetComponent<Animation>().Play("playOut");
        }
        else
        {
            play.GetComponent<Animation>().Play("playIn");
        }
        // p tracks whether the submenu is shown, so each press plays the opposite animation.
        p = !p;
    }

    public void NG()
    {
        fade.GetComponent<Animation>().Play("fullFade");
        StartCoroutine(newGame());
    }

    IEnumerator newGame()
    {
        // The half-second wait lets the fade play before the scene loads.
        yield return new WaitForSeconds(0.5f);

        SceneManager.LoadScene("jugador");
    }

    public void Bye()
    {
        Application.Quit();
    }
}
