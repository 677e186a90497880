/*
 * Xunit tests for effect scripts. Each test puts materials, renderers, particle systems or
 * animators into a scene, runs time forward, and reads back the floats, colours, bools, positions
 * and active states the scripts wrote. Material floats are read by property name, so a check
 * passes only when a script writes the same name. Painted gives an object a renderer holding its
 * own material, so a test can inspect what a script wrote to it.
 */
using UnityEngine;
using Xunit;

/// <summary>Effects.</summary>
public class EffectTests : World
{
    [Fact]
    public void WheelTurnsArrowKeysIntoTorqueAndMotionAmount()
    {
        GameObject wheel = Scene.Make("Wheel");
        Rigidbody body = wheel.AddComponent<Rigidbody>();
        body.useGravity = false;
        var material = new Material("Motion");
        Renderer renderer = Scene.Make("Motion").AddComponent<Renderer>();
        renderer.material = material;
        SceneBuilder.Add<ExampleWheelController>(wheel, "acceleration", 10f, "motionVectorRenderer", renderer);
        Begin();
        // Begin must already have raised the body's angular velocity cap to 100.
        Assert.Equal(100f, body.maxAngularVelocity);

        Host.Hold(KeyCode.UpArrow);
        Host.RunSeconds(1);
        // One second of Up gives about 0.1, and two more seconds reach exactly 0.25, so the amount
        // grows with time and is held at a limit.
        Assert.InRange(material.GetFloat("_MotionAmount"), 0.09f, 0.11f);
        Host.RunSeconds(2);
        Assert.Equal(0.25f, material.GetFloat("_MotionAmount"));

        Host.Release(KeyCode.UpArrow);
        Host.Hold(KeyCode.DownArrow);
        // Six seconds of Down are enough to swing it through zero down to the opposite limit,
        // −0.25.
        Host.RunSeconds(6);
        Assert.Equal(-0.25f, material.GetFloat("_MotionAmount"));
    }

    /// <summary>
    /// The returned material is the one the renderer hands out, so later reads see the script's
    /// writes.
    /// </summary>
    private Material Painted(GameObject go)
    {
        var material = new Material(go.name);
        go.AddComponent<Renderer>().material = material;
        return material;
    }

    [Fact]
    public void GlitchCyclesItsStrengthAndScanline()
    {
        GameObject screen = Scene.Make("Screen");
        Material material = Painted(screen);
        screen.AddComponent<Glitch>();
        Begin();
        // Exact values at set times show a timed cycle: at 0.3 s strength 0.05 and scanline 0.5,
        // at 0.6 s scanline back to 0, and at 1.1 s strength 0.03.
        Assert.Equal(0f, material.GetFloat("_GlitchStrength"));
        Host.RunSeconds(0.3f);
        Assert.Equal(0.05f, material.GetFloat("_GlitchStrength"));
        Assert.Equal(0.5f, material.GetFloat("_ScanlineOffset"));
        Host.RunSeconds(0.3f);
        Assert.Equal(0f, material.GetFloat("_ScanlineOffset"));
        Host.RunSeconds(0.5f);
        Assert.Equal(0.03f, material.GetFloat("_GlitchStrength"));
    }

    [Fact]
    public void KeysFlipMaterialFlagsAndSetTriggers()
    {
        var material = new Material("Screen");
        GameObject go = Scene.Make("Toggles");
        go.AddComponent<ToggleDistortion>().mat = material;
        go.AddComponent<ToggleNoise>().mat = material;
        Animator animator = go.AddComponent<Animator>();
        go.AddComponent<animationController>().anim = animator;
        Begin();
        // F and 2 in one frame turn distortion on (1), turn noise off (0) and set the inverse
        // trigger. A second F with R and 1 reverses both flags and sets the forward trigger, which
        // GetBool can read because the Animator stores triggers as bools.
        Host.Press(KeyCode.F);
        Host.Press(KeyCode.Alpha2);
        Host.Frame();
        Assert.Equal(1f, material.GetFloat("_Enabledistortion"));
        Assert.Equal(0f, material.GetFloat("_Sharpennoise"));
        Assert.True(animator.GetBool("activateTransition_inv"));
        Assert.False(animator.GetBool("activateTransition"));
        Host.Press(KeyCode.F);
        Host.Press(KeyCode.R);
        Host.Press(KeyCode.Alpha1);
        Host.Frame();
        Assert.Equal(0f, material.GetFloat("_Enabledistortion"));
        Assert.Equal(1f, material.GetFloat("_Sharpennoise"));
        Assert.True(animator.GetBool("activateTransition"));
    }

