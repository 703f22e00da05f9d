// The host's part of starting the game, done in the engine by its scene files: each builder lays out
// one scene in code on the engine stand-in, as the editor would have. Art and sound are blank placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>The game's one mixer, an asset that outlives the scenes.</summary>
    public static readonly AudioMixer mixer = new AudioMixer { name = "Mixer" };

    static readonly (string name, float volume, float pitch)[] sounds =
    {
        ("PistolShot", 0.6f, 1f), ("SMGShot", 0.5f, 1f), ("RifleShot", 0.6f, 0.9f), ("ShotgunShot", 0.7f, 0.8f),
        ("EmptyMagazine", 0.4f, 1f), ("EnemyHit", 0.5f, 1f), ("PlayerHurt", 0.8f, 1f), ("KnifeThrow", 0.5f, 1f),
        ("BombExplosion", 0.9f, 0.7f), ("WeaponChange", 0.6f, 1f), ("Walker", 0.5f, 0.6f),
    };

    public static void Register()
    {
        Engine.AddScene("Intro", IntroScene);
        Engine.AddScene("Menu", MenuScene);
        Engine.AddScene("SampleScene", SampleScene);
    }

    public static void IntroScene() => Make("Intro").AddComponent<Intro>();

    public static void MenuScene()
    {
        var menu = Make("Canvas").AddComponent<MenuPanel>();
        menu.howToPlay = Hidden("HowToPlayPanel");
        menu.optionsPanel = Hidden("OptionsPanel");
        menu.highscoreText = Make("HighScoreText").AddComponent<Text>();
        AddOptions(menu.optionsPanel);
    }

    public static void SampleScene()
    {
        var camera = Make("Main Camera").AddComponent<Camera>();
        var scoreText = Make("ScoreText").AddComponent<Text>();
        var ammoText = Make("AmmoText").AddComponent<Text>();
        var waveText = Make("WaveText").AddComponent<Text>();
        var reloadCanvas = Make("ReloadBarCanvas").AddComponent<Canvas>();
        var reloadBar = Make("ReloadBar", reloadCanvas.transform).AddComponent<Image>();
        var fullHeart = new Sprite { name = "FullHeart" };
        var hearts = Enumerable.Range(1, 3).Select(i => Make("Heart" + i).AddComponent<Image>()).ToArray();
        foreach (var heart in hearts) heart.sprite = fullHeart;
        var restartPanel = Hidden("RestartPanel");
        var pausePanel = Hidden("PausePanel");
        var optionsPanel = Hidden("OptionsPanel");
        AddOptions(optionsPanel);

        // Templates: inactive objects that the scripts clone, as prefabs.
        var particle = Hidden("DieParticle");
        particle.AddComponent<ParticleDelete>();
        var explosion = Hidden("Explosion");
        explosion.AddComponent<ParticleDelete>();
        var bullet = Shot<Bullet>("Bullet", 0.2f);
        bullet.bulletForce = 15;
        var knife = Shot<Bullet>("Knife", 0.4f);
        knife.bulletForce = 10;
        knife.damage = 100;
        var projectile = Shot<WalkerProjectile>("WalkerProjectile", 0.3f);
        projectile.bulletForce = 4;
        var bomb = Shot<BombThrow>("Bomb", 3);
        bomb.gameObject.AddComponent<SpriteRenderer>();
        bomb.timeToExplode = 1.5f;
        bomb.throwForce = 3;
        bomb.damage = 100;
        bomb.explosion = explosion;

        var walker = Enemy<Walker>("Walker", particle);
        walker.projectilePrefab = projectile.gameObject;
        walker.shootPoints = new[] { (0f, 0.5f, 90f), (0f, -0.5f, -90f), (-0.5f, 0f, 180f), (0.5f, 0f, 0f) }
            .Select(p => Point(walker.transform, p.Item1, p.Item2, p.Item3)).ToArray();
        var worm = Enemy<Worm>("Worm", particle);
        var plain = Enemy<Enemies>("Enemy", particle);
        var bomber = Enemy<Bomber>("Bomber", particle);
        Box(bomber.gameObject, 3, true);
        bomber.explosionDamage = 1;
        bomber.timeToExplode = 1.5f;
        bomber.explosion = explosion;

        var player = Make("Player");
        player.tag = "Player";
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Rigidbody2D>();
        Box(player, 0.8f, false);
        player.AddComponent<Animator>();
        var movement = player.AddComponent<PlayerMovement>();
        movement.movementSpeed = 5;
        movement.reloadBar = reloadCanvas;
        movement.offset = new Vector3(0, 1, 0);
        var gunPoint = Make("GunPoint", player.transform, 0.3f);
        var health = player.AddComponent<PlayerHealth>();
        health.health = 3;
        health.healthSprites = hearts;
        health.fullHearth = fullHeart;
        health.emptyHearth = new Sprite { name = "EmptyHeart" };
        health.gunPoint = gunPoint.transform;
        player.AddComponent<Boundaries>().MainCamera = camera;
        var throwables = player.AddComponent<Throwables>();
        throwables.throwables = new[] { knife.gameObject, bomb.gameObject };
        throwables.throwPoint = Make("ThrowPoint", player.transform, 0.5f).transform;
        throwables.cooldownKnife = 15;
        throwables.cooldownBomb = 60;
        throwables.currentCooldownKnife = 15;
        throwables.currentCooldownBomb = 60;
        throwables.knifeUI = Make("KnifeIcon").AddComponent<Image>();
        throwables.bombUI = Make("BombIcon").AddComponent<Image>();

        var manager = Make("GameManager").AddComponent<GameManager>();
        manager.gameObject.tag = "GameManager";
        manager.scoreText = scoreText;
        manager.ammoText = ammoText;
        manager.restartPanel = restartPanel;
        manager.pausePanel = pausePanel;
        manager.optionsPanel = optionsPanel;
        manager.playerHealth = health;

        var pistol = Gun<Pistol>(gunPoint, bullet, reloadBar, manager);
        pistol.ammoText = ammoText;
        var mp5 = Gun<Mp5>(gunPoint, bullet, reloadBar, manager);
        mp5.ammoText = ammoText;
        var ak47 = Gun<Ak47>(gunPoint, bullet, reloadBar, manager);
        ak47.ammoText = ammoText;
        var shotgun = Gun<Shotgun>(gunPoint, bullet, reloadBar, manager);
        shotgun.ammoText = ammoText;
        shotgun.shootPoints = new[] { Point(shotgun.transform, 0.2f, 0, 15), shotgun.shootPoint, Point(shotgun.transform, 0.2f, 0, -15) };
        var guns = new Guns[] { pistol, mp5, ak47, shotgun };
        foreach (var gun in guns.Skip(1)) gun.gameObject.SetActive(false);

        var waves = Make("WaveManager").AddComponent<WaveManager>();
        var kinds = new[] { walker.transform, worm.transform, plain.transform, bomber.transform };
        waves.waves = Enumerable.Range(0, 12)
            .Select(i => new WaveManager.Wave { name = "Wave " + (i + 1), enemies = kinds, count = 1 + i / 2, rate = 1 }).ToArray();
        waves.spawnPoints = new[] { (-8f, 0f), (8f, 0f), (-8f, 3.5f), (8f, 3.5f), (-8f, -3.5f), (8f, -3.5f) }
            .Select(p => Make("SpawnPoint", null, p.Item1, p.Item2).transform).ToArray();
        waves.weapons = guns.Select(gun => gun.gameObject).ToArray();
        waves.playerHealth = health;
        waves.waveText = waveText;

        var audio = Make("AudioManager").AddComponent<AudioManager>();
        audio.mixer = mixer;
        audio.sounds = sounds.Select(s => new Sound { name = s.name, clip = new AudioClip { name = s.name }, volume = s.volume, pitch = s.pitch }).ToArray();
    }

    static void AddOptions(GameObject panel)
    {
        var options = Make("Options").AddComponent<Options>();
        options.audioMixer = mixer;
        options.slider = Make("VolumeSlider", panel.transform).AddComponent<Slider>();
        options.slider.onValueChanged = options.SetVolume;
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent);
        g.transform.position = (parent ? parent.position : new Vector3()) + new Vector3(x, y, 0);
        return g;
    }

    /// <summary>An inactive object: a closed panel, or a template that the scripts clone.</summary>
    static GameObject Hidden(string name)
    {
        var g = Make(name);
        g.SetActive(false);
        return g;
    }

    static Transform Point(Transform parent, float x, float y, float angle)
    {
        var point = Make("ShootPoint", parent, x, y).transform;
        point.Rotate(0, 0, angle);
        return point;
    }

    static void Box(GameObject g, float size, bool trigger)
    {
        var box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(size, size);
        box.isTrigger = trigger;
    }

    static T Shot<T>(string name, float size) where T : Component, new()
    {
        var g = Hidden(name);
        g.AddComponent<Rigidbody2D>();
        Box(g, size, true);
        return g.AddComponent<T>();
    }

    static T Enemy<T>(string name, GameObject particle) where T : Enemies, new()
    {
        var g = Hidden(name);
        g.tag = "Enemy";
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<Rigidbody2D>();
        Box(g, 0.8f, false);
        g.AddComponent<AiSeparation>().spaceBetween = 1;
        var enemy = g.AddComponent<T>();
        enemy.dieParticle = particle;
        return enemy;
    }

    static T Gun<T>(GameObject gunPoint, Bullet bullet, Image reloadBar, GameManager manager) where T : Guns, new()
    {
        var g = Make(typeof(T).Name, gunPoint.transform);
        g.AddComponent<SpriteRenderer>();
        var gun = g.AddComponent<T>();
        gun.shootPoint = Make("ShootPoint", g.transform, 0.2f).transform;
        gun.bulletPrefab = bullet.gameObject;
        gun.reloadBar = reloadBar;
        gun.gameManager = manager;
        return gun;
    }
}
