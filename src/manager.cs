/*
 * Survives scene loads and, at start, rolls each sector's difficulty, richness and material cap.
 */
using UnityEngine;
using UnityEngine.UI;

public class manager : MonoBehaviour {

    public int sectorActual;

    public bool A, B, C;

    public int[] dificultades;
    public int[] riqueza;
    public int[] maxMat;

    public GameObject textoNivel;
    public GameObject bases;
    public GameObject click;
    public GameObject fade;

    public Text textoNivelDisplay;
    public Text textoRiq;
    public Text textoDif;

    public int[] sectorA = new int[365];
    public int[] sectorB = new int[365];
    public int[] sectorC = new int[365];

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        // Sectors 0..2 get difficulty 5..19 and richness 3..9, and richness picks the maxMat band:
        // 3 gives 70..99, 4..7 give 90..129, and 8..9 give 120..169.
        for (int i = 0; i < 3; i++)
        {
            dificultades[i] = Random.Range(5, 20);
            riqueza[i] = Random.Range(3, 10);
            if (riqueza[i] < 4)
            {
                maxMat[i] = Random.Range(70, 100);
            }
            if (riqueza[i] >= 4 && riqueza[i] < 8)
            {
                maxMat[i] = Random.Range(90, 130);
            }
            if (riqueza[i] >= 8)
            {
                maxMat[i] = Random.Range(120, 170);
            }
        }

        // A fourth sector gets fixed values, so the three inspector arrays need at least four
        // entries.
        dificultades[3] = 20;
        riqueza[3] = 10;
        maxMat[3] = 150;
    }
}