    [Fact]
    public void WarpEffectsPulseRiseAndSpawnAfterAClick()
    {
        ParticleSystem green = Scene.Make("Green").AddComponent<ParticleSystem>();
        green.gameObject.AddComponent<WarpLineGreenFlash>();
        ParticleSystem orange = Scene.Make("Orange").AddComponent<ParticleSystem>();
        orange.gameObject.AddComponent<WarpLineOrangeFlash>();
        GameObject rising = Scene.Make("Rising");
        rising.AddComponent<WarpUp>();
        GameObject prefab = Host.Prefab(new GameObject("Warp") { tag = "Warp" });
        SceneBuilder.Add<WarpGeneration>(Scene.Make("Spawner"), "warpPrefab", prefab, "rate", 0.1f);
        Begin();
        // After 24 frames both flashes show their peak colours with alpha 100/255; after 49 the
        // green alpha is 0 and the riser has reached y 0.5.
        Host.RunFrames(24);
        Assert.Equal(new Color(0, 1, 165 / 255f, 100 / 255f), green.startColor);
        Assert.Equal(new Color(1, 162 / 255f, 0, 100 / 255f), orange.startColor);
        Host.RunFrames(25);
        Assert.Equal(0f, green.startColor.a);
        Assert.Equal(0.5f, rising.transform.position.y, 3);
        // No warp exists before a click. With rate 0.1, half a second after the click gives 4 to 5
        // tagged copies, a second later the count is the same, and 0.6 s after that none remain.
        Assert.Empty(GameObject.FindGameObjectsWithTag("Warp"));

        Host.Click(0, Vector3.zero);
        Host.RunSeconds(0.5f);
        Assert.InRange(GameObject.FindGameObjectsWithTag("Warp").Length, 4, 5);
        Host.RunSeconds(1);
        Assert.InRange(GameObject.FindGameObjectsWithTag("Warp").Length, 4, 5);
        Host.RunSeconds(0.6f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("Warp"));
    }

    [Fact]
    public void ObjectsRotateOrbitAndHide()
    {
        GameObject spinner = Scene.Make("Spinner");
        // Spinning at 90 degrees a second about y only, forward turns from +z to +x; the check
        // runs at 0.98 s and compares to three places.
        SceneBuilder.Add<AutoRotate>(spinner, "Speed", 90f, "RotateOnX", false, "RotateOnZ", false);
        GameObject center = Scene.Make("Center");
        Transform moon = Scene.Make("Moon").transform;
        SceneBuilder.Add<Orbit>(moon.gameObject, "orbitObject", center.transform, "orbitSize", 2f, "orbitOffset", 1f);
        GameObject gif = Scene.Make("Gif");
        gif.AddComponent<GifSetActive>();
        Begin();
        // GifSetActive is expected to hide its own object as soon as the scene begins.
        Assert.False(gif.activeSelf);
        Host.RunSeconds(0.98f);
        Assert.Equal(1f, spinner.transform.forward.x, 3);
        Host.RunSeconds(1);
        // The moon ends orbitSize 2 out along x and orbitOffset 1 up in y, and its forward, (−2,
        // −1, 0) normalized, points back at the centre at the origin.
        Assert.True(moon.position == new Vector3(2, 1, 0));
        Assert.True(moon.forward == new Vector3(-2, -1, 0).normalized);
    }

    [Fact]
    public void DissolveStepsTheTransparentRatio()
    {
        GameObject model = Scene.Make("WarpModel");
        // The renderer sits on a child of the object that holds the controller, so the controller
        // must reach it through the children.
        var mesh = Scene.Make("Mesh", parent: model.transform).AddComponent<SkinnedMeshRenderer>();
        mesh.material = new Material("Dissolve");
        PlayerDissolveController dissolve = model.AddComponent<PlayerDissolveController>();
        Begin();
        // The ratio starts at −1 and reaches 0.9 after 1.2 s. DissolveCorou(0) sets it to 1 at
        // once, and 1.2 s later it is −0.9, so with 0 the run goes downward.
        Assert.Equal(-1f, mesh.material.GetFloat("_Transparent_Ratio"));
        Host.RunSeconds(1.2f);
        Assert.Equal(0.9f, mesh.material.GetFloat("_Transparent_Ratio"), 4);

        dissolve.StartCoroutine(dissolve.DissolveCorou(0));
        Assert.Equal(1f, mesh.material.GetFloat("_Transparent_Ratio"));
        Host.RunSeconds(1.2f);
        Assert.Equal(-0.9f, mesh.material.GetFloat("_Transparent_Ratio"), 4);
    }
}
