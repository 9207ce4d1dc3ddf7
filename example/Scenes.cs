// The scenes of the game, built in code where Unity loads them from its scene files with the values
// of its inspector. Art is a blank placeholder: a material is a colour, a part an empty object.
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Load builds one scene from scratch on each call, while the constructor makes the prefabs once;
/// the same prefab objects then serve every scene this instance builds.
/// </summary>
public class Scenes
{
    /// <summary>
    /// The index is the sector number used by Sector and by the gates; Load looks names up here,
    /// and a name not in the list gives -1, which Sector builds like sectors 1 to 3.
    /// </summary>
    public static readonly string[] sectors = { "tierradenadie", "sector1", "sector2", "sector3" };
    static readonly string[] materiales = { "Hierro", "Cobre", "Plata", "Oro", "Titanio", "Cristal", "Chatarra" };
    /// <summary>
    /// Parallel to materiales: Hierro sells at 12, Chatarra at 20. Asteroids drop index 0 and
    /// enemies index 6, through Loot below.
    /// </summary>
    static readonly int[] precios = { 12, 15, 25, 40, 60, 80, 20 };
    /// <summary>
    /// Its order is the first index of piezas and of the part arrays handed to Nave2 in Hangar.
    /// </summary>
    static readonly string[] categorias = { "Cabina", "Alas", "Canon", "Motor", "Detalle" };
    // Per category, three parts; per part hp, dmg, spd, trn and rof in tenths of a second.
    static readonly int[,,] piezas = {
        { { 20, 0, 0, 2, 0 }, { 40, 0, -1, 0, 1 }, { 10, 1, 1, 4, 0 } },
        { { 10, 0, 2, 6, 0 }, { 15, 0, 3, 4, 0 }, { 30, 0, 1, 2, 0 } },
        { { 0, 5, 0, 0, 1 }, { 0, 8, 0, 0, 2 }, { 5, 12, -1, 0, 4 } },
        { { 0, 0, 5, 2, 0 }, { 0, 0, 8, 0, 0 }, { 10, 0, 6, 4, 0 } },
        { { 5, 1, 0, 0, 0 }, { 0, 2, 1, 1, 0 }, { 15, 0, 0, 2, 0 } } };

    /// <summary>
    /// One colour per material, red rising by 0.1 and green falling by 0.1: Hierro is (0, 1, 0.5),
    /// Chatarra (0.6, 0.4, 0.5). Asteroids, loot and the enemy share this one array.
    /// </summary>
    readonly Material[] mats = materiales.Select((m, i) => Mat(0.1f * i, 1 - 0.1f * i, 0.5f)).ToArray();
    readonly GameObject bullet, enemy;
    /// <summary>
    /// Seven spawnable prefabs for the generators: slots 0 to 4 asteroid clusters, 5 a bare object,
    /// 6 the enemy.
    /// </summary>
    readonly GameObject[] objetos;

    /// <summary>The prefabs, kept out of every scene.</summary>
    public Scenes()
    {
        // Made first because the bullet below keeps it as its explosion.
        GameObject explo = Prefab("Explosion");
        explo.AddComponent<Delete>().tiempo = 1;
        bullet = Prefab("Bala", "Bala");
        Bala b = bullet.AddComponent<Bala>();
        b.tiempo = 2;
        b.explo = explo;
        bullet.AddComponent<Rigidbody>();
        Collide(bullet, 0.5f, true);

        GameObject asteroid = Prefab("Asteroide", "Asteroide");
        Asteroide a = asteroid.AddComponent<Asteroide>();
        // Two active rock parts, unlike the ship and enemy parts, which all start inactive.
        a.partes = new[] { Part("roca", asteroid.transform, true), Part("roca", asteroid.transform, true) };
        a.materiales = mats;
        a.loot = new[] { Loot(0) };
        asteroid.AddComponent<Rigidbody>().drag = 1;
        Collide(asteroid, 1.5f, false);
        asteroid.AddComponent<borrame>();

        objetos = new GameObject[7];
        for (int i = 0; i < 5; i++)
        {
            objetos[i] = Prefab("Cumulo");
            multAst m = objetos[i].AddComponent<multAst>();
            // i % 3 + 1 positions, 5 apart along local z: clusters 0 to 4 get 1, 2, 3, 1 and 2
            // positions. ToArray runs the lambda at once, so it reads the current i.
            m.pos = Enumerable.Range(0, i % 3 + 1).Select(p => Obj("pos", objetos[i].transform, 5 * p, 0).transform).ToArray();
            m.asteroides = new[] { asteroid };
            // Sized to match pos, one slot per position.
            m.asts = new Asteroide[m.pos.Length];
        }
        // No component at all; it only fills slot 5 of the spawn list.
        objetos[5] = Prefab("Vacio");

        enemy = Prefab("Enemigo", "Enemigo");
        Enemigo e = enemy.AddComponent<Enemigo>();
        // Each category gets two inactive parts, and the same array goes into both fields of a
        // pair, so piezasVid and vidrio are one array, not two copies.
        e.piezasVid = e.vidrio = Parts(enemy.transform, "vidrio", 2);
        e.piezasAla = e.cuerpo = Parts(enemy.transform, "ala", 2);
        e.piezasCanon = Parts(enemy.transform, "canon", 2);
        e.piezasThr = e.thrust = Parts(enemy.transform, "motor", 2);
        e.piezasDet = e.detail = Parts(enemy.transform, "detalle", 2);
        // All four colour lists are the material array shared with asteroids and loot.
        e.vidrios = e.cuerpos = e.thrusts = e.details = mats;
        foreach (GameObject c in e.piezasCanon)
        {
            // Only the cannon parts get a Pieza, each pointing back at the enemy.
            Pieza p = c.AddComponent<Pieza>();
            p.nave = e;
            p.disparo = 1.5f;
        }
        e.loot = new[] { Loot(6) };
        e.canon = Obj("canon", enemy.transform, 0, 3).transform;
        e.bullet = bullet;
        enemy.AddComponent<Rigidbody>().drag = 4;
        Collide(enemy, 2, false);
        // Being in objetos lets the generators place enemies like any other spawn.
        objetos[6] = enemy;
    }

