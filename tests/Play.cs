// What the tests share: a fresh game played through the example's commands, and lookups of what
// its scenes hold.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    /// <summary>A fresh engine in the main menu, seeded.</summary>
    public static void Menu(int seed = 1) => Game.Start(seed);

    /// <summary>From the menu through the hangar and the launch to sector 0.</summary>
    public static void Launch(int seed = 1)
    {
        Menu(seed);
        Do("click mainMenu.NG", "wait 1", "click Nave2.jugar", "wait 2");
    }

    public static void Do(params string[] commands)
    {
        foreach (string c in commands) Game.Do(c);
    }

    public static T Get<T>() => Engine.sceneObjects.Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);

    public static T[] All<T>() => Engine.sceneObjects.Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();

    public static Jugador Ship => GameObject.Find("Jugador").GetComponent<Jugador>();
    public static Inventario Hold => GameObject.Find("Jugador").GetComponent<Inventario>();

    /// <summary>Sets the ship where a player would fly it.</summary>
    public static void Place(float x, float z, float heading = 0)
    {
        Ship.transform.position = new Vector3(x, 0, z);
        Ship.transform.rotation = Quaternion.Euler(0, heading, 0);
    }
}
