// Combat and cargo: asteroids, loot, enemies, health and XP, the hold, the inventory and character panels.
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatCargoTests
{
    // An enemy's loot prefab (Chatarra, slot 6, 4 units), dropped dz ahead of the ship.
    static Loot Drop(float dz)
    {
        // The stub's Instantiate copies the whole prefab tree and returns the copy's Loot, so each
        // call adds a fresh, separate drop; the hold test relies on this when it drops twice.
        GameObject prefab = Play.Get<randomGen>().objetos.Last().GetComponent<Enemigo>().loot[0];
        return Object.Instantiate(prefab, Play.Ship.transform.position + Vector3.forward * dz, Quaternion.identity).GetComponent<Loot>();
    }

    // A bullet fired at the ship from 5 units to its north.
    static void Shoot(int dano)
    {
        // Quaternion.Euler(0, 180, 0) turns the bullet to face -z, so its forward points from 5
        // units north back at the ship. ForceMode.Force makes the stub scale the 2000 by
        // Time.deltaTime and apply it at the next physics step.
        Rigidbody b = Object.Instantiate(Play.Ship.bala, Play.Ship.transform.position + Vector3.forward * 5, Quaternion.Euler(0, 180, 0));
        b.GetComponent<Bala>().dano = dano;
        b.AddForce(b.transform.forward * 2000);
    }

    /// <summary>
    /// A component counts as alive while Play.All&lt;T&gt;() still returns it, so destruction shows
    /// only after the stub's end-of-frame removal.
    /// </summary>
    static bool Alive<T>(T c) => Play.All<T>().Contains(c);

    // Plays the command until done, at most times.
    static void Until(System.Func<bool> done, string command, int times)
    {
        // The condition is checked before each command, so a condition that is already true plays
        // nothing. If the tries run out, the assertion that follows reports the failure.
        for (int i = 0; i < times && !done(); i++) Play.Do(command);
    }

    // The wander point the enemy's heading points at.
    static Vector3 Goal(Enemigo e) => GameObject.FindGameObjectsWithTag("Nada").Select(g => g.transform.position)
        .OrderBy(p => Vector3.Angle(p - e.transform.position, e.transform.forward)).First();

    /// <summary>
    /// Goal takes the "Nada" point with the smallest angle to the enemy's forward, so OnGoal holds
    /// once that angle is under 1 degree. First throws if no object has that tag.
    /// </summary>
    static bool OnGoal(Enemigo e) => Vector3.Angle(Goal(e) - e.transform.position, e.transform.forward) < 1;

    // Sets the ship d ahead of the enemy, facing it.
    static void Face(Enemigo e, float d)
    {
        // p lies d units along the enemy's forward, and LookRotation(-f) gives the yaw back toward
        // the enemy. Example: an enemy at the origin facing +z, with d = 25, puts the ship at (0,
        // 0, 25) with yaw 180.
        Vector3 f = e.transform.forward, p = e.transform.position + f * d;
        Play.Place(p.x, p.z, Quaternion.LookRotation(-f).eulerAngles.y);
    }

    [Fact]
    public void ShotDownAsteroidLeavesLootOfItsClustersMaterial()
    {
        Play.Launch(1);
        // The cluster needs a nonzero mat and more than one rock, so the per-rock check compares
        // several rocks and a loot valor of 0 cannot pass by default.
        multAst cluster = Play.All<multAst>().First(m => m.mat != 0 && m.asts.Length > 1);
        Assert.All(cluster.asts, a => Assert.Equal(cluster.mat, a.mat));
        Asteroide rock = cluster.asts[0];
        Play.Place(rock.transform.position.x, rock.transform.position.z - 10);
        // Fires in 0.1-second holds of Space, at most 40 of them (4 seconds), and stops as soon as
        // the rock is gone.
        Until(() => !Alive(rock), "hold Space 0.1", 40);
        Assert.False(Alive(rock));
        Assert.NotEmpty(Play.All<Loot>());
        // Every loot present, not just one, must carry the cluster's mat as its valor.
        Assert.All(Play.All<Loot>(), l => Assert.Equal(cluster.mat, l.valor));
    }

    [Fact]
    public void TouchingLootFillsItsSlotAndTotsAndGivesXp()
    {
        Play.Launch(1);
        // Within two seconds of waiting, the loot dropped 6 units ahead must be gone, with its 4
        // units counted in both slot 6 and tots.
        Loot loot = Drop(6);
        Play.Do("wait 2");
        Assert.False(Alive(loot));
        Assert.Equal(4, Play.Hold.cantidad[6]);
        Assert.Equal(4, Play.Hold.tots);
        Assert.InRange(Play.Ship.exp, 4, 24);
    }

    [Fact]
    public void EnemyClosesInAndFiresAndWhenShotDownLeavesLootXpAndKillProgress()
    {
        Play.Launch(1);
        Jugador j = Play.Ship;
        Enemigo e = Play.Get<Enemigo>();
        Bases mission = GameObject.Find("Camara B").GetComponent<Bases>();
        mission.accionNF = 0; // a kill mission taken
        mission.accionN = 1; // while the station offers another
        // The ship starts 25 units ahead of the enemy. After four seconds the enemy must be within
        // 20 units and must already have lowered the ship's vida.
        Face(e, 25);
        Play.Do("wait 4");
        Assert.InRange(Vector3.Distance(e.transform.position, j.transform.position), 0, 20);
        Assert.True(j.vida < j.vidaMax);
        // At most 60 holds of Space (6 seconds) to shoot the enemy down. The kill must then
        // advance the taken mission by one.
        Until(() => !Alive(e), "hold Space 0.1", 60);
        Assert.False(Alive(e));
        Assert.NotEmpty(Play.All<Loot>());
        Assert.InRange(j.exp, 10, 20);
        Assert.Equal(1, mission.avance);
    }

    [Fact]
    public void EnemyTurnsFromTheSunToAnotherPointAndOnEachFlightHealsAtARunPoint()
    {
        Play.Launch(48); // one fast enemy
        Enemigo e = Play.Get<Enemigo>();
        // Waits until the enemy faces a wander point, then records that point as before.
        Until(() => OnGoal(e), "wait 0.1", 50);
        Vector3 before = Goal(e), nearSun = new Vector3(175, 0, 125);
        // The ship leads it there from 25 ahead: in its range, out of its stop distance.
        for (int i = 0; i < 100 && Vector3.Distance(e.transform.position, nearSun) > 10; i++)
        {
            // p is 25 units from the enemy along the unit vector toward nearSun. Example: an enemy
            // at (175, 0, 75) gives the direction (0, 0, 1) and p = (175, 0, 100).
            Vector3 p = e.transform.position + (nearSun - e.transform.position).normalized * 25;
            Play.Place(p.x, p.z);
            Play.Do("wait 0.2");
        }
        // With the ship back at the origin, the test waits up to 10 seconds for the enemy to face
        // a point, and that point must differ from the one recorded before.
        Play.Place(0, 0);
        Until(() => OnGoal(e), "wait 0.1", 100);
        Assert.NotEqual(before, Goal(e));
        for (int flight = 0; flight < 2; flight++)
        {
            e.vida = 10; // shot down to at most its run threshold (10 or more)
            // Allows up to 900 steps of 0.1 s (90 seconds) for vida to climb back to vidaMax. The
            // nearest "run" object must then lie within 6 units, and the one-second wait separates
            // the two flights.
            Until(() => e.vida == e.vidaMax, "wait 0.1", 900);
            Assert.Equal(e.vidaMax, e.vida);
            Assert.InRange(GameObject.FindGameObjectsWithTag("run").Min(r => Vector3.Distance(r.transform.position, e.transform.position)), 0, 6);
            Play.Do("wait 1");
        }
    }

    [Fact]
    public void BulletHurtsAndAtZeroTheShipRespawnsFullAtInicioAndXpRaisesTheLevel()
    {
        Play.Launch(1);
        Jugador j = Play.Ship;
        // The ship stands at x 20, z 10 with heading 90, and Shoot fires from 5 units north of
        // that spot.
        Play.Place(20, 10, 90);
        Shoot(30);
        Play.Do("wait 0.5");
        // Exactly 30 must be taken off vidaMax, so the ship has to start the test full.
        Assert.Equal(j.vidaMax - 30, j.vida);
        // A shot equal to the remaining vida brings it to zero. Half a second later the ship must
        // be back at the origin with vida reset to vidaMax.
        Shoot((int)j.vida);
        Play.Do("wait 0.5");
        Assert.Equal(j.vidaMax, j.vida);
        Assert.Equal(Vector3.zero, j.transform.position);
        // Setting exp 5 above expMax must, within 0.1 s, raise nivel to 2, grant one punto and
        // update the lvl text.
        j.exp = j.expMax + 5;
        Play.Do("wait 0.1");
        Assert.Equal(2, j.nivel);
        Assert.Equal(1, j.puntos);
        Assert.Equal("2", j.lvl.text);
    }

    [Fact]
    public void HoldTakesOnlyFreeSpaceLeavesLootOutsideWhenFullAndTakesItAgainAfterASale()
    {
        Play.Launch(1);
        Inventario hold = Play.Hold;
        Jugador j = Play.Ship;
        hold.cantidad[0] = 38; // Hierro mined earlier: 76 %
        hold.tots = 38;
        Play.Do("wait 0.1");
        // 0.76 is 38 out of a capacity of 50, which the later checks bear out: 48 plus 2 reaches
        // tots 50 and nothing more is taken.
        Assert.Equal(0.76f, hold.load.fillAmount, 3);
        Assert.True(j.spAlm.activeSelf && !j.spNone.activeSelf);
        // With 48 of 50 used, only 2 of the loot's 4 units fit in slot 6.
        hold.cantidad[0] = 48;
        hold.tots = 48;
        Drop(4);
        Play.Do("wait 2");
        Assert.Equal(2, hold.cantidad[6]);
        Assert.Equal(50, hold.tots);
        Assert.True(j.spNone.activeSelf && !j.spAlm.activeSelf);
        // A second drop into the full hold must stay in the scene and add nothing to slot 6.
        Loot left = Drop(4);
        Play.Do("wait 2");
        Assert.True(Alive(left));
        Assert.Equal(2, hold.cantidad[6]);
        Play.Place(0, 30);
        // Opens the station at (0, 30) with B and chooses to sell. Twenty cantMore clicks then
        // sell take 20 Hierro, bringing it from 48 to 28.
        Play.Do("wait 0.1", "tap B", "click Bases.sellMe");
        for (int i = 0; i < 20; i++) Play.Do("click Bases.cantMore");
        Play.Do("click Bases.sell");
        Assert.Equal(28, hold.cantidad[0]);
        // Back at the loot left outside, the freed space takes all of its 4 units: 2 + 4 = 6.
        Play.Place(left.transform.position.x, left.transform.position.z);
        Play.Do("wait 0.2");
        Assert.False(Alive(left));
        Assert.Equal(6, hold.cantidad[6]);
    }

    [Fact]
    public void DeathCostsOneThirtiethOfXpOnce()
    {
        Play.Launch(1);
        Jugador j = Play.Ship;
        j.exp = 90; // earned earlier
        // Killing the ship while exp is 90 must cost 90 / 30 = 3, leaving 87. The full second of
        // waiting checks that the loss is taken only once.
        Shoot((int)j.vida);
        Play.Do("wait 1");
        Assert.Equal(87, j.exp, 3);
    }

    [Fact]
    public void InventoryKeyOpensThePanelAndBurningTakesTheAmountOffSlotAndTots()
    {
        Play.Launch(1);
        Inventario hold = Play.Hold;
        hold.cantidad[1] = 5;
        hold.tots = 5;
        Play.Do("tap I");
        Assert.True(Play.Get<Info>().inv.activeInHierarchy);
        // nextMat selects slot 1, the two cantMore clicks choose 2, and burnMe followed by quemame
        // burns them: 5 − 2 = 3 in both the slot and tots, and in the slot's text.
        Play.Do("click Info.nextMat", "click Info.cantMore", "click Info.cantMore", "click Info.burnMe", "click Info.quemame");
        Assert.Equal(3, hold.cantidad[1]);
        Assert.Equal(3, hold.tots);
        Assert.Equal("3", hold.cant[1].text);
        // Two more burns must empty slot 1 and tots alike.
        Play.Do("click Info.burnMe", "click Info.quemame", "click Info.burnMe", "click Info.quemame");
        Assert.Equal(0, hold.cantidad[1]);
        Assert.Equal(0, hold.tots);
    }

    [Fact]
    public void InventoryAmountsWrapAtBothEndsAndResetWhenTheMaterialChanges()
    {
        Play.Launch(1);
        Play.Hold.cantidad[1] = 2;
        Play.Hold.tots = 2;
        Info info = Play.Get<Info>();
        // With 2 units in slot 1, cantLess from 0 must wrap to 2, and cantMore from 2 must wrap to
        // 0.
        Play.Do("tap I", "click Info.nextMat", "click Info.cantLess");
        Assert.Equal("2", info.quantity.text);
        Play.Do("click Info.cantMore");
        Assert.Equal("0", info.quantity.text);
        // Any change of material, forward or back, must reset the amount to 0.
        Play.Do("click Info.cantMore", "click Info.nextMat");
        Assert.Equal("0", info.quantity.text);
        Play.Do("click Info.lastMat", "click Info.cantMore", "click Info.lastMat");
        Assert.Equal("0", info.quantity.text);
    }

    [Fact]
    public void CharacterKeyOpensThePanelAndAPointBuysTenVidaMaxAndIsRefunded()
    {
        Play.Launch(1);
        Jugador j = Play.Ship;
        float max = j.vidaMax;
        j.puntos = 1; // from a level-up
        Play.Do("tap C");
        Assert.True(Play.Get<Character>().personaje.activeInHierarchy);
        // One point buys 10 vidaMax, and lessHP must give both back.
        Play.Do("click Character.moreHP");
        Assert.Equal(0, j.puntos);
        Assert.Equal(max + 10, j.vidaMax);
        Play.Do("click Character.lessHP");
        Assert.Equal(1, j.puntos);
        Assert.Equal(max, j.vidaMax);
    }

    [Fact]
    public void CharacterSpendsNoPointWithoutPointsAndRefundsNoneBelowZero()
    {
        Play.Launch(1);
        Jugador j = Play.Ship;
        // Snapshot of the five stats, in the order of the button suffixes in stats, so the array
        // compare pairs each button with its stat.
        float[] before = { j.vidaMax, j.acel, j.dano, j.velGiro, Play.Hold.tope };
        string[] stats = { "HP", "SPD", "DMG", "TRN", "INV" };
        Play.Do("tap C");
        // With no points spent, each less button must leave puntos at 0. With no points at all,
        // each more button must buy nothing.
        foreach (string s in stats) Play.Do("click Character.less" + s);
        Assert.Equal(0, j.puntos);
        foreach (string s in stats) Play.Do("click Character.more" + s);
        Assert.Equal(0, j.puntos);
        Assert.Equal(before, new[] { j.vidaMax, j.acel, j.dano, j.velGiro, Play.Hold.tope });
        j.puntos = 1;
        // After one buy and its refund, a second lessHP must refund nothing more: puntos stays 1
        // and vidaMax stays at its start.
        Play.Do("click Character.moreHP", "click Character.lessHP", "click Character.lessHP");
        Assert.Equal(1, j.puntos);
        Assert.Equal(before[0], j.vidaMax);
    }
}
