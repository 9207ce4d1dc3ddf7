/*
 * Toggles the pause panel on each release of the configured key, freezing time with Time.timeScale
 * 0 and restoring 1. es records the state so that exitMe can resume from a button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class pasuMenu : MonoBehaviour {

    public GameObject pause;
    public KeyCode pausa;
    public bool es;

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyUp(pausa))
        {
            if (es == false)
            {
                pause.SetActive(true);
                // Update keeps running at time scale 0, so the same key can unpause.
                Time.timeScale = 0;
                es = true;
            }
            else
            {
                pause.SetActive(false);
                Time.timeScale = 1;
                es = false;
            }
        }
	}

    public void exitMe()
    {
        pause.SetActive(false);
        Time.timeScale = 1;
        es = false;
    }

    public void salte()
    {
        Application.Quit();
    }
}
