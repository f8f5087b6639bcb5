/*
 * Checks three engine behaviours in small hand-built scenes: Pool cloning prefabs into its slots,
 * AutoDisable hiding an object a set time after it is enabled, and DiskRotation halting its wheel
 * while an AMP touches the disk. Each test calls Kit.NewRun, builds its objects inside Host.Build,
 * then moves time on with Host.RunFrames or RunSeconds and asserts between the steps.
 */
using UnityEngine;
using Xunit;

public class EngineTests
{
    [Fact]
    public void PoolStartFillsItsSlotsWithLiveClonesOfPrefabsWithChildren()
    {
        // The prefab carries a ParticleSystem and one child with AutoDisable, so each clone must
        // bring both along to pass the checks below.
        Kit.NewRun();
        Pool pool = null; GameObject fx = null;
        Host.Build(() =>
        {
            fx = Kit.Make("EUFX");
            fx.AddComponent<ParticleSystem>();
            Kit.Make("Spark", fx.transform).AddComponent<AutoDisable>();
            Host.MarkPrefab(fx);
            pool = Kit.Add<Pool>("Pool");
            // One prefab serves all three pool lists, sized 3, 1 and 2; only the EUFXs slots are
            // checked.
            pool.OriginalEUFX = pool.OriginalPlantsTriggerFX = pool.OriginalBonusDisplayFX = fx;
            pool.EUFXs = new GameObject[3]; pool.PlantsTriggerFX = new GameObject[1]; pool.BonusDisplayFX = new GameObject[2];
        });
        Host.RunFrames(1);
        // Each slot must hold its own live copy, never the prefab itself, with the child carried
        // over.
        Assert.All(pool.EUFXs, c => { Assert.NotSame(fx, c); Assert.True(c.activeInHierarchy); Assert.Equal(1, c.transform.childCount); });
        Assert.NotNull(pool.EUFXs[0].transform.GetChild(0).GetComponent<AutoDisable>());
        Assert.NotSame(pool.EUFXs[0], pool.EUFXs[1]);
    }

    [Fact]
    public void AutoDisableHidesItsObjectThreeSecondsAfterItIsEnabled()
    {
        Kit.NewRun();
        AutoDisable fx = null;
        Host.Build(() => fx = Kit.Add<AutoDisable>("FX"));
        // Just under 3 s after the first enable the object is still shown, and 0.2 s later it is
        // hidden.
        Host.RunSeconds(2.9f);
        Assert.True(fx.gameObject.activeSelf);
        Host.RunSeconds(0.2f);
        Assert.False(fx.gameObject.activeSelf);
        // Enabling it again restarts the count, so it again lasts just under 3 s from this point
        // rather than from the first enable.
        fx.gameObject.SetActive(true);
        Host.RunSeconds(2.9f);
        Assert.True(fx.gameObject.activeSelf);
        Host.RunSeconds(0.2f);
        Assert.False(fx.gameObject.activeSelf);
    }

    [Fact]
    public void DiskRotationStopsUnderAnAmpAndSpinsAgainAfterAmpTime()
    {
        Kit.NewRun();
        DiskRotation disk = null; GameObject amp = null;
        Host.Build(() =>
        {
            disk = Kit.Add<DiskRotation>("Disk");
            disk.gameObject.AddComponent<CircleCollider2D>();
            // The wheel's kinematic body takes no gravity, so its angle changes only through the
            // disk's spin.
            disk.Speed = 2;
            disk.Wheel = Kit.Make("Wheel", disk.transform);
            disk.Wheel.AddComponent<Rigidbody2D>().isKinematic = true;
            disk.AMPs = Kit.Make("AMPs", disk.transform);
            Kit.Make("Spark", disk.AMPs.transform);
            amp = Kit.Make("Amp"); amp.tag = "AMP"; amp.AddComponent<CircleCollider2D>();
        });
        var wheel = disk.Wheel.GetComponent<Rigidbody2D>();
        Host.RunFrames(10);
        Assert.NotEqual(0, wheel.rotation);
        // The AMP-tagged collider touching the disk turns on its first amp effect at once, before
        // any frame runs.
        Host.TriggerEnter(disk.gameObject, amp);
        Assert.True(disk.Fx_AMP[0].activeSelf);
        // A frame passes before the reference angle is read, so the stop is in force when it is
        // taken.
        Host.RunFrames(1);
        float spun = wheel.rotation;
        Host.RunSeconds(3.8f);
        // Equal to three decimals: the wheel has not turned at all in the 3.8 s that followed.
        Assert.Equal(spun, wheel.rotation, 3);
        // By 4.1 s after the hit the amp effect has gone off and the wheel turns again.
        Host.RunSeconds(0.3f);
        Assert.False(disk.Fx_AMP[0].activeSelf);
        Assert.NotEqual(spun, wheel.rotation);
    }
}
