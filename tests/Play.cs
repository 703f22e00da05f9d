using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the host program's own scenes and drives them through input and frames.</summary>
public abstract class Play
{
    static Play() => Scenes.Register();

    protected Play()
    {
        Time.timeScale = 1;
        Engine.quit = false;
        foreach (var key in Enum.GetValues<KeyCode>()) Engine.Release(key);
    }

    protected static void Load(string scene)
    {
        Engine.Load(scene);
        Engine.played.Clear();
    }

    /// <summary>The game scene with the wave spawner switched off, so that only a test's own enemies come.</summary>
    protected static WaveManager Game(bool waves = false)
    {
        Load("SampleScene");
        var manager = Find<WaveManager>();
        manager.enabled = waves;
        return manager;
    }

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    protected static void Run(float seconds) => Engine.Run(seconds);

    protected static void Press(KeyCode key)
    {
        Engine.Press(key);
        Engine.Step(1 / 60f);
    }

    protected static int Played(string sound) => Engine.played.Count(s => s.clip.name == sound);

    protected static Enemies[] Enemies => GameObject.FindGameObjectsWithTag("Enemy").Select(e => e.GetComponent<Enemies>()).ToArray();

    /// <summary>Live objects with a T: bullets, projectiles and particles carry no tag.</summary>
    protected static T[] Untagged<T>() => GameObject.FindGameObjectsWithTag("Untagged").Select(g => g.GetComponent<T>()).Where(c => c != null).ToArray();

    /// <summary>A clone of the scene's enemy template: 0 walker, 1 worm, 2 plain, 3 bomber.</summary>
    protected static T Spawn<T>(int kind, float x, float y) where T : Enemies
        => Object.Instantiate(Find<WaveManager>().waves[0].enemies[kind], new Vector3(x, y, 0), Quaternion.identity).GetComponent<T>();

    /// <summary>Switches the player's gun as the WaveManager does.</summary>
    protected static T Arm<T>(WaveManager waves) where T : Guns
    {
        foreach (var gun in waves.weapons) gun.SetActive(gun.GetComponent<T>() != null);
        return waves.weapons.Select(g => g.GetComponent<T>()).First(g => g != null);
    }

    /// <summary>Holds the trigger until the gun's magazine is empty; the trigger stays held.</summary>
    protected static void FireUntilEmpty(Guns gun)
    {
        Engine.Hold(KeyCode.Mouse0);
        while (gun.currentBullets > 0) Engine.Step(1 / 60f);
    }

    protected static Transform Player => Find<PlayerMovement>().transform;
}
