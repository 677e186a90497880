using UnityEngine;
using Xunit;

/// <summary>J16 effects.</summary>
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
        Assert.Equal(100f, body.maxAngularVelocity);

        Host.Hold(KeyCode.UpArrow);
        Host.RunSeconds(1);
        Assert.InRange(material.GetFloat("_MotionAmount"), 0.09f, 0.11f);
        Host.RunSeconds(2);
        Assert.Equal(0.25f, material.GetFloat("_MotionAmount"));

        Host.Release(KeyCode.UpArrow);
        Host.Hold(KeyCode.DownArrow);
        Host.RunSeconds(6);
        Assert.Equal(-0.25f, material.GetFloat("_MotionAmount"));
    }
}
