/*
 * Runs the hangar's ship editor. For each of five part categories it keeps an index into that
 * category's object array, with exactly one object active. For each of four colour slots it keeps
 * an index into the colores palette, and that colour is written straight into a shared material.
 * Each button handler changes one index and updates the matching objects or material; the piece,
 * category and skin handlers then call act, which redraws the swatch, the selected part's stat
 * texts and the totals summed from the five active parts' Pieza components. Start hides the flight
 * UI and builds a random ship through azar, and jugar fades out, hands the chosen parts' stats to
 * the Jugador component, swaps cameras and loads the next scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Nave2 : MonoBehaviour {

    public GameObject camA;
    public GameObject camB;
    public GameObject UI;
    /// <summary>
    /// Indexed by skin 0 to 3. Colour changes are written into these material assets themselves, so
    /// every renderer that shares one of them changes together.
    /// </summary>
    public Material[] categorias;
    /// <summary>
    /// Palette stepped through by NextColor and LastColor; cuerpC, vidC, thrustC and detailC are
    /// all indexes into it.
    /// </summary>
    public Material[] colores;
    /// <summary>
    /// Selects which part array the piece buttons and the per-part stat texts use; NextCategoria
    /// and LastCategoria keep it in 0 to 4.
    /// </summary>
    public int categoria;
    public int color;
    public int pieza;
    /// <summary>
    /// Current colour slot: 0 to 3 pick cuerpC, vidC, thrustC or detailC as the live palette index,
    /// while NextSkin and LastSkin wrap it over the whole categorias array.
    /// </summary>
    public int skin;
    /// <summary>
    /// One palette cursor per colour slot, kept while another slot is being edited so that act can
    /// show it on the swatch again.
    /// </summary>
    public int cuerpC;
    public int vidC;
    public int thrustC;
    public int detailC;
    /// <summary>
    /// Part arrays for categoria 0 to 4. Every entry needs a Pieza component, and the code keeps
    /// exactly one entry of each array active: the one at vid, ala, canon, thr or det.
    /// </summary>
    public GameObject[] piezasVid;
    public GameObject[] piezasAla;
    public GameObject[] piezasCanon;
    public GameObject[] piezasThr;
    public GameObject[] piezasDet;
    /// <summary>
    /// Texts for the whole-ship totals, filled by act.
    /// </summary>
    public Text lifT;
    public Text danT;
    public Text velT;
    public Text rofT;
    public Text girT;
    /// <summary>
    /// Sums over the five active parts, rebuilt from zero by every act call; rofTot is a float
    /// because Pieza.rof is.
    /// </summary>
    public int hpTot;
    public int dmgTot;
    public int velTot;
    public int trnTot;
    public float rofTot;
    /// <summary>
    /// Index of the active entry in each part array; these five decide both what is shown and which
    /// parts doMe applies to the player.
    /// </summary>
    public int vid;
    public int ala;
    public int canon;
    public int thr;
    public int det;
    public Text cat;
    public Text piez;
    public Text nombre;
    public Image colors;
    /// <summary>
    /// Texts for the stats of the single part selected in the current category.
    /// </summary>
    public Text lif;
    public Text dan;
    public Text vel;
    public Text rof;
    public Text gir;
    /// <summary>
    /// Display names parallel to the part arrays and read with the same index, so each must be at
    /// least as long as its part array.
    /// </summary>
    public string[] vidrio;
    public string[] alas;
    public string[] canones;
    public string[] thrusts;
    public string[] detalles;
    /// <summary>
    /// Category titles read by categoria, so at least five entries are needed; nombres is read by
    /// skin and needs as many entries as categorias.
    /// </summary>
    public string[] cats;
    public string[] nombres;
    /// <summary>
    /// Starting colour pools for azar; only their color values are copied, into categorias 1, 0, 2
    /// and 3 respectively.
    /// </summary>
    public Material[] vids;
    public Material[] cuerps;
    public Material[] thrus;
    public Material[] dets;
    public GameObject nave;
    /// <summary>
    /// Must carry an Animation with a clip named fullFade, played at launch.
    /// </summary>
    public GameObject fade;
    public Scrollbar giro;

	void Start () {
        UI.SetActive(false);
        azar();
	}
	
	// Update is called once per frame
	void Update () {
        // Maps the scrollbar's 0 to 1 value to a full turn plus a fixed offset, so 0.5 gives 180 +
        // 46.289 = 226.289 degrees of yaw. The offset matches the rotation doMe sets, so a value
        // of 0 is the launch pose.
        nave.GetComponent<Transform>().rotation = Quaternion.Euler(0,giro.value * 360 + 46.289f, 0);
	}

    /// <summary>
    /// Advances the palette cursor of the current slot only, wrapping past the end, then copies
    /// that palette colour into both the slot's shared material and the swatch. With nine palette
    /// entries, a cursor at 8 goes to 0. A skin above 3 matches no branch and nothing changes.
    /// </summary>
    public void NextColor()
    {
        if (skin == 0)
        {
            cuerpC += 1;
            if (cuerpC >= colores.Length)
            {
                cuerpC = 0;
            }
            categorias[skin].color = colores[cuerpC].color;
            this.colors.color = colores[cuerpC].color;
        }
        if (skin == 1)
        {
            vidC += 1;
            if (vidC >= colores.Length)
            {
                vidC = 0;
            }
            categorias[skin].color = colores[vidC].color;
            this.colors.color = colores[vidC].color;
        }
        if (skin == 2)
        {
            thrustC += 1;
            if (thrustC >= colores.Length)
            {
                thrustC = 0;
            }
            categorias[skin].color = colores[thrustC].color;
            this.colors.color = colores[thrustC].color;
        }
        if (skin == 3)
        {
            detailC += 1;
            if (detailC >= colores.Length)
            {
                detailC = 0;
            }
            categorias[skin].color = colores[detailC].color;
            this.colors.color = colores[detailC].color;
        }
    }

    /// <summary>
    /// Mirror of NextColor: the cursor steps back and wraps from 0 to the last palette entry, for
    /// example from 0 to 8 with nine entries.
    /// </summary>
    public void LastColor()
    {
        if (skin == 0)
        {
            cuerpC -= 1;
            if (cuerpC < 0)
            {
                cuerpC = this.colores.Length - 1;
            }
            categorias[skin].color = colores[cuerpC].color;
            this.colors.color = colores[cuerpC].color;
        }
        if (skin == 1)
        {
            vidC -= 1;
            if (vidC < 0)
            {
                vidC = this.colores.Length - 1;
            }
            categorias[skin].color = colores[vidC].color;
            this.colors.color = colores[vidC].color;
        }
        if (skin == 2)
        {
            thrustC -= 1;
            if (thrustC < 0)
            {
                thrustC = this.colores.Length - 1;
            }
            categorias[skin].color = colores[thrustC].color;
            this.colors.color = colores[thrustC].color;
        }
        if (skin == 3)
        {
            detailC -= 1;
            if (detailC < 0)
            {
                detailC = this.colores.Length - 1;
            }
            categorias[skin].color = colores[detailC].color;
            this.colors.color = colores[detailC].color;
        }
    }

    /// <summary>
    /// Moves to the next colour slot without touching any material; act then reloads the swatch
    /// from that slot's saved cursor.
    /// </summary>
    public void NextSkin()
    {
        skin += 1;
        if (skin >= this.categorias.Length)
        {
            skin = 0;
        }
        this.nombre.text = nombres[skin];
        act();
    }

    /// <summary>
    /// Steps to the previous slot, wrapping from 0 to the last categorias index.
    /// </summary>
    public void LastSkin()
    {
        skin -= 1;
        if (skin < 0)
        {
            skin = this.categorias.Length - 1;
        }
        this.nombre.text = nombres[skin];
        act();
    }

    /// <summary>
    /// Shows the next part in the current category. The whole array is hidden before the new index
    /// is activated, which leaves exactly one part of the category visible whatever was active
    /// before. With three entries the index runs 1, 2, 0. act runs last so the totals include the
    /// newly chosen part.
    /// </summary>
    public void NextPieza()
    {
        if (categoria == 0)
        {
            for (int i = 0; i < piezasVid.Length; i++)
            {
                piezasVid[i].SetActive(false);
            }
            vid += 1;
            if (vid >= piezasVid.Length)
            {
                vid = 0;
            }
            piezasVid[vid].SetActive(true);
            this.piez.text = vidrio[vid];
            lif.text = piezasVid[vid].GetComponent<Pieza>().hp.ToString();
            dan.text = piezasVid[vid].GetComponent<Pieza>().dmg.ToString();
            vel.text = piezasVid[vid].GetComponent<Pieza>().spd.ToString();
            rof.text = piezasVid[vid].GetComponent<Pieza>().rof.ToString();
            gir.text = piezasVid[vid].GetComponent<Pieza>().trn.ToString();
        }
        if (categoria == 1)
        {
            for (int i = 0; i < piezasAla.Length; i++)
            {
                piezasAla[i].SetActive(false);
            }
            ala += 1;
            if (ala >= piezasAla.Length)
            {
                ala = 0;
            }
            piezasAla[ala].SetActive(true);
            this.piez.text = alas[ala];
            lif.text = piezasAla[ala].GetComponent<Pieza>().hp.ToString();
            dan.text = piezasAla[ala].GetComponent<Pieza>().dmg.ToString();
            vel.text = piezasAla[ala].GetComponent<Pieza>().spd.ToString();
            rof.text = piezasAla[ala].GetComponent<Pieza>().rof.ToString();
            gir.text = piezasAla[ala].GetComponent<Pieza>().trn.ToString();
        }
        if (categoria == 2)
        {
            for (int i = 0; i < piezasCanon.Length; i++)
            {
                piezasCanon[i].SetActive(false);
            }
            canon += 1;
            if (canon >= piezasCanon.Length)
            {
                canon = 0;
            }
            piezasCanon[canon].SetActive(true);
            this.piez.text = canones[canon];
            lif.text = piezasCanon[canon].GetComponent<Pieza>().hp.ToString();
            dan.text = piezasCanon[canon].GetComponent<Pieza>().dmg.ToString();
            vel.text = piezasCanon[canon].GetComponent<Pieza>().spd.ToString();
            rof.text = piezasCanon[canon].GetComponent<Pieza>().rof.ToString();
            gir.text = piezasCanon[canon].GetComponent<Pieza>().trn.ToString();
        }
        if (categoria == 3)
        {
            for (int i = 0; i < piezasThr.Length; i++)
            {
                piezasThr[i].SetActive(false);
            }
            thr += 1;
            if (thr >= piezasThr.Length)
            {
                thr = 0;
            }
            piezasThr[thr].SetActive(true);
            this.piez.text = thrusts[thr];
            lif.text = piezasThr[thr].GetComponent<Pieza>().hp.ToString();
            dan.text = piezasThr[thr].GetComponent<Pieza>().dmg.ToString();
            vel.text = piezasThr[thr].GetComponent<Pieza>().spd.ToString();
            rof.text = piezasThr[thr].GetComponent<Pieza>().rof.ToString();
            gir.text = piezasThr[thr].GetComponent<Pieza>().trn.ToString();
        }
        if (categoria == 4)
        {
            for (int i = 0; i < piezasDet.Length; i++)
            {
                piezasDet[i].SetActive(false);
            }
            det += 1;
            if (det >= piezasDet.Length)
            {
                det = 0;
            }
            piezasDet[det].SetActive(true);
            this.piez.text = detalles[det];
            lif.text = piezasDet[det].GetComponent<Pieza>().hp.ToString();
            dan.text = piezasDet[det].GetComponent<Pieza>().dmg.ToString();
            vel.text = piezasDet[det].GetComponent<Pieza>().spd.ToString();
            rof.text = piezasDet[det].GetComponent<Pieza>().rof.ToString();
            gir.text = piezasDet[det].GetComponent<Pieza>().trn.ToString();
        }
        act();
    }

    /// <summary>
    /// Same as NextPieza but stepping back, with 0 wrapping to the last entry of the category's
    /// array.
    /// </summary>
    public void LastPieza()
    {
        if (categoria == 0)
        {
            for (int i = 0; i < piezasVid.Length; i++)
            {
                piezasVid[i].SetActive(false);
            }
            vid -= 1;
            if (vid < 0)
            {
                vid = piezasVid.Length - 1;
            }
            piezasVid[vid].SetActive(true);
            this.piez.text = vidrio[vid];
            lif.text = piezasVid[vid].GetComponent<Pieza>().hp.ToString();
            dan.text = piezasVid[vid].GetComponent<Pieza>().dmg.ToString();
            vel.text = piezasVid[vid].GetComponent<Pieza>().spd.ToString();
            rof.text = piezasVid[vid].GetComponent<Pieza>().rof.ToString();
            gir.text = piezasVid[vid].GetComponent<Pieza>().trn.ToString();
        }
        if (categoria == 1)
        {
            for (int i = 0; i < piezasAla.Length; i++)
            {
                piezasAla[i].SetActive(false);
            }
            ala -= 1;
            if (ala < 0)
            {
                ala = piezasAla.Length - 1;
            }
            piezasAla[ala].SetActive(true);
            this.piez.text = alas[ala];
            lif.text = piezasAla[ala].GetComponent<Pieza>().hp.ToString();
            dan.text = piezasAla[ala].GetComponent<Pieza>().dmg.ToString();
            vel.text = piezasAla[ala].GetComponent<Pieza>().spd.ToString();
            rof.text = piezasAla[ala].GetComponent<Pieza>().rof.ToString();
            gir.text = piezasAla[ala].GetComponent<Pieza>().trn.ToString();
        }
        if (categoria == 2)
        {
            for (int i = 0; i < piezasCanon.Length; i++)
            {
                piezasCanon[i].SetActive(false);
            }
            canon -= 1;
            if (canon < 0)
            {
                canon = piezasCanon.Length - 1;
            }
            piezasCanon[canon].SetActive(true);
            this.piez.text = canones[canon];
            lif.text = piezasCanon[canon].GetComponent<Pieza>().hp.ToString();
            dan.text = piezasCanon[canon].GetComponent<Pieza>().dmg.ToString();
            vel.text = piezasCanon[canon].GetComponent<Pieza>().spd.ToString();
            rof.text = piezasCanon[canon].GetComponent<Pieza>().rof.ToString();
            gir.text = piezasCanon[canon].GetComponent<Pieza>().trn.ToString();
        }
        if (categoria == 3)
        {
            for (int i = 0; i < piezasThr.Length; i++)
            {
                piezasThr[i].SetActive(false);
            }
            thr -= 1;
            if (thr < 0)
            {
                thr = piezasThr.Length - 1;
            }
            piezasThr[thr].SetActive(true);
            this.piez.text = thrusts[thr];
            lif.text = piezasThr[thr].GetComponent<Pieza>().hp.ToString();
            dan.text = piezasThr[thr].GetComponent<Pieza>().dmg.ToString();
            vel.text = piezasThr[thr].GetComponent<Pieza>().spd.ToString();
            rof.text = piezasThr[thr].GetComponent<Pieza>().rof.ToString();
            gir.text = piezasThr[thr].GetComponent<Pieza>().trn.ToString();
        }
        if (categoria == 4)
        {
            for (int i = 0; i < piezasDet.Length; i++)
            {
                piezasDet[i].SetActive(false);
            }
            det -= 1;
            if (det < 0)
            {
                det = piezasDet.Length - 1;
            }
            piezasDet[det].SetActive(true);
            this.piez.text = detalles[det];
            lif.text = piezasDet[det].GetComponent<Pieza>().hp.ToString();
            dan.text = piezasDet[det].GetComponent<Pieza>().dmg.ToString();
            vel.text = piezasDet[det].GetComponent<Pieza>().spd.ToString();
            rof.text = piezasDet[det].GetComponent<Pieza>().rof.ToString();
            gir.text = piezasDet[det].GetComponent<Pieza>().trn.ToString();
        }
        act();
    }

    /// <summary>
    /// Only changes which category the piece buttons and per-part texts refer to; no part is shown
    /// or hidden. The bound 5 matches the five categories act handles.
    /// </summary>
    public void NextCategoria()
    {
        categoria += 1;
        if (categoria >= 5)
        {
            categoria = 0;
        }
        this.cat.text = cats[categoria];
        act();
    }

    /// <summary>
    /// Steps back through the five categories, with 0 wrapping to 4.
    /// </summary>
    public void LastCategoria()
    {
        categoria -= 1;
        if (categoria < 0)
        {
            categoria = 4;
        }
        this.cat.text = cats[categoria];
        act();
    }

    /// <summary>
    /// Builds a random starting ship. Integer Random.Range excludes its upper bound, so each draw
    /// is a valid index, but every array drawn from needs at least one entry. Colours come from the
    /// per-slot pools rather than from colores, so the palette cursors are set separately below.
    /// </summary>
    public void azar()
    {
        int randCuerp = Random.Range(0, cuerps.Length);
        categorias[0].color = cuerps[randCuerp].color;
        int randVid = Random.Range(0, vids.Length);
        categorias[1].color = vids[randVid].color;
        int randThrus = Random.Range(0, thrus.Length);
        categorias[2].color = thrus[randThrus].color;
        // detailC is drawn in the range of dets and then serves unchanged as the slot 3 index into
        // colores in act, NextColor and LastColor.
        detailC= Random.Range(0, dets.Length);
        categorias[3].color = dets[detailC].color;
        // Each drawn pool index from 0 to 2 is paired with a fixed colores index, so the colour
        // buttons carry on from that palette entry. An index of 3 or more matches no branch and
        // leaves the cursor as it was.
        if (randVid == 0)
        {
            vidC = 4;
        }
        if (randVid == 1)
        {
            vidC = 0;
        }
        if (randVid == 2)
        {
            vidC = 2;
        }
        if (randCuerp == 0)
        {
            cuerpC = 8;
        }
        if (randCuerp == 1)
        {
            cuerpC = 7;
        }
        if (randCuerp == 2)
        {
            cuerpC = 3;
        }
        if (randThrus == 0)
        {
            thrustC = 8;
        }
        if (randThrus == 1)
        {
            thrustC = 6;
        }
        if (randThrus == 2)
        {
            thrustC = 1;
        }
        // Hides every part first, so the random choices below end with exactly one active part per
        // category.
        for (int i = 0; i < piezasVid.Length; i++)
        {
            piezasVid[i].SetActive(false);
        }
        for (int i = 0; i < piezasAla.Length; i++)
        {
            piezasAla[i].SetActive(false);
        }
        for (int i = 0; i < piezasCanon.Length; i++)
        {
            piezasCanon[i].SetActive(false);
        }
        for (int i = 0; i < piezasThr.Length; i++)
        {
            piezasThr[i].SetActive(false);
        }
        for (int i = 0; i < piezasDet.Length; i++)
        {
            piezasDet[i].SetActive(false);
        }
        vid = Random.Range(0, piezasVid.Length);
        piezasVid[vid].SetActive(true);
        ala = Random.Range(0, piezasAla.Length);
        piezasAla[ala].SetActive(true);
        canon = Random.Range(0, piezasCanon.Length);
        piezasCanon[canon].SetActive(true);
        thr = Random.Range(0, piezasThr.Length);
        piezasThr[thr].SetActive(true);
        det = Random.Range(0, piezasDet.Length);
        piezasDet[det].SetActive(true);
        act();
    }

    /// <summary>
    /// Redraws everything that depends on the indexes: the swatch from the current slot's cursor,
    /// the five per-part texts from the active part of the current category, and the ship totals.
    /// </summary>
    public void act()
    {
        if (skin == 0)
        {
            this.colors.color = colores[cuerpC].color;
        }
        if (skin == 1)
        {
            this.colors.color = colores[vidC].color;
        }
        if (skin == 2)
        {
            this.colors.color = colores[thrustC].color;
        }
        if (skin == 3)
        {
            this.colors.color = colores[detailC].color;
        }

        if (categoria == 0)
        {
            this.piez.text = vidrio[vid];
            lif.text = piezasVid[vid].GetComponent<Pieza>().hp.ToString();
            dan.text = piezasVid[vid].GetComponent<Pieza>().dmg.ToString();
            vel.text = piezasVid[vid].GetComponent<Pieza>().spd.ToString();
            rof.text = piezasVid[vid].GetComponent<Pieza>().rof.ToString();
            gir.text = piezasVid[vid].GetComponent<Pieza>().trn.ToString();
        }
        if (categoria == 1)
        {
            this.piez.text = alas[ala];
            lif.text = piezasAla[ala].GetComponent<Pieza>().hp.ToString();
            dan.text = piezasAla[ala].GetComponent<Pieza>().dmg.ToString();
            vel.text = piezasAla[ala].GetComponent<Pieza>().spd.ToString();
            rof.text = piezasAla[ala].GetComponent<Pieza>().rof.ToString();
            gir.text = piezasAla[ala].GetComponent<Pieza>().trn.ToString();
        }
        if (categoria == 2)
        {
            this.piez.text = canones[canon];
            lif.text = piezasCanon[canon].GetComponent<Pieza>().hp.ToString();
            dan.text = piezasCanon[canon].GetComponent<Pieza>().dmg.ToString();
            vel.text = piezasCanon[canon].GetComponent<Pieza>().spd.ToString();
            rof.text = piezasCanon[canon].GetComponent<Pieza>().rof.ToString();
            gir.text = piezasCanon[canon].GetComponent<Pieza>().trn.ToString();
        }
        if (categoria == 3)
        {
            this.piez.text = thrusts[thr];
            lif.text = piezasThr[thr].GetComponent<Pieza>().hp.ToString();
            dan.text = piezasThr[thr].GetComponent<Pieza>().dmg.ToString();
            vel.text = piezasThr[thr].GetComponent<Pieza>().spd.ToString();
            rof.text = piezasThr[thr].GetComponent<Pieza>().rof.ToString();
            gir.text = piezasThr[thr].GetComponent<Pieza>().trn.ToString();
        }
        if (categoria == 4)
        {
            this.piez.text = detalles[det];
            lif.text = piezasDet[det].GetComponent<Pieza>().hp.ToString();
            dan.text = piezasDet[det].GetComponent<Pieza>().dmg.ToString();
            vel.text = piezasDet[det].GetComponent<Pieza>().spd.ToString();
            rof.text = piezasDet[det].GetComponent<Pieza>().rof.ToString();
            gir.text = piezasDet[det].GetComponent<Pieza>().trn.ToString();
        }
        // The totals are fields that persist between calls, so they are zeroed before the += sums;
        // without this each button press would add the whole ship again.
        hpTot = 0;
        dmgTot = 0;
        velTot = 0;
        rofTot = 0;
        trnTot = 0;
        // Sums one stat over the active part of all five categories, whichever category is shown;
        // hp values 10, 20, 5, 15 and 0 give a total of 50.
        hpTot += piezasVid[vid].GetComponent<Pieza>().hp + piezasAla[ala].GetComponent<Pieza>().hp + piezasCanon[canon].GetComponent<Pieza>().hp + piezasThr[thr].GetComponent<Pieza>().hp + piezasDet[det].GetComponent<Pieza>().hp;
        dmgTot += piezasVid[vid].GetComponent<Pieza>().dmg + piezasAla[ala].GetComponent<Pieza>().dmg + piezasCanon[canon].GetComponent<Pieza>().dmg + piezasThr[thr].GetComponent<Pieza>().dmg + piezasDet[det].GetComponent<Pieza>().dmg;
        velTot += piezasVid[vid].GetComponent<Pieza>().spd + piezasAla[ala].GetComponent<Pieza>().spd + piezasCanon[canon].GetComponent<Pieza>().spd + piezasThr[thr].GetComponent<Pieza>().spd + piezasDet[det].GetComponent<Pieza>().spd;
        rofTot += piezasVid[vid].GetComponent<Pieza>().rof + piezasAla[ala].GetComponent<Pieza>().rof + piezasCanon[canon].GetComponent<Pieza>().rof + piezasThr[thr].GetComponent<Pieza>().rof + piezasDet[det].GetComponent<Pieza>().rof;
        trnTot += piezasVid[vid].GetComponent<Pieza>().trn + piezasAla[ala].GetComponent<Pieza>().trn + piezasCanon[canon].GetComponent<Pieza>().trn + piezasThr[thr].GetComponent<Pieza>().trn + piezasDet[det].GetComponent<Pieza>().trn;
        lifT.text = hpTot.ToString();
        danT.text = dmgTot.ToString();
        velT.text = velTot.ToString();
        rofT.text = rofTot.ToString();
        girT.text = trnTot.ToString();
    }

    /// <summary>
    /// Launch button handler. The work runs as a coroutine so the fade can play before the scene
    /// changes.
    /// </summary>
    public void jugar()
    {
        StartCoroutine(doMe());
    }

    IEnumerator doMe()
    {
        // WaitForSeconds counts scaled time, so while Time.timeScale is 0 the launch waits.
        fade.GetComponent<Animation>().Play("fullFade");
        yield return new WaitForSeconds(1);
        // GameObject.Find matches the exact name among active objects and returns null when none
        // matches, so GetComponent would then throw.
        GameObject.Find("Jugador").GetComponent<Jugador>().enabled =true;
        camA.SetActive(false);
        camB.SetActive(true);
        // Each call adds the part's stats to the player's current values rather than replacing
        // them.
        piezasVid[vid].GetComponent<Pieza>().Activame2();
        piezasAla[ala].GetComponent<Pieza>().Activame2();
        piezasCanon[canon].GetComponent<Pieza>().Activame2();
        piezasThr[thr].GetComponent<Pieza>().Activame2();
        piezasDet[det].GetComponent<Pieza>().Activame2();
        // Resets the turntable to the yaw that Update produces for a scrollbar value of 0.
        nave.GetComponent<Transform>().rotation = Quaternion.Euler(0, 46.289f, 0);
        UI.SetActive(true);
        // Runs last, after the player has been enabled and given its stats.
        SceneManager.LoadScene("tierradenadie");
    }
}