    /// <summary>
    /// Called by SceneManager after the old root objects are destroyed, and directly by Game.Start
    /// for the menu.
    /// </summary>
    public void Load(string scene)
    {
        if (scene == "menu") Menu();
        else if (scene == "jugador") Hangar();
        else Sector(System.Array.IndexOf(sectors, scene));
    }

    void Menu()
    {
        Transform canvas = Obj("Canvas").transform;
        mainMenu m = Obj("Menu").AddComponent<mainMenu>();
        // The animation objects hang under the canvas, so Show lists them with the clip each last
        // played.
        m.fade = Anim("fade", canvas);
        m.play = Anim("play", canvas);
        m.opt = Anim("opt", canvas);
        m.ex = Anim("ex", canvas);
        Obj("Main Camera", null, 0, 0, "MainCamera").AddComponent<CameraScroll>();
    }

    void Hangar()
    {
        GameObject root = Obj("Player");
        manager man = root.AddComponent<manager>();
        man.dificultades = new int[4];
        man.riqueza = new int[4];
        man.maxMat = new int[4];
        Transform canvas = Obj("Canvas", root.transform).transform;
        GameObject ui = Obj("UI", canvas);
        // The in-game UI starts hidden; Engine runs no script, not even Awake, on an object that
        // is not active in the hierarchy.
        ui.SetActive(false);
        Transform panel = Obj("bases", ui.transform).transform;
        man.bases = panel.gameObject;
        man.click = Obj("click", canvas);
        man.fade = Anim("fade", canvas);
        man.textoNivel = Obj("textoNivel", canvas);
        // Fill runs after click, fade and textoNivel are set, so it only creates the fields still
        // null, as children of textoNivel, which is hidden next.
        Fill(man, man.textoNivel.transform);
        man.textoNivel.SetActive(false);
        man.click.SetActive(false);

        GameObject ship = Obj("Jugador", root.transform, 0, 0, "Jugador");
        Jugador j = ship.AddComponent<Jugador>();
        // Disabled, so Engine calls its Awake but holds back Start and Update until it is enabled.
        j.enabled = false;
        Inventario inv = ship.AddComponent<Inventario>();
        j.player = ship.AddComponent<Rigidbody>();
        j.player.isKinematic = true;
        Collide(ship, 1.5f, false);
        // Five categories by three parts, all created inactive and named like Cabina 1.
        GameObject[][] parts = new GameObject[5][];
        for (int c = 0; c < 5; c++)
        {
            parts[c] = Parts(ship.transform, categorias[c], 3);
            for (int k = 0; k < 3; k++)
            {
                Pieza p = parts[c][k].AddComponent<Pieza>();
                p.player = j;
                p.hp = piezas[c, k, 0];
                p.dmg = piezas[c, k, 1];
                p.spd = piezas[c, k, 2];
                p.trn = piezas[c, k, 3];
                // Stats come from piezas, rof in tenths: the third Canon part gets hp 5, dmg 12,
                // spd -1, trn 0 and rof 0.4.
                p.rof = piezas[c, k, 4] / 10f;
            }
        }
        j.avan = Obj("avan", ship.transform);
        j.avanb = Obj("avanb", ship.transform);
        j.avanc = Obj("avanc", ship.transform);
        j.reve = Obj("reve", ship.transform);
        j.girIz = Obj("girIz", ship.transform);
        j.girDer = Obj("girDer", ship.transform);
        foreach (GameObject t in new[] { j.avan, j.avanb, j.avanc, j.reve, j.girIz, j.girDer }) t.SetActive(false);
        j.canon = Obj("canon", ship.transform, 0, 2.5f);
        // The ship fires the shared bullet prefab, handed over as its Rigidbody.
        j.bala = bullet.GetComponent<Rigidbody>();
        j.ad = KeyCode.W;
        j.at = KeyCode.S;
        j.iz = KeyCode.A;
        j.der = KeyCode.D;
        j.disp = KeyCode.Space;
        j.acel = 15;
        j.desa = 1;
        j.velGiro = 150;
        j.desaGiro = 2;
        j.spm = 2000;
        j.spt = 2500;
        j.espera = 0.3f;
        j.dano = 5;
        j.vidaMax = 100;
        j.expMax = 100;
        j.nivel = 1;
        j.dinero = 200;
        Transform hud = Obj("HUD", ui.transform).transform;
        j.death = Anim("death", hud);
        // spNone and spAlm are not set above, so they come from this Fill, which must run before
        // the SetActive calls.
        Fill(j, hud);
        j.spNone.SetActive(false);
        j.spAlm.SetActive(false);
        inv.nombre = materiales;
        inv.precio = precios;
        inv.cantidad = new int[materiales.Length];
        inv.tope = 50;
        Fill(inv, hud);

        GameObject camB = Obj("Camara B", root.transform);
        Bases bases = camB.AddComponent<Bases>();
        camara cam = camB.AddComponent<camara>();
        cam.player = ship.transform;
        cam.tiempo = 0.2f;
        bases.bas = panel.gameObject;
        bases.aVer = man.click;
        bases.vende = Obj("vende", panel);
        bases.compra = Obj("compra", panel);
        bases.objetoS = Label(bases.vende.transform, "objetoS");
        bases.quantityS = Label(bases.vende.transform, "quantityS");
        bases.precioSell = Label(bases.vende.transform, "precioSell");
        bases.objetoB = Label(bases.compra.transform, "objetoB");
        bases.quantityB = Label(bases.compra.transform, "quantityB");
        bases.precioBuy = Label(bases.compra.transform, "precioBuy");
        bases.questP = Label(hud, "questP");
        bases.recom = Label(hud, "recom");
        bases.inventory = inv;
        bases.player = j;
        bases.accion = new[] { "Destruye", "Recolecta" };
        // Seven targets: the first six materials, then naves in place of Chatarra.
        bases.objeto = materiales.Take(6).Append("naves").ToArray();
        // reward and prices are the same array as materiales, not copies.
        bases.reward = bases.prices = materiales;
        bases.upg = new[] { "Vida", "Aceleracion", "Dano", "Carga", "Giro" };
        // One more slot than the five upgrade names.
        bases.upgrade = new int[bases.upg.Length + 1];
        bases.precio = new int[materiales.Length];
        bases.upgA = new int[4];
        bases.upgB = new int[4];
        bases.upgC = new int[4];
        // Fill never touches Text arrays, so these labels, precio 0 to precio 6, are made here.
        bases.precios = Labels(panel, "precio", materiales.Length);
        bases.Upgs = Labels(panel, "upg", 3);
        bases.Prcs = Labels(panel, "prc", 3);
        // Fill comes after vende, compra and the labels so it adds only the missing fields; error
        // is one of them, hidden just after.
        Fill(bases, panel);
        bases.vende.SetActive(false);
        bases.compra.SetActive(false);
        bases.error.SetActive(false);
        // The camera object starts inactive, so Bases and camara do not run until it is switched
        // on.
        camB.SetActive(false);

        Info info = Obj("Inventario", ui.transform).AddComponent<Info>();
        info.inventario = KeyCode.I;
        info.inventory = inv;
        info.inv = Obj("inv", info.transform);
        info.burn = Obj("burn", info.inv.transform);
        Fill(info, info.burn.transform);
        info.burn.SetActive(false);
        inv.namae = Labels(info.inv.transform, "nombre", materiales.Length);
        inv.cant = Labels(info.inv.transform, "cantidad", materiales.Length);

        Character ch = Obj("Personaje", ui.transform).AddComponent<Character>();
        ch.character = KeyCode.C;
        ch.player = j;
        ch.inventory = inv;
        ch.personaje = Obj("personaje", ch.transform);
        Fill(ch, ch.personaje.transform);

        pasuMenu pm = Obj("Pausa", ui.transform).AddComponent<pasuMenu>();
        pm.pausa = KeyCode.Escape;
        pm.pause = Obj("pause", pm.transform);
        pm.pause.SetActive(false);
        Label(ui.transform, "Viaja").text = "Viajando...";

        Transform hangar = Obj("Hangar").transform;
        Transform hcanvas = Obj("Canvas", hangar).transform;
        Nave2 n = hangar.gameObject.AddComponent<Nave2>();
        // Camara A carries the MainCamera tag and sits 10 back on z.
        n.camA = Obj("Camara A", hangar, 0, -10, "MainCamera");
        n.camB = camB;
        n.UI = ui;
        n.nave = ship;
        n.piezasVid = parts[0];
        n.piezasAla = parts[1];
        n.piezasCanon = parts[2];
        n.piezasThr = parts[3];
        n.piezasDet = parts[4];
        n.vidrio = Names(parts[0]);
        n.alas = Names(parts[1]);
        n.canones = Names(parts[2]);
        n.thrusts = Names(parts[3]);
        n.detalles = Names(parts[4]);
        n.cats = categorias;
        n.nombres = new[] { "Casco", "Vidrio", "Propulsor", "Detalles" };
        n.categorias = Enumerable.Range(0, 4).Select(i => Mat(1, 1, 1)).ToArray();
        // Nine colours: red climbs from 0 to 1 in eighths, green falls likewise, blue cycles 0,
        // 0.5, 1; colour 4 is (0.5, 0.5, 0.5) and colour 8 is (1, 0, 1).
        n.colores = Enumerable.Range(0, 9).Select(i => Mat(i / 8f, 1 - i / 8f, (i % 3) / 2f)).ToArray();
        // The presets refer to the same Material objects as colores, so changing one changes both.
        n.cuerps = new[] { n.colores[8], n.colores[7], n.colores[3] };
        n.vids = new[] { n.colores[4], n.colores[0], n.colores[2] };
        n.thrus = new[] { n.colores[8], n.colores[6], n.colores[1] };
        n.dets = n.colores.Take(3).ToArray();
        n.fade = Anim("fade", hcanvas);
        // giro and colors get their components here, before Fill, so Fill leaves them as they are.
        n.giro = Obj("giro", hcanvas).AddComponent<Scrollbar>();
        n.colors = Obj("colors", hcanvas).AddComponent<Image>();
        Fill(n, hcanvas);
        // cat and nombre exist only once Fill has run, so the first labels are set here.
        n.cat.text = categorias[0];
        n.nombre.text = n.nombres[0];
    }

