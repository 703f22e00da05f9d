/*
 * Checks gun rules through the Play helpers. It reads each gun's magazine from the ammo label
 * after switching guns, and times the shotgun's reload with runs just short of and just past five
 * seconds. It compares every live bullet's damage with the gun that fired it, then confirms the
 * shared bullet template kept its own value. It also counts empty clicks over a fixed stretch of
 * frames.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the guns rest on: each gun's own magazine and reload, the damage its bullets carry, the empty click.</summary>
public class GunFaults : Play
{
    [Fact]
    public void EachGunStartsWithItsOwnMagazineAndTheShotgunsFirstReloadTakes5Seconds()
    {
        var waves = Game();
        var ammo = Find<GameManager>().ammoText;
        Arm<Mp5>(waves);
        // The label is read only after a tenth of a second of frames has run with the new gun
        // active.
        Run(0.1f);
        Assert.Equal("Ammo: 25", ammo.text);
        Arm<Ak47>(waves);
        Run(0.1f);
        Assert.Equal("Ammo: 30", ammo.text);
        var shotgun = Arm<Shotgun>(waves);
        Run(0.1f);
        Assert.Equal("Ammo: 8", ammo.text);

        FireUntilEmpty(shotgun);
        Engine.Release(KeyCode.Mouse0);
        // The 4.9 and 0.2 second runs bracket five seconds after the trigger is released. The
        // magazine is expected still at 0 at 4.9 s and full again at 5.1 s.
        Run(4.9f);
        Assert.Equal(0, shotgun.currentBullets);
        Run(0.2f);
        Assert.Equal(8, shotgun.currentBullets);
    }

    [Fact]
    public void EveryBulletCarriesTheDamageOfTheGunThatFiredIt()
    {
        var waves = Game();
        // The template is the first gun's bullet prefab. Its damage is noted here so the last
        // assert can show that firing every gun left it unchanged.
        var template = waves.weapons[0].GetComponent<Guns>().bulletPrefab.GetComponent<Bullet>();
        int templateDamage = template.damage;
        foreach (var gun in waves.weapons.Select(g => g.GetComponent<Guns>()))
        {
            gun.gameObject.SetActive(true);
            Engine.Hold(KeyCode.Mouse0);
            Engine.Step(1 / 60f);
            Engine.Release(KeyCode.Mouse0);
            // Assert.All checks every live untagged bullet. A bullet from an earlier gun still
            // alive would therefore be judged against the current gun's damage; the 3.6 second run
            // between guns gives such bullets time to go.
            Assert.All(Untagged<Bullet>(), bullet => Assert.Equal(gun.damage, bullet.damage));
            gun.gameObject.SetActive(false);
            Run(3.6f);
        }
        Assert.Equal(templateDamage, template.damage);
    }

    [Fact]
    public void AnEmptyShotgunClicksOnceEvery0_15Seconds()
    {
        var shotgun = Arm<Shotgun>(Game());
        FireUntilEmpty(shotgun);
        // The list is cleared once the magazine is empty, so only clicks from the next 0.6 s
        // count. That stretch is 0.6 / 0.15 = 4 periods, and the range 3 to 4 allows for where the
        // first click falls against the frame steps.
        Engine.played.Clear();
        Run(0.6f);
        Assert.InRange(Played("EmptyMagazine"), 3, 4);
    }
}
