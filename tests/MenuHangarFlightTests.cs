// Menu, hangar, launch, flight, shooting and pause, played through the example's scenes.
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuHangarFlightTests
{
    /// <summary>
    /// Opens the menu, clicks NG, waits one second for the hangar to load and returns its Nave2.
    /// </summary>
    static Nave2 Hangar()
    {
        Play.Menu(1);
        Play.Do("click mainMenu.NG", "wait 1");
        return Play.Get<Nave2>();
    }

    /// <summary>
    /// The ship's parts are the Pieza objects whose player is the ship and whose own GameObject is
    /// active.
    /// </summary>
    static Pieza[] Chosen() =>
        Play.All<Pieza>().Where(p => p.player == Play.Ship && p.gameObject.activeSelf).ToArray();

    /// <summary>
    /// Returns a bullet within 5 units of the ship with a positive dot product against the ship's
    /// forward, meaning it lies ahead of the ship; returns null if there is none.
    /// </summary>
    static Bala BulletAhead() =>
        Play.All<Bala>().FirstOrDefault(b => Vector3.Distance(b.transform.position, Play.Ship.transform.position) < 5
            && Vector3.Dot(b.transform.position - Play.Ship.transform.position, Play.Ship.transform.forward) > 0);

    [Fact]
    public void JugarTogglesThePlayPanelAndNewGameLoadsTheHangar()
    {
        Play.Menu(1);
        Play.Do("click mainMenu.Jugar");
        // After the first click Game.Show must list the play object with playIn, and after the
        // second click that object's Animation must have played playOut.
        Assert.Contains("play [playIn]", Game.Show());
        Play.Do("click mainMenu.Jugar");
        Assert.Equal("playOut", GameObject.Find("play").GetComponent<Animation>().played);
        Play.Do("click mainMenu.NG", "wait 1");
        Assert.NotNull(Play.Get<Nave2>());
        // NG must replace the menu scene: a Nave2 is present and no mainMenu remains.
        Assert.Null(Play.Get<mainMenu>());
    }

    [Fact]
    public void FreeCameraFliesAlongItsViewStopsOnBAndTheWheelScalesItsSpeed()
    {
        Play.Menu(1);
        CameraScroll cam = GameObject.Find("Main Camera").GetComponent<CameraScroll>();
        // Mouse X at 18 during 0.02 s of Mouse1 turns the camera, then W is held for 1 s. The
        // camera must move more than 5 along +x, with y and z each under 1% of x.
        Play.Do("axis Mouse X 18", "hold Mouse1 0.02", "axis Mouse X 0", "hold W 1");
        Vector3 p = cam.transform.position;
        Assert.True(p.x > 5 && System.Math.Abs(p.z) < 0.01f * p.x && System.Math.Abs(p.y) < 0.01f * p.x, p.ToString());
        Play.Do("hold B 0.1");
        p = cam.transform.position;
        Play.Do("wait 0.5");
        // After B, the camera's position must not change over the following half second.
        Assert.Equal(p, cam.transform.position);
        Play.Do("axis Mouse ScrollWheel 0.1", "wait 0.02", "axis Mouse ScrollWheel 0");
        // A scroll of 0.1 must scale speed by 1.1, from 55 to 60.5.
        Assert.Equal(55f * 1.1f, cam.speed, 3);
    }

    [Fact]
    public void NextPiezaShowsTheNextPartAndTotalsChangeByTheDifference()
    {
        Nave2 n = Hangar();
        Pieza old = n.piezasVid[n.vid].GetComponent<Pieza>();
        // The modulo wraps the index, so the last part is followed by index 0.
        int next = (n.vid + 1) % n.piezasVid.Length;
        Pieza now = n.piezasVid[next].GetComponent<Pieza>();
        int hp = n.hpTot, dmg = n.dmgTot, vel = n.velTot, trn = n.trnTot;
        Play.Do("click Nave2.NextPieza");
        Assert.Equal(next, n.vid);
        // Only the newly shown part may remain active.
        Assert.Equal(new[] { now.gameObject }, n.piezasVid.Where(g => g.activeSelf));
        // Each total changes by the new part's value minus the old one's. Example: hpTot 40, old
        // hp 10 and new hp 25 give 55.
        Assert.Equal(hp + now.hp - old.hp, n.hpTot);
        Assert.Equal(dmg + now.dmg - old.dmg, n.dmgTot);
        Assert.Equal(vel + now.spd - old.spd, n.velTot);
        Assert.Equal(trn + now.trn - old.trn, n.trnTot);
        Assert.Equal(n.hpTot.ToString(), n.lifT.text);
    }

    [Fact]
    public void NextColorWritesThePaletteColourIntoTheSlotMaterial()
    {
        Nave2 n = Hangar();
        Play.Do("click Nave2.NextSkin");
        int next = (n.vidC + 1) % n.colores.Length;
        // After one NextSkin, the new palette colour must appear in categorias[1] and in colors.
        Play.Do("click Nave2.NextColor");
        Assert.Equal(next, n.vidC);
        Assert.Equal(n.colores[next].color, n.categorias[1].color);
        Assert.Equal(n.colores[next].color, n.colors.color);
    }

    [Fact]
    public void LaunchLoadsSectorZeroWithTheShipAtInicioAndTheChosenPartsStats()
    {
        Play.Launch(1);
        Assert.NotNull(GameObject.Find("Puerta sector1"));
        Assert.Null(Play.Get<Nave2>());
        // Single requires exactly one "Inicio" object. The ship must stand on it with the same
        // yaw, to 2 decimals.
        Transform start = GameObject.FindGameObjectsWithTag("Inicio").Single().transform;
        Assert.Equal(start.position, Play.Ship.transform.position);
        Assert.Equal(start.rotation.eulerAngles.y, Play.Ship.transform.rotation.eulerAngles.y, 2);
        Assert.NotNull(GameObject.Find("Camara B"));
        Assert.NotNull(GameObject.Find("UI"));
        Pieza[] parts = Chosen();
        Jugador j = Play.Ship;
        Assert.Equal(5, parts.Length);
        // Each stat is a base value plus the parts' sum, with turning counted twice. Example: hp
        // summing to 60 gives vidaMax 160, and trn summing to 10 gives velGiro 170.
        Assert.Equal(100 + parts.Sum(p => p.hp), j.vidaMax);
        Assert.Equal(5 + parts.Sum(p => p.dmg), j.dano);
        Assert.Equal(15 + parts.Sum(p => p.spd), j.acel);
        Assert.Equal(0.3f + parts.Sum(p => p.rof), j.espera, 4);
        Assert.Equal(150 + 2 * parts.Sum(p => p.trn), j.velGiro);
    }

    [Fact]
    public void WThrustsTheShipForwardOnThePlaneAndDTurnsIt()
    {
        Play.Launch(1);
        Play.Do("hold W 1");
        Vector3 p = Play.Ship.transform.position;
        // Holding W for 1 s must move the ship more than 2 along z, with x within 0.01 and y
        // exactly 0. Holding D for 0.5 s must then bring the heading to between 5 and 180 degrees.
        Assert.True(p.z > 2 && System.Math.Abs(p.x) < 0.01f, p.ToString());
        Assert.Equal(0, p.y);
        Play.Do("hold D 0.5");
        float heading = Play.Ship.transform.rotation.eulerAngles.y;
        Assert.InRange(heading, 5, 180);
    }

    [Fact]
    public void SpaceFiresABulletThatTakesTheShipsDanoOffAnEnemy()
    {
        Play.Launch(1);
        GameObject prefab = Play.Get<randomGen>().objetos.Last();
        // The enemy is placed 15 units up z from the origin, and its vida is read after one
        // 0.1-second wait.
        Enemigo e = Object.Instantiate(prefab, new Vector3(0, 0, 15), Quaternion.identity).GetComponent<Enemigo>();
        Play.Do("wait 0.1");
        int vida = e.vida;
        Play.Do("tap Space");
        Assert.NotNull(BulletAhead());
        Play.Do("wait 0.5");
        // Half a second after the tap, exactly one shot's dano must be gone.
        Assert.Equal(vida - Play.Ship.dano, e.vida);
    }

    [Fact]
    public void EscapePausesTheFlightAndExitMeResumesIt()
    {
        Play.Launch(1);
        GameObject panel = Play.Get<pasuMenu>().pause;
        Play.Do("tap Escape");
        Assert.True(panel.activeSelf);
        // The pause must set timeScale to 0, and holding W must then leave the ship where it was.
        Assert.Equal(0, Time.timeScale);
        Vector3 p = Play.Ship.transform.position;
        Play.Do("hold W 1");
        Assert.Equal(p, Play.Ship.transform.position);
        // exitMe must hide the panel, and W must again move the ship more than 2 units along z.
        Play.Do("click pasuMenu.exitMe");
        Assert.False(panel.activeSelf);
        Play.Do("hold W 1");
        Assert.True(Play.Ship.transform.position.z > p.z + 2);
    }

    [Fact]
    public void HangarPartCategoryAndSkinIndexesWrapAtBothEnds()
    {
        Nave2 n = Hangar();
        // Steps back until vid is 0 (at most three clicks). One more LastPieza must then wrap to
        // the last part, index 2.
        for (int i = 0; i < 3 && n.vid != 0; i++) Play.Do("click Nave2.LastPieza");
        Play.Do("click Nave2.LastPieza");
        Assert.Equal(2, n.vid);
        Assert.True(n.piezasVid[2].activeSelf && !n.piezasVid[0].activeSelf);
        Play.Do("click Nave2.NextPieza");
        Assert.Equal(0, n.vid);
        // Category 0 stepped back must wrap to 4 and skin 0 to 3, each returning to 0 with one
        // Next click.
        Play.Do("click Nave2.LastCategoria");
        Assert.Equal(4, n.categoria);
        Assert.Equal("Detalle", n.cat.text);
        Play.Do("click Nave2.NextCategoria");
        Assert.Equal(0, n.categoria);
        Play.Do("click Nave2.LastSkin");
        Assert.Equal(3, n.skin);
        Assert.Equal("Detalles", n.nombre.text);
        Play.Do("click Nave2.NextSkin");
        Assert.Equal(0, n.skin);
    }

    [Fact]
    public void PartsHpReachesVidaMaxAndVidaAtLaunchAndFireWorksFromTheStart()
    {
        Play.Launch(1);
        float hp = Chosen().Sum(p => p.hp);
        Assert.Equal(100 + hp, Play.Ship.vidaMax);
        // Launch must leave vida full, so the HP bar reads 1, and the very first tap of Space must
        // put a bullet ahead of the ship.
        Assert.Equal(Play.Ship.vidaMax, Play.Ship.vida);
        Assert.Equal(1, Play.Ship.HP.fillAmount);
        Play.Do("tap Space");
        Assert.NotNull(BulletAhead());
    }
}