    /// <summary>
    /// nivel indexes sectors: 0 for tierradenadie, 1 to 3 for the numbered sectors, -1 for an
    /// unknown name.
    /// </summary>
    void Sector(int nivel)
    {
        Obj("Sol", null, 150, 150);
        // Spawn zone at the origin, a trigger of radius 12, with the Inicio point at its centre.
        GameObject zona = Obj("Zona", null, 0, 0, "Spawn");
        Collide(zona, 12, true);
        Obj("Inicio", zona.transform, 0, 0, "Inicio");

        // The station sits 30 along z, with a trigger radius of 8.
        GameObject station = Obj("Estacion", null, 0, 30, "Base");
        Collide(station, 8, true);
        BasesMain bm = station.AddComponent<BasesMain>();
        bm.bases = KeyCode.B;
        bm.precio = new int[materiales.Length];
        bm.A = new int[4];
        bm.B = new int[4];
        bm.C = new int[4];

        // Sector 0 has gates to sectors 1, 2 and 3; every other sector has one gate, back to
        // sector 0, placed at the first position, (0, -40).
        int[] destinos = nivel == 0 ? new[] { 1, 2, 3 } : new[] { 0 };
        Vector3[] at = { new Vector3(0, 0, -40), new Vector3(-40, 0, 0), new Vector3(40, 0, 0) };
        for (int i = 0; i < destinos.Length; i++)
        {
            GameObject gate = Obj("Puerta " + sectors[destinos[i]], null, at[i].x, at[i].z, "Puerta");
            Collide(gate, 6, true);
            cambioNivel c = gate.AddComponent<cambioNivel>();
            c.inter = KeyCode.E;
            c.nivelesLoad = sectors;
            c.nivelesDisplay = new[] { "Tierra de nadie", "Sector 1", "Sector 2", "Sector 3" };
            c.nivel = destinos[i];
        }
        // Four markers at the corners: x is -90 for even i and 90 for odd, z is -90 for i 0 and 1
        // and 90 for 2 and 3.
        for (int i = 0; i < 4; i++) Obj("Nada", null, i % 2 * 180 - 90, i / 2 * 180 - 90, "Nada");
        // Two shelters at opposite corners, tagged run.
        Obj("Refugio", null, -110, 110, "run");
        Obj("Refugio", null, 110, -110, "run");

        // Every sector gets the main generator with 16 points at distance 70; sector 0 adds a
        // field of 6 points at 120 with pls set.
        Generator("Generador", 20, 16, 70, false);
        if (nivel == 0) Generator("Campo", 1, 6, 120, true);
    }

