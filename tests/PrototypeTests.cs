/*
 * Xunit tests for a belt conveyor, its trigger switches, a rider on a belt, a gun and a warp
 * point. Belt builds the shared conveyor: a 9-wide box turned 90 degrees about y with an Animator,
 * set to move forward at speeds from 1 to 3 in steps of 1, with a body resting on it at y 1. Tests
 * then press keys, or send bullets or a player box into triggers, and check positions, the belt's
 * flags, its speed field and what is left alive.
 */
using UnityEngine;
using Xunit;

/// <summary>Belt conveyor, shooting and the warp point.</summary>
public class PrototypeTests : World
{
    private BeltControlScript Belt(out GameObject load)
    {
        GameObject belt = Box("Belt", "Belt", 0, 0, width: 9);
        // Turning 90 degrees about y points the belt's forward along world +x, which is why the
        // tests measure the load's x.
        belt.transform.rotation = Quaternion.Euler(0, 90, 0);
        belt.AddComponent<Animator>();
        var control = SceneBuilder.Add<BeltControlScript>(belt, "minSpeed", 1f, "maxSpeed", 3f, "varianceSpeed", 1f, "isMove", true, "isFront", true);
        belt.AddComponent<BeltArrowAnimationScript>();
        load = Box("Load", "Untagged", 0, 1, body: true);
        return control;
    }

    [Fact]
    public void BeltCarriesWhatLiesOnItAndTheKeysChangeIt()
    {
        BeltControlScript belt = Belt(out GameObject load);
        Begin();
        Host.RunSeconds(1);
        // Moving forward at speed 1, the load covers about one unit in a second, and the
        // Animator's isMove shows the belt is running.
        Assert.InRange(load.transform.position.x, 0.9f, 1.05f);
        Assert.True(belt.GetComponent<Animator>().GetBool("isMove"));

        // Right reverses the belt and Up raises its speed from 1 to 2, so in one second the load
        // goes from about 1 back to about −1.
        Host.Press(KeyCode.RightArrow);
        Host.Frame();
        Host.Press(KeyCode.UpArrow);
        Host.RunSeconds(1);
        Assert.InRange(load.transform.position.x, -1.1f, -0.8f);
        Assert.False(belt.GetComponent<Animator>().GetBool("isFront"));

        // Further presses go from 2 to 3, then past maxSpeed back to minSpeed, 1.
        Host.Press(KeyCode.UpArrow);
        Host.Frame();
        Assert.Equal(3f, SceneBuilder.Get<float>(belt, "speed"));
        Host.Press(KeyCode.UpArrow);
        Host.Frame();
        Assert.Equal(1f, SceneBuilder.Get<float>(belt, "speed"));
    }

    [Fact]
    public void BeltThatIsOffMovesNothing()
    {
        BeltControlScript belt = Belt(out GameObject load);
        Begin();
        // Down switches the belt off; after two frames to settle, the load's x must not change at
        // all.
        Host.Press(KeyCode.DownArrow);
        Host.RunFrames(2);
        float x = load.transform.position.x;
        Host.RunSeconds(1);
        Assert.False(belt.isMove);
        Assert.Equal(x, load.transform.position.x);
    }

    [Fact]
    public void BeltSwitchesActWhenABulletOrThePlayerEnters()
    {
        BeltControlScript belt = Belt(out _);
        // Each switch sits on its own bullet. One frame removes all three bullets and flips
        // direction, turns movement off and steps speed from 1 to 2; b == null holds once an
        // object is destroyed.
        GameObject dir = Box("Dir", "Untagged", 10, 0, trigger: true);
        GameObject onOff = Box("OnOff", "Untagged", 20, 0, trigger: true);
        GameObject speed = Box("Speed", "Untagged", 30, 0, trigger: true);
        SceneBuilder.Add<BeltDirScript>(dir, "beltConveyor", belt.gameObject);
        SceneBuilder.Add<BeltOnOffScript>(onOff, "beltConveyor", belt.gameObject);
        SceneBuilder.Add<BeltSpeedScript>(speed, "beltConveyor", belt.gameObject);
        GameObject[] bullets = { Box("Bullet", "Bullet", 10, 0, true, true), Box("Bullet", "Bullet", 20, 0, true, true), Box("Bullet", "Bullet", 30, 0, true, true) };
        Begin();
        Host.Frame();
        Assert.All(bullets, b => Assert.True(b == null));
        Assert.False(belt.isFront);
        Assert.False(belt.isMove);
        Assert.Equal(2f, SceneBuilder.Get<float>(belt, "speed"));

        // A player entering the direction switch flips isFront back, so players trigger switches
        // as bullets do.
        Box("Player", "Player", 10, 0, body: true).SetActive(true);
        Host.Frame();
        Assert.True(belt.isFront);
    }

