/*
 * Each test loads a scene through Play, drives it with held or pressed keys and stretches of
 * frames, then reads labels, component fields, live untagged objects and the list of played
 * sounds. Thresholds in time are checked by running to just before and just after them. All tests
 * share one static engine and run in turn, so Play's constructor and Load reset the time scale,
 * the quit flag, the keys and the played list between them.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each part of the game a player meets, in the order of play.</summary>
public class Jobs : Play
{
    [Fact]
    public void IntroGivesWayToTheMenuAfter8_5Seconds()
    {
        Load("Intro");
        // Running 8.4 s and then 0.2 s more places the checks 0.1 s either side of 8.5 s. The
        // cursor should be hidden before the switch and shown after it.
        Run(8.4f);
        Assert.Equal("Intro", Engine.scene);
        Assert.False(Cursor.visible);
        Run(0.2f);
        Assert.Equal("Menu", Engine.scene);
        Assert.True(Cursor.visible);
    }

    [Fact]
    public void MenuShowsTheHighScoreAndItsButtonsWork()
    {
        // The score is saved before the menu loads, so the label can only have been filled from
        // PlayerPrefs.
        PlayerPrefs.SetInt("HighScore", 420);
        Load("Menu");
        Run(0.1f);
        var menu = Find<MenuPanel>();
        Assert.Equal("HighScore: 420", menu.highscoreText.text);
        menu.HowToPlay();
        Assert.True(menu.howToPlay.activeSelf);
        menu.Back();
        Assert.False(menu.howToPlay.activeSelf);
        menu.Options();
        Assert.True(menu.optionsPanel.activeSelf);
        menu.OptionsBack();
        Assert.False(menu.optionsPanel.activeSelf);
        // RestartScene is expected to lead to the game scene once frames run. QuitGame is seen
        // only through Engine.quit, which Play's constructor clears before each test.
        menu.RestartScene();
        Run(0.1f);
        Assert.Equal("SampleScene", Engine.scene);
        menu.QuitGame();
        Assert.True(Engine.quit);
    }

    [Fact]
    public void VolumeSliderSetsTheMixerInDecibelsAndIsKept()
    {
        Load("Menu");
        // A slider value of 0.1 is expected to give -20 dB, which matches 20 × log10(0.1). The
        // value is also saved under Music.
        Find<Options>().slider.value = 0.1f;
        Scenes.mixer.GetFloat("volume", out var volume);
        Assert.Equal(-20, volume, 3);
        Assert.Equal(0.1f, PlayerPrefs.GetFloat("Music"));
        // The mixer is set back to 0 before the reload. Reading -20 afterwards therefore means the
        // menu reapplied the saved Music value on load.
        Scenes.mixer.SetFloat("volume", 0);
        Load("Menu");
        Scenes.mixer.GetFloat("volume", out volume);
        Assert.Equal(-20, volume, 3);
        Assert.Equal(0.1f, Find<Options>().slider.value);
        // At 0, where log10 has no finite value, the mixer is expected to sit at -80 dB.
        Find<Options>().slider.value = 0;
        Scenes.mixer.GetFloat("volume", out volume);
        Assert.Equal(-80, volume, 3);

        // A first launch, with no saved volume, plays the music at full volume.
        ((System.Collections.IDictionary)typeof(PlayerPrefs).GetField("values", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Remove("Music");
        // With the key removed, 0 dB is expected, the same level a slider at 1 gives, since 20 ×
        // log10(1) = 0.
        Load("Menu");
        Scenes.mixer.GetFloat("volume", out volume);
        Assert.Equal(0, volume, 3);
    }

    [Fact]
    public void PlayerMovesTurnsAndStaysInView()
    {
        Game();
        Engine.Hold(KeyCode.D);
        Engine.Hold(KeyCode.W);
        Run(0.5f);
        Engine.Release(KeyCode.D);
        Engine.Release(KeyCode.W);
        Assert.InRange(Player.position.x, 1.6f, 1.9f);
        Assert.InRange(Player.position.y, 1.6f, 1.9f);
        // The reload bar is expected to follow the player at exactly one unit above, to three
        // decimal places.
        Assert.Equal(Player.position.y + 1, Find<PlayerMovement>().reloadBar.transform.position.y, 3);

        // A stays held to the end of the test. A tenth of a second of fire after turning left
        // should give a bullet moving toward negative x.
        Engine.Hold(KeyCode.A);
        Engine.Hold(KeyCode.Mouse0);
        Run(0.1f);
        Engine.Release(KeyCode.Mouse0);
        Assert.True(Find<Bullet>().rigidBody.velocity.x < 0);
        Run(3);
        // The left bound is -(16/9 × 5 - 0.5), about -8.389. After three seconds with A held, the
        // player must sit on that bound, not past it.
        Assert.Equal(-(16 / 9f * 5 - 0.5f), Player.position.x, 3);
    }

    [Fact]
    public void GunsFireAtTheirRateReloadAndTheShotgunFiresThreePellets()
    {
        var waves = Game();
        var pistol = Find<Pistol>();
        var ammo = Find<GameManager>().ammoText;
        Engine.Hold(KeyCode.Mouse0);
        // The trigger is held from the start. The ammo count is 14 of 15 at 1.2 s and 13 at 1.3 s,
        // so the second shot lands between them and two PistolShot sounds have played.
        Run(1.2f);
        Assert.Equal("Ammo: 14", ammo.text);
        Run(0.1f);
        Assert.Equal("Ammo: 13", ammo.text);
        Assert.Equal(2, Played("PistolShot"));
        FireUntilEmpty(pistol);
        // After the magazine empties, one more tenth of a second with the trigger held should show
        // Reloading... and give exactly one empty click.
        Run(0.1f);
        Engine.Release(KeyCode.Mouse0);
        Assert.Equal("Reloading...", ammo.text);
        Assert.Equal(1, Played("EmptyMagazine"));
        // The reload is timed from here: the bar is expected half full, within 0.02, after 1.65 s,
        // and the magazine back at 15 after 1.8 s more.
        Run(1.65f);
        Assert.Equal(0.5f, pistol.reloadBar.fillAmount, 0.02f);
        Run(1.8f);
        Assert.Equal("Ammo: 15", ammo.text);

        var shotgun = Arm<Shotgun>(waves);
        // Press steps one frame, and then one held frame and one released frame follow. Three
        // pellets are live together while the shotgun's count drops by one, from 8 to 7.
        Press(KeyCode.Mouse0);
        Engine.Hold(KeyCode.Mouse0);
        Engine.Step(1 / 60f);
        Engine.Release(KeyCode.Mouse0);
        Engine.Step(1 / 60f);
        Assert.Equal(3, Untagged<Bullet>().Length);
        Assert.Equal(7, shotgun.currentBullets);
    }

    [Fact]
    public void BulletsHitAndAKillScoresAndLeavesAParticle()
    {
        Game();
        var worm = Spawn<Worm>(1, 3, 0);
        Engine.Hold(KeyCode.Mouse0);
        // Half a second of held fire should land exactly one hit, leaving the worm at 25, with no
        // bullet still alive. One more second kills it for 100 points.
        Run(0.5f);
        Assert.Equal(25, worm.health);
        Assert.Equal(1, Played("EnemyHit"));
        Assert.Empty(Untagged<Bullet>());
        Run(1);
        Assert.False(worm);
        Assert.Equal("Score: 100", Find<GameManager>().scoreText.text);
        // The kill leaves a single particle, which must be gone within the next 5.1 seconds.
        Assert.Single(Untagged<ParticleDelete>());
        Engine.Release(KeyCode.Mouse0);
        Run(5.1f);
        Assert.Empty(Untagged<ParticleDelete>());
    }

    [Fact]
    public void KnifeWaitsForItsCooldownAndTheBombHurtsOnlyWithinItsReach()
    {
        Game();
        // One press of E throws one untagged bullet. A second press 4 s later throws nothing,
        // because the knife is still waiting, so only one KnifeThrow sound is heard.
        Press(KeyCode.E);
        Assert.Single(Untagged<Bullet>());
        Run(4);
        Press(KeyCode.E);
        Assert.Empty(Untagged<Bullet>());
        Assert.Equal(1, Played("KnifeThrow"));

        var near = Spawn<Walker>(0, 7, 0);
        var far = Spawn<Walker>(0, -5, 0);
        // The walker at x = 7 is expected to be hit and the one at x = -5 not, so the reach is not
        // a circle about the origin.
        Press(KeyCode.Q);
        Run(1.4f);
        // The blast lands between 1.4 and 1.7 s after Q and takes the near walker from 150 to 50,
        // a single 100-point hit.
        Assert.Equal(150, near.health);
        Run(0.3f);
        Assert.Equal(50, near.health);
        Assert.Equal(150, far.health);
        Assert.Equal(1, Played("BombExplosion"));

        // At 20 frames a second, several physics steps share a frame: still one hit.
        Game();
        near = Spawn<Walker>(0, 7, 0);
        Press(KeyCode.Q);
        // Forty frames of 1/20 s make 2 s, which is past the 1.7 s by which the blast has landed.
        // Health of 50 again means exactly one hit.
        for (int frame = 0; frame < 40; frame++) Engine.Step(1 / 20f);
        Assert.Equal(50, near.health);
    }

    [Fact]
    public void EnemiesChaseAndFaceThePlayerAndPushApart()
    {
        Game();
        var left = Spawn<Enemies>(2, -4, 0);
        var right = Spawn<Enemies>(2, 4, 0);
        var a = Spawn<Worm>(1, 3, 4);
        var b = Spawn<Worm>(1, 3, 4.1f);
        Run(0.5f);
        // In 0.5 s the left enemy should move from -4 to between -3 and -2.5. A positive
        // localScale.x on the left enemy and a negative one on the right show each sprite flipped
        // to face inward.
        Assert.InRange(left.transform.position.x, -3, -2.5f);
        Assert.True(left.transform.localScale.x > 0);
        Assert.True(right.transform.localScale.x < 0);
        // The two worms start 0.1 apart and must end more than 0.15 apart, so they push each other
        // away.
        Assert.True(Vector2.Distance(a.transform.position, b.transform.position) > 0.15f);
    }

    [Fact]
    public void WormSprintsFrom5To7_5Seconds()
    {
        Game();
        var worm = Spawn<Worm>(1, -8, 4);
        // Each edge of the sprint is checked 0.1 s either side: speed 1 at 4.9 s, 3 at 5.1 s and
        // 7.4 s, and 1 again at 7.6 s.
        Run(4.9f);
        Assert.Equal(1, worm.movementSpeed);
        Run(0.2f);
        Assert.Equal(3, worm.movementSpeed);
        Run(2.3f);
        Assert.Equal(3, worm.movementSpeed);
        Run(0.2f);
        Assert.Equal(1, worm.movementSpeed);
    }

    [Fact]
    public void WalkerFiresFourProjectilesAt10SecondsAndOneCostsAHeart()
    {
        Game();
        Spawn<Walker>(0, -16, 0);
        var health = Find<PlayerHealth>();
        // No projectile exists at 9.9 s and four exist at 10.1 s. By then one has cost a heart, so
        // health is 2 of 3 and the last heart sprite is empty.
        Run(9.9f);
        Assert.Empty(Untagged<WalkerProjectile>());
        Run(0.2f);
        Assert.Equal(4, Untagged<WalkerProjectile>().Length);
        Assert.Equal(2, health.health);
        Assert.Equal(health.emptyHearth, health.healthSprites[2].sprite);
    }

    [Fact]
    public void BomberStopsExplodesAndHurtsThePlayer()
    {
        Game();
        var bomber = Spawn<Bomber>(3, 3, 0);
        // Starting at x = 3, the bomber should stop between 0.9 and 1 within 1.2 s with canExplode
        // set, then hold still for 0.2 s. It should be gone 1.5 s later after an explosion that
        // costs at least one heart.
        Run(1.2f);
        var stop = bomber.transform.position.x;
        Assert.True(bomber.canExplode);
        Assert.InRange(stop, 0.9f, 1);
        Run(0.2f);
        Assert.Equal(stop, bomber.transform.position.x);
        Run(1.5f);
        Assert.False(bomber);
        Assert.True(Find<PlayerHealth>().health < 3);
        Assert.True(Played("BombExplosion") > 0);

        // A bomber's touch costs two hearts, and both show empty.
        Game();
        Spawn<Bomber>(3, 0.5f, 0);
        Run(0.1f);
        var health = Find<PlayerHealth>();
        Assert.Equal(1, health.health);
        // Health falls from 3 to 1, and the sprites read full, empty, empty, so hearts empty from
        // the last index down.
        Assert.Equal(new[] { health.fullHearth, health.emptyHearth, health.emptyHearth }, health.healthSprites.Select(h => h.sprite));
    }

    [Fact]
    public void TouchCostsAHeartThenGivesAShortGraceAndZeroRemovesThePlayer()
    {
        Game();
        Spawn<Worm>(1, 1.5f, 0);
        var health = Find<PlayerHealth>();
        // A worm 1.5 units away costs one heart within 0.9 s. At that moment both the player's
        // sprite and the pistol's sprite read alpha 0.
        Run(0.9f);
        Assert.Equal(2, health.health);
        Assert.Equal(health.emptyHearth, health.healthSprites[2].sprite);
        Assert.Equal(0, health.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(0, Find<Pistol>().GetComponent<SpriteRenderer>().color.a);
        // Another 1.2 s of contact costs nothing more. After 4 s further the component tests
        // false, as a destroyed Object does in the stub.
        Run(1.2f);
        Assert.Equal(2, health.health);
        Run(4);
        Assert.False(health);
        // The field is still readable after destruction because the C# object remains; only the
        // stub's bool and == treat it as gone.
        Assert.Equal(0, health.health);
    }

    [Fact]
    public void DeathOpensTheRestartPanelAndKeepsTheHigherScore()
    {
        // The saved 50 is beaten by the 100 points from the worm kill and should be replaced. The
        // plain enemy spawned 2 units away then ends the run.
        PlayerPrefs.SetInt("HighScore", 50);
        Game();
        Spawn<Worm>(1, 3, 0);
        Engine.Hold(KeyCode.Mouse0);
        Run(2);
        Engine.Release(KeyCode.Mouse0);
        Spawn<Enemies>(2, 2, 0);
        Run(2);
        Assert.True(Find<GameManager>().restartPanel.activeSelf);
        Assert.True(Cursor.visible);
        Assert.Equal(100, PlayerPrefs.GetInt("HighScore"));

        // A saved 500 beats a run that scores nothing, so it must stay as it is.
        PlayerPrefs.SetInt("HighScore", 500);
        Game();
        Spawn<Enemies>(2, 2, 0);
        Run(2);
        Assert.True(Find<GameManager>().restartPanel.activeSelf);
        Assert.Equal(500, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void EscapePausesAndThePauseButtonsWork()
    {
        Game();
        var enemy = Spawn<Enemies>(2, 4, 0);
        var game = Find<GameManager>();
        Run(0.1f);
        // Press steps one frame with Escape down. With timeScale at 0, the enemy's x must not
        // change over a full second of frames.
        Press(KeyCode.Escape);
        Assert.Equal(0, Time.timeScale);
        Assert.True(game.pausePanel.activeSelf);
        Assert.True(Cursor.visible);
        var x = enemy.transform.position.x;
        Run(1);
        Assert.Equal(x, enemy.transform.position.x);
        game.Options();
        Assert.True(game.optionsPanel.activeSelf && !game.pausePanel.activeSelf);
        game.OptionsBack();
        Assert.True(!game.optionsPanel.activeSelf && game.pausePanel.activeSelf);
        // Unpausing sets timeScale back to 1 and the enemy moves again, to an x below where it
        // froze.
        game.UnpauseButton();
        Run(0.1f);
        Assert.Equal(1, Time.timeScale);
        Assert.False(game.pausePanel.activeSelf);
        Assert.True(enemy.transform.position.x < x);

        // A restart gives a new GameManager. Escape pauses the new scene, and after one frame the
        // menu must be loaded with timeScale back at 1 and the quit flag set.
        game.RestartScene();
        Run(0.1f);
        Assert.NotSame(game, Find<GameManager>());
        Press(KeyCode.Escape);
        Find<GameManager>().QuitToMenu();
        Find<GameManager>().QuitGame();
        Engine.Step(1 / 60f);
        Assert.Equal("Menu", Engine.scene);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Engine.quit);
    }

    [Fact]
    public void WavesCountDownSpawnSwitchGunsRefillHealthAndLoop()
    {
        var waves = Game(true);
        var health = Find<PlayerHealth>();
        Run(1);
        // The countdown reads 3 at 1 s. By 5.5 s the first wave's full count is live and
        // WeaponChange has played once; by 8.5 s the label is hidden and nextWave is still 0.
        Assert.Equal("Wave spawning in: 3", waves.waveText.text);
        Run(4.5f);
        Assert.Equal(waves.waves[0].count, Enemies.Length);
        Assert.Equal(1, Played("WeaponChange"));
        Run(3);
        Assert.False(waves.waveText.enabled);
        Assert.Equal(0, waves.nextWave);

        while (waves.nextWave < 3) ClearWave(waves);
        // After three waves the label is back, and 6 s later the second weapon has replaced the
        // first with a second WeaponChange.
        Assert.True(waves.waveText.enabled);
        Run(6);
        Assert.True(waves.weapons[1].activeSelf && !waves.weapons[0].activeSelf);
        Assert.Equal(2, Played("WeaponChange"));
        // A heart is taken before the next wave is cleared; 6 s after that wave, health should be
        // back at 3.
        health.takeDamage(1);
        ClearWave(waves);
        Run(6);
        Assert.Equal(3, health.health);

        // Starting last at -1 makes the first pass always run. The loop stops when nextWave fails
        // to rise, which means it has wrapped to 0 or ClearWave gave up without advancing it.
        for (int last = -1; waves.nextWave > last;)
        {
            last = waves.nextWave;
            ClearWave(waves);
        }
        Assert.Equal(0, waves.nextWave);
        Run(6);
        Assert.True(waves.weapons[0].activeSelf && !waves.weapons[3].activeSelf);
    }

    /// <summary>Hits every enemy of the wave dead as it comes, until the next wave is up.</summary>
    static void ClearWave(WaveManager waves)
    {
        // The cap of 3600 frames of 1/60 s is 60 s, so a wave that never advances cannot hold the
        // test forever.
        for (int wave = waves.nextWave, frame = 0; wave == waves.nextWave && frame < 3600; frame++)
        {
            // Enemies are listed before the step and hit after it. The Where skips any destroyed
            // during the step, using the stub's bool test.
            var alive = Enemies;
            Engine.Step(1 / 60f);
            foreach (var enemy in alive.Where(e => e)) enemy.takeDamage(enemy.health);
        }
    }

    [Fact]
    public void EachSoundPlaysThroughItsOwnSource()
    {
        Game();
        var audio = Find<AudioManager>();
        audio.Play("ShotgunShot");
        audio.Play("Walker");
        // Two sounds are paired in order with Engine.played; each must have gone out through that
        // sound's own source with its clip, volume and pitch. The last assert needs both entries
        // and requires the two sources to differ.
        foreach (var (sound, source) in new[] { "ShotgunShot", "Walker" }.Select(n => audio.sounds.First(s => s.name == n)).Zip(Engine.played))
        {
            Assert.Same(sound.source, source);
            Assert.Same(sound.clip, source.clip);
            Assert.Equal((sound.volume, sound.pitch), (source.volume, source.pitch));
        }
        Assert.NotSame(Engine.played[0], Engine.played[1]);
    }
}
