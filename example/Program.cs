// The host program: loads "Intro" on the engine stand-in, then plays the game from commands typed one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

Scenes.Register();
Engine.Load("Intro");
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    var command = words.FirstOrDefault();
    var argument = words.Length == 2 ? words[1] : null;
    if (command == null) continue;
    if (command == "wait" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
    {
        Engine.Run(seconds);
        Console.WriteLine(Report());
    }
    else if (command is "hold" or "release" or "press" && Enum.TryParse<KeyCode>(argument, out var key) && char.IsLetter(argument[0]))
    {
        if (command == "hold") Engine.Hold(key);
        else if (command == "release") Engine.Release(key);
        else Engine.Press(key);
    }
    else if (command == "click" && Handler() is { } handler && handler.GetType().GetMethod(argument ?? "", Type.EmptyTypes) is { } button)
    {
        button.Invoke(handler, null);
    }
    else if (command == "volume" && float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out var volume)
        && UnityEngine.Object.FindObjectOfType<Options>() is Options options && options)
    {
        options.slider.value = volume;
    }
    else
    {
        Console.WriteLine($"not understood here: {line.Trim()}");
    }
}

// The current scene's button handler.
static MonoBehaviour Handler() => Engine.scene == "Menu"
    ? UnityEngine.Object.FindObjectOfType<MenuPanel>()
    : UnityEngine.Object.FindObjectOfType<GameManager>();

// One line of what the screen shows, and the sounds played since the last report.
static string Report()
{
    var parts = new System.Collections.Generic.List<string> { $"[{Engine.scene}]" };
    var menu = UnityEngine.Object.FindObjectOfType<MenuPanel>();
    var game = UnityEngine.Object.FindObjectOfType<GameManager>();
    if (menu)
    {
        parts.Add(menu.highscoreText.text);
        parts.Add(Panels(("how to play", menu.howToPlay), ("options", menu.optionsPanel)));
    }
    if (game)
    {
        var health = game.playerHealth;
        var waves = UnityEngine.Object.FindObjectOfType<WaveManager>();
        var gun = waves.weapons.FirstOrDefault(g => g.activeSelf);
        parts.Add(game.scoreText.text);
        parts.Add("hearts " + string.Concat(health.healthSprites.Select(h => h.sprite == health.fullHearth ? "#" : "-")));
        if (waves.waveText.enabled) parts.Add(waves.waveText.text);
        if (gun) parts.Add($"{gun.name}: {game.ammoText.text}");
        parts.Add(health ? $"player at {Position(health.transform)}, health {health.health}" : $"player removed, health {health.health}");
        var enemies = GameObject.FindGameObjectsWithTag("Enemy").Select(e => e.GetComponent<Enemies>())
            .Select(e => $"{e.GetType().Name} {e.health} at {Position(e.transform)}");
        parts.Add("enemies: " + (enemies.Any() ? string.Join(", ", enemies) : "none"));
        parts.Add(Panels(("restart", game.restartPanel), ("pause", game.pausePanel), ("options", game.optionsPanel)));
        parts.Add("time scale " + Time.timeScale);
    }
    if (Engine.played.Count > 0) parts.Add("sounds: " + string.Join(" ", Engine.played.Select(s => s.clip.name)));
    Engine.played.Clear();
    return string.Join(" | ", parts.Where(p => p != ""));
}

static string Panels(params (string name, GameObject panel)[] panels)
{
    var open = panels.Where(p => p.panel.activeSelf).Select(p => p.name).ToArray();
    return open.Length == 0 ? "" : "open: " + string.Join(", ", open);
}

static string Position(Transform t) => FormattableString.Invariant($"({t.position.x:0.0}, {t.position.y:0.0})");