    [Fact]
    public void BeltDestroysBulletsThatEnterIt()
    {
        Belt(out _);
        // A bullet placed inside the belt's box is destroyed on the first frame.
        GameObject bullet = Box("Bullet", "Bullet", 3, 0, true, true);
        Begin();
        Host.Frame();
        Assert.True(bullet == null);
    }

    [Fact]
    public void RiderFollowsTheLastSwitchWhileOnABeltAndIgnoresARepeat()
    {
        GameObject rider = Box("Rider", "Untagged", 0, 0, body: true);
        var ride = SceneBuilder.Add<Beltcontroll>(rider, "beltpower", 2f);
        Box("Front", "FrontSwitch", 0, 0, trigger: true);
        GameObject belt = Box("Belt", "Belt", 0, 0, trigger: true, width: 3);
        // Output is captured so "Switch front" lines can be counted: exactly one in 0.5 s while
        // the rider stays on the switch, so a repeated touch is ignored.
        string log = Logged(() =>
        {
            Begin();
            Host.RunSeconds(0.5f);
        });
        Assert.Equal(1, log.Split("Switch front").Length - 1);
        Assert.True(ride.isBelt && ride.isfrontSwitch);
        // At beltpower 2, half a second moves the rider about one unit along z, the front
        // direction.
        Assert.InRange(rider.transform.position.z, 0.9f, 1.1f);

        // A back switch made active, with the rider moved up into it, replaces the front switch.
        Box("Back", "BackSwitch", 0, 1, trigger: true).SetActive(true);
        rider.transform.position = new Vector3(0, 0.5f, 0);
        Host.Frame();
        Assert.True(ride.isbackSwitch && !ride.isfrontSwitch);

        // Turning the belt off must clear isBelt and stop the rider; five frames show the position
        // held.
        belt.SetActive(false);
        Host.Frame();
        Vector3 at = rider.transform.position;
        Host.RunFrames(5);
        Assert.False(ride.isBelt);
        Assert.Equal(at, rider.transform.position);
    }

    [Fact]
    public void ClickShootsABulletThatFlipsTheSwitchAndVanishesAfterThreeSeconds()
    {
        // The prefab is a trigger box with a body and the Bullet tag, so fired copies can be found
        // by that tag.
        GameObject prefab = Host.Prefab(Box("Bullet", "Bullet", 0, 0, trigger: true, body: true));
        GameObject weapon = Scene.Make("Weapon");
        SceneBuilder.Add<GunTestScript>(Scene.Make("Gun"), "bulletPrefab", prefab, "weapon", weapon, "shotPower", 200f);
        GameObject light = Scene.Make("Light");
        GameObject target = Box("Switch", "Untagged", 0, 0, trigger: true);
        target.transform.position = new Vector3(0, 0, 3);
        SceneBuilder.Add<Switch>(target, "lightObj", light);
        Begin();
        Assert.True(light.activeSelf);

        // A click fires along z at shotPower 200. Within a second the bullet passes z 2 and
        // reaches the switch at z 3, which hides the light; 3.1 s after the shot the bullet is
        // gone.
        Host.Click(0, Vector3.zero);
        Host.RunSeconds(1);
        GameObject bullet = GameObject.FindGameObjectWithTag("Bullet");
        Assert.True(bullet.transform.position.z > 2);
        Assert.False(light.activeSelf);
        Host.RunSeconds(2.1f);
        Assert.True(bullet == null);
    }

    [Fact]
    public void WarpPointMovesTheFirstPlayerOnly()
    {
        GameObject point = Scene.Make("WarpPoint2", "Untagged", 10, 0);
        SceneBuilder.Add<Warp>(Box("Warp", "Untagged", 0, 0), "WarpPoint2", point.transform);
        Box("Ground", "Untagged", 10, 0);
        // A crate touches the warp first; the player, falling onto it later, is still moved.
        Box("Crate", "Untagged", -0.6f, 1, body: true).GetComponent<Rigidbody>().useGravity = true;
        // The player falls onto the warp and is expected at exactly (10, 1, 0), on the point's x.
        GameObject player = Box("Player", "Player", 0.6f, 1.5f, body: true);
        player.GetComponent<Rigidbody>().useGravity = true;
        Begin();
        Host.RunSeconds(0.5f);
        Assert.Equal(new Vector3(10, 1, 0), player.transform.position);

        // A second drop onto the warp leaves x at 0.6, so only the first player touch moves
        // anyone.
        player.transform.position = new Vector3(0.6f, 1.2f, 0);
        Host.RunSeconds(0.5f);
        Assert.Equal(0.6f, player.transform.position.x);
    }
}