    void Generator(string name, float radius, int points, float distance, bool pls)
    {
        GameObject g = Obj(name, null, 0, 0, "Gen");
        Collide(g, radius, true);
        randomGen r = g.AddComponent<randomGen>();
        // Points are spread evenly on a circle, angle i times 6.2832 (about 2π) over points, x
        // from the sine and z from the cosine, so point 0 lies on +z; with 16 points at 70, point
        // 4 is near (70, 0).
        r.spawns = Enumerable.Range(0, points).Select(i => Obj("punto", g.transform,
            distance * (float)System.Math.Sin(i * 6.2832 / points), distance * (float)System.Math.Cos(i * 6.2832 / points)).transform).ToArray();
        r.objetos = objetos;
        r.ID = new int[points];
        r.pls = pls;
    }

    /// <summary>
    /// A new loot prefab on each call, so asteroids and enemies hold separate ones; valor indexes
    /// materiales and cantidad is 4.
    /// </summary>
    GameObject Loot(int valor)
    {
        GameObject g = Prefab("Material", "Loot");
        Loot l = g.AddComponent<Loot>();
        l.partes = new[] { Part("pieza", g.transform, true) };
        l.materiales = mats;
        l.material = true;
        l.valor = valor;
        l.cantidad = 4;
        g.AddComponent<Rigidbody>().drag = 1;
        Collide(g, 1, true);
        return g;
    }

