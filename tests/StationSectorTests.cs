// Station trade, missions and upgrades; gates between sectors and the sector generator.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StationSectorTests
{
    /// <summary>
    /// Flies forward for 1.5 s from the launch point, waits, then presses B. The tests that follow
    /// expect this to open the station panel (bas active) and return its Bases component.
    /// </summary>
    static Bases Dock(int seed = 1)
    {
        Play.Launch(seed);
        Play.Do("hold w 1.5", "wait 1", "tap b");
        return Play.Get<Bases>();
    }

    /// <summary>
    /// Sets one material's count and leaves the others as they are. It then recomputes tots as the
    /// sum of all counts, so the tests can assert that tots stays equal to that sum.
    /// </summary>
    static void Cargo(int mat, int n)
    {
        Play.Hold.cantidad[mat] = n;
        Play.Hold.tots = Play.Hold.cantidad.Sum();
    }

    /// <summary>Four units of a material's loot, dropped on the ship.</summary>
    static void Drop(int mat)
    {
        // Takes the first loot prefab from the first asteroid of the first cluster prefab of the
        // first randomGen. The copy is spawned on the ship, with valor set to the material index.
        GameObject loot = Play.Get<randomGen>().objetos[0].GetComponent<multAst>().asteroides[0].GetComponent<Asteroide>().loot[0];
        Object.Instantiate(loot, Play.Ship.transform.position, Quaternion.identity).GetComponent<Loot>().valor = mat;
    }

    /// <summary>
    /// The order (vidaMax, acel, dano, tope, velGiro) matches the stat index held in an upgrade's
    /// fourth entry and the multipliers {10, 1, 1, 1, 5} used in the upgrade test.
    /// </summary>
    static float[] Stats() => new[] { Play.Ship.vidaMax, Play.Ship.acel, Play.Ship.dano, Play.Hold.tope, Play.Ship.velGiro };

    /// <summary>Money, XP and cargo, as one value.</summary>
    static (int, float, string) Purse() => (Play.Ship.dinero, Play.Ship.exp, string.Join(",", Play.Hold.cantidad));

    /// <summary>
    /// Waits a tenth of a second before tapping E and 1.5 s after it, the same pacing the gate test
    /// uses.
    /// </summary>
    static void Travel(float x, float z)
    {
        Play.Place(x, z);
        Play.Do("wait 0.1", "tap e", "wait 1.5");
    }

    /// <summary>
    /// Returns [clusters, empties, enemies]: ids 0–4 count as clusters, 5 as empties and 6 as
    /// enemies, and any other id is dropped. For example, {0, 3, 5, 6, 6} gives [2, 1, 2].
    /// </summary>
    static int[] Kinds(IEnumerable<int> ids) => new[] { ids.Count(i => i >= 0 && i < 5), ids.Count(i => i == 5), ids.Count(i => i == 6) };

    /// <summary>
    /// Only root objects are counted, so pieces parented under a cluster are left out. Names other
    /// than the three clones map to -1, which Kinds ignores.
    /// </summary>
    static int[] Spawned() => Kinds(Engine.sceneObjects.Where(g => g.transform.parent == null)
        .Select(g => g.name == "Cumulo(Clone)" ? 0 : g.name == "Vacio(Clone)" ? 5 : g.name == "Enemigo(Clone)" ? 6 : -1));

    [Fact]
    public void StationShowsItsPricesTradesAndRepairs()
    {
        Bases b = Dock();
        BasesMain station = Play.Get<BasesMain>();
        Assert.True(b.bas.activeSelf);
        // Each price text must be "Cr " plus the station's price, in the same order.
        Assert.Equal(station.precio.Select(p => "Cr " + p), b.precios.Select(t => t.text));
        Cargo(0, 10);
        int money = Play.Ship.dinero;
        // Each cantMore adds one unit, so three clicks sell 3 of the 10 units: 7 remain and money
        // rises by three times the price.
        Play.Do("click Bases.sellMe", "click Bases.cantMore", "click Bases.cantMore", "click Bases.cantMore", "click Bases.sell");
        Assert.Equal(7, Play.Hold.cantidad[0]);
        // money is updated in place, so the later money checks start from the previous balance.
        Assert.Equal(money += 3 * station.precio[0], Play.Ship.dinero);
        Play.Do("click Bases.buyMe", "click Bases.cantMore", "click Bases.cantMore", "click Bases.buy");
        Assert.Equal(9, Play.Hold.cantidad[0]);
        Assert.Equal(9, Play.Hold.tots);
        Assert.Equal(money -= 2 * station.precio[0], Play.Ship.dinero);
        Play.Ship.vida = 40;
        Play.Do("click Bases.fixMe");
        Assert.Equal(Play.Ship.vidaMax, Play.Ship.vida);
        Assert.Equal(money - b.precioFix, Play.Ship.dinero);
    }

    [Fact]
    public void TakenMissionProgressesWithLootAndReclamaPays()
    {
        Bases b = Dock();
        // The mission's figures are captured before getMe, and the assertions below use these
        // values.
        int goal = b.cantidadAccion, obj = b.objetoN, rew = b.rewardN, n = b.cantidadReward;
        // When accionN is not 0, claiming also removes goal units of the material; when it is 0,
        // the material stays in the hold.
        bool takes = b.accionN != 0;
        Play.Do("click Bases.getMe");
        Assert.Equal(b.accion[b.accionN] + " 0/" + goal + " " + b.objeto[obj], b.questP.text);
        // Each drop gives four units, so this makes ceil(goal/4) drops. For example, a goal of 10
        // makes 3 drops, which is 12 units and enough to reach the goal.
        for (int i = 0; i * 4 < goal; i++)
        {
            Drop(obj);
        }
        // A short wait lets the dropped loot be collected and counted in avance before the claim.
        Play.Do("wait 0.1");
        Assert.True(b.avance >= goal);
        int[] cargo = (int[])Play.Hold.cantidad.Clone();
        int money = Play.Ship.dinero;
        Play.Do("click Bases.Reclama");
        cargo[obj] -= takes ? goal : 0;
        cargo[rew] += n;
        Assert.Equal(cargo, Play.Hold.cantidad);
        // The claim must pay between 10 and 49 credits.
        Assert.InRange(Play.Ship.dinero - money, 10, 49);
        Assert.Equal("No hay ninguna misión activa", b.questP.text);
    }

    [Fact]
    public void UpgradeWithTheMaterialsRaisesItsStatAndTakesThem()
    {
        Bases b = Dock();
        // The test reads the entries as [amount, material, step, stat index]. Loading amount + 2
        // units means exactly 2 should be left after the upgrade.
        int[] u = (int[])b.upgA.Clone();
        Cargo(u[1], u[0] + 2);
        float[] before = Stats();
        Play.Do("click Bases.upgrA");
        float[] after = Stats();
        for (int i = 0; i < 5; i++)
        {
            // Only the stat at u[3] may change, and it rises by step times its multiplier. For
            // example, u[3] = 0 with u[2] = 3 raises vidaMax by 30, and every other stat stays the
            // same.
            Assert.Equal(before[i] + (i == u[3] ? u[2] * new[] { 10, 1, 1, 1, 5 }[i] : 0), after[i]);
        }
        Assert.Equal(2, Play.Hold.cantidad[u[1]]);
        Assert.Equal(2, Play.Hold.tots);
    }

    [Fact]
    public void GateNamesItsSectorAndELoadsIt()
    {
        Play.Launch(1);
        manager man = Play.Get<manager>();
        // From the origin facing 90°, holding W for 2.5 s brings the ship into the gate for sector
        // 3.
        Play.Place(0, 0, 90);
        Play.Do("hold w 2.5");
        Assert.True(man.textoNivel.activeSelf);
        Assert.Equal("Presiona E para viajar a Sector 3", man.textoNivelDisplay.text);
        Assert.Equal("Riqueza: Alta", man.textoRiq.text);
        Assert.Equal("Dificultad: Alta", man.textoDif.text);
        Play.Do("tap e", "wait 1.5");
        Assert.Equal(3, man.sectorActual);
        // After the load, the sector has a gate named tierradenadie and no gate named sector3.
        Assert.NotNull(GameObject.Find("Puerta tierradenadie"));
        Assert.Null(GameObject.Find("Puerta sector3"));
    }

    [Fact]
    public void EnteringASectorRollsEachPointAndAReturnReplaysIt()
    {
        Play.Launch(1);
        manager man = Play.Get<manager>();
        // The round trip through (0, -40) and back ends in sector 2, as checked below.
        Travel(-40, 0);
        randomGen gen = Play.Get<randomGen>();
        int[] ids = (int[])gen.ID.Clone();
        Assert.True(gen.dentro && man.B);
        // Sixteen points are rolled. The first 16 entries of sectorB keep their ids, and coming
        // back spawns from the same ids.
        Assert.Equal(16, Spawned().Sum());
        Assert.Equal(Kinds(ids), Spawned());
        Assert.Equal(ids, man.sectorB.Take(16));
        Travel(0, -40);
        Travel(-40, 0);
        Assert.Equal(2, man.sectorActual);
        Assert.Equal(ids, Play.Get<randomGen>().ID);
        Assert.Equal(Kinds(ids), Spawned());
    }

    [Fact]
    public void StationAmountsFollowMoneyAndSpaceAndActionsNeedTheirMeans()
    {
        Bases b = Dock();
        int p = b.precio[0];
        // This is money for exactly three units, so a fourth cantMore leaves the amount at 3.
        Play.Ship.dinero = 3 * p + 1;
        Play.Do("click Bases.buyMe", "click Bases.cantMore", "click Bases.cantMore", "click Bases.cantMore", "click Bases.cantMore");
        Assert.Equal(3, b.cantidad);
        Play.Do("click Bases.nextMat", "click Bases.lastMat", "click Bases.cantLess");
        Assert.Equal(3, b.cantidad);
        // With money for 100 units, the cap of 2 has to come from the 48 units already in the
        // hold.
        Cargo(1, 48);
        Play.Ship.dinero = 100 * p;
        Play.Do("click Bases.nextMat", "click Bases.lastMat", "click Bases.cantMore", "click Bases.cantMore", "click Bases.cantMore");
        Assert.Equal(2, b.cantidad);
        Play.Do("click Bases.nextMat", "click Bases.lastMat", "click Bases.cantLess");
        Assert.Equal(2, b.cantidad);
        // Money drops below the chosen amount's cost after it was picked. Buy then leaves cargo
        // and money unchanged, and the buy panel stays open.
        Play.Ship.dinero = 2 * p - 1;
        Play.Do("click Bases.buy");
        Assert.Equal(new[] { 0, 48 }, Play.Hold.cantidad.Take(2));
        Assert.Equal(2 * p - 1, Play.Ship.dinero);
        Assert.True(b.compraAbierto);
        Play.Ship.dinero = b.precioFix + 5;
        Play.Do("click Bases.fixMe");
        Assert.Equal(b.precioFix + 5, Play.Ship.dinero);
        Play.Ship.vida = 40;
        Play.Ship.dinero = b.precioFix - 1;
        Play.Do("click Bases.fixMe");
        Assert.Equal(40, Play.Ship.vida);
        Assert.Equal(b.precioFix - 1, Play.Ship.dinero);
        // Takes missions until cantidadMisiones goes below zero, pressing B after each one.
        while (b.cantidadMisiones >= 0)
        {
            Play.Do("click Bases.getMe", "tap b");
        }
        // With no missions left, getMe keeps the current progress and leaves the panel open.
        b.avance = 3;
        Play.Do("click Bases.getMe");
        Assert.Equal(3, b.avance);
        Assert.True(b.bas.activeSelf);
    }

    [Fact]
    public void ReclamaPaysOnlyAtTheGoalOfTheMissionTaken()
    {
        Bases b = Dock();
        // Purse puts money, XP and cargo into one tuple, so a single comparison catches a change
        // in any of them.
        var purse = Purse();
        // With no mission taken, Reclama pays nothing. With a mission taken at progress 0, it pays
        // nothing either.
        Play.Do("click Bases.Reclama");
        Assert.Equal(purse, Purse());
        int goal = b.cantidadAccion;
        Play.Do("click Bases.getMe", "click Bases.Reclama");
        Assert.Equal(purse, Purse());
        // Setting avance to the goal is enough for the claim to pay. A second claim then pays
        // nothing.
        b.avance = goal;
        Play.Do("wait 0.1", "click Bases.Reclama");
        Assert.NotEqual(purse, Purse());
        purse = Purse();
        Play.Do("click Bases.Reclama");
        Assert.Equal(purse, Purse());
        // A newly taken mission with no progress pays nothing.
        Play.Do("tap b", "click Bases.getMe");
        purse = Purse();
        Play.Do("click Bases.Reclama");
        Assert.Equal(purse, Purse());
    }

    [Fact]
    public void TheMissionTakenHoldsWhenTheStationOffersAnother()
    {
        // Seed 9 makes the first offer a mission with accionN not 0. After the panel reopens, the
        // offer shown has accionN 0.
        Bases b = Dock(9);
        int obj = b.objetoN, goal = b.cantidadAccion;
        Assert.NotEqual(0, b.accionN);
        Play.Do("click Bases.getMe", "tap b");
        Assert.Equal(0, b.accionN);
        Drop(obj);
        Play.Do("wait 0.1");
        Assert.Equal(4, b.avance);
        Play.Do("click Bases.Reclama");
        // The claim still removes goal units, so the held mission decides the cost, not the offer
        // on display.
        Assert.Equal(4 - goal, Play.Hold.cantidad[obj]);
        Assert.Equal(Play.Hold.cantidad.Sum(), Play.Hold.tots);
    }

    [Fact]
    public void OneBReopensTheStationAfterCierraOrGetMe()
    {
        Bases b = Dock();
        // A single B press reopens the panel, both after cierra and after getMe.
        Play.Do("click Bases.cierra", "tap b");
        Assert.True(b.bas.activeSelf);
        Play.Do("click Bases.getMe", "tap b");
        Assert.True(b.bas.activeSelf);
    }

    [Fact]
    public void UpgradeWithoutTheMaterialsDoesNothing()
    {
        Bases b = Dock();
        // n is one less than the smallest amount any upgrade asks of upgB's material. For example,
        // needs of 5 and 3 give n = 2, which is too few for every upgrade.
        int m = b.upgB[1], n = new[] { b.upgA, b.upgB, b.upgC }.Where(u => u[1] == m).Min(u => u[0]) - 1;
        Cargo(m, n);
        float[] stats = Stats();
        Play.Do("click Bases.upgrA", "click Bases.upgrB", "click Bases.upgrC");
        Assert.Equal(stats, Stats());
        Assert.Equal(n, Play.Hold.cantidad[m]);
        Assert.Equal(n, Play.Hold.tots);
    }

    [Fact]
    public void NoTravelWhileDockedAndGateTextsShowTheBands()
    {
        Play.Launch(1);
        manager man = Play.Get<manager>();
        cambioNivel gate = GameObject.Find("Puerta sector1").GetComponent<cambioNivel>();
        // Each row holds (riqueza, dificultad, expected texts). Riqueza 8 shows Alta, 7 and 4 show
        // Media, and 3 shows Baja. Dificultad 16 shows Alta, 15 and 10 show Media, and 9 shows
        // Baja.
        var bands = new[] { (8, 16, "Alta", "Alta"), (7, 15, "Media", "Media"), (3, 9, "Baja", "Baja"), (4, 10, "Media", "Media") };
        foreach (var (r, d, rt, dt) in bands)
        {
            gate.riqueza = r;
            gate.dificultad = d;
            // Enters the gate to read its texts, then returns to the origin before the next row.
            Play.Place(0, -40);
            Play.Do("wait 0.1");
            Assert.Equal("Riqueza: " + rt, man.textoRiq.text);
            Assert.Equal("Dificultad: " + dt, man.textoDif.text);
            Play.Place(0, 0);
            Play.Do("wait 0.1");
        }
        // Out of the gate, E does nothing; in it, being docked holds E back.
        Play.Do("tap e", "wait 1.5");
        Assert.Equal(0, man.sectorActual);
        // Moving the station onto the gate makes the ship docked while it is in the gate. The same
        // gate object remaining afterwards shows that no sector was loaded.
        GameObject.Find("Estacion").transform.position = gate.transform.position;
        Play.Place(0, -40);
        Play.Do("wait 0.1", "tap e", "wait 1.5");
        Assert.Equal(0, man.sectorActual);
        Assert.Same(gate, GameObject.Find("Puerta sector1").GetComponent<cambioNivel>());
    }

    [Fact]
    public void GenerationKeepsItsCapsRerollsSectorZeroFillsFieldsAndClearsTheSpawnArea()
    {
        // On seed 5, the spawned objects match the ids of all generators: 16 from one and 6 from
        // the other.
        Play.Launch(5);
        manager man = Play.Get<manager>();
        randomGen[] gens = Play.All<randomGen>();
        Assert.Equal(Kinds(gens.SelectMany(g => g.ID)), Spawned());
        Assert.Equal(16 + 6, Spawned().Sum());
        int[] zero = (int[])gens.Single(g => !g.pls).ID.Clone();
        // A cluster placed at Inicio keeps 3 asteroid entries, but none of them is left among the
        // scene's asteroids after the wait.
        GameObject cluster = Object.Instantiate(gens[0].objetos[2], GameObject.Find("Inicio").transform.position, Quaternion.identity);
        Play.Do("wait 0.1");
        Asteroide[] asts = cluster.GetComponent<multAst>().asts;
        Assert.Equal(3, asts.Count(a => a != null));
        Assert.Empty(Play.All<Asteroide>().Intersect(asts));
        // Lowering sector 2's caps limits it to at most 2 clusters and 1 enemy among its 16
        // points.
        man.maxMat[2] = 2;
        man.dificultades[2] = 1;
        Travel(-40, 0);
        int[] kinds = Spawned();
        Assert.Equal(16, kinds.Sum());
        Assert.InRange(kinds[0], 0, 2);
        Assert.InRange(kinds[2], 0, 1);
        // Back in sector 0, the generator is inside but not yet spawned, and it holds ids
        // different from the first roll.
        Travel(0, -40);
        randomGen again = Play.All<randomGen>().Single(g => !g.pls);
        Assert.True(again.dentro && !again.spawned);
        Assert.NotEqual(zero, again.ID);
    }
}