    static GameObject Prefab(string name, string tag = "Untagged")
    {
        GameObject g = Obj(name, null, 0, 0, tag);
        g.isPrefab = true;
        return g;
    }

    /// <summary>
    /// Objects lie on the XZ plane at y 0; x and z are offsets from the parent, or world positions
    /// without one. The default tag Untagged keeps them out of Show's list.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, float x = 0, float z = 0, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, 0, z);
        return g;
    }

    static GameObject Part(string name, Transform parent, bool active)
    {
        GameObject g = Obj(name, parent);
        g.AddComponent<MeshRenderer>();
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Names count from 1, as ala 1 and ala 2, and every part starts inactive.
    /// </summary>
    static GameObject[] Parts(Transform parent, string name, int n) =>
        Enumerable.Range(0, n).Select(i => Part(name + " " + (i + 1), parent, false)).ToArray();

    static string[] Names(GameObject[] parts) => parts.Select(p => p.name).ToArray();

    static void Collide(GameObject g, float radius, bool trigger)
    {
        Collider c = g.AddComponent<Collider>();
        c.radius = radius;
        c.isTrigger = trigger;
    }

    static GameObject Anim(string name, Transform parent)
    {
        GameObject g = Obj(name, parent);
        g.AddComponent<Animation>();
        return g;
    }

    static Material Mat(float r, float g, float b) => new Material { color = new Color(r, g, b) };

    static Text Label(Transform parent, string name) => Obj(name, parent).AddComponent<Text>();

    /// <summary>
    /// Names count from 0, precio 0 onwards, unlike Parts.
    /// </summary>
    static Text[] Labels(Transform parent, string name, int n) =>
        Enumerable.Range(0, n).Select(i => Label(parent, name + " " + i)).ToArray();

    /// <summary>Creates, as a child named after the field, each Text, Image and GameObject that the component leaves empty.</summary>
    static void Fill(Component c, Transform parent)
    {
        // Only public fields matched by exact type are filled, so a Text array or a field of
        // another type is left alone, and a field already set is kept; call it after the fields
        // set by hand.
        foreach (FieldInfo f in c.GetType().GetFields())
            if (f.GetValue(c) == null && (f.FieldType == typeof(GameObject) || f.FieldType == typeof(Text) || f.FieldType == typeof(Image)))
            {
                GameObject g = Obj(f.Name, parent);
                // A GameObject field gets the new child itself; a Text or Image field gets a
                // component added to it.
                f.SetValue(c, f.FieldType == typeof(GameObject) ? g : g.AddComponent(f.FieldType));
            }
    }
}
