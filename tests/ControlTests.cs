/*
 * Xunit tests that build small scenes, start them with Begin, then drive them with wheel, key and
 * click input between frames or timed runs. They check the time scale and fixed step, the pause
 * panel and button, how walkers and the camera move, jumping, and logged text. Each test makes its
 * own objects, so no state is shared between tests except through the statics such as Time that
 * the scripts set.
 */
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>Time scale, pause panel, movement and the debug key.</summary>
public class ControlTests : World
{
    [Fact]
    public void WheelStepsTimeScaleWithinItsRangeAndQuitRestoresIt()
    {
        GameObject go = Scene.Make("TimeScale");
        TextMeshProUGUI text = go.AddComponent<TextMeshProUGUI>();
        go.AddComponent<AdjustTimeScale>();
        Begin();

        Host.Axis("Mouse ScrollWheel", -0.1f);
        Host.Frame();
        // One wheel step of -0.1 takes the scale from 1 to 0.9, and the fixed step is expected to
        // follow it: 0.02 × 0.9 = 0.018, with the label showing the new scale.
        Assert.Equal(0.9f, Time.timeScale, 4);
        Assert.Equal(0.018f, Time.fixedDeltaTime, 4);
        Assert.Equal("Time Scale : 0.9", text.text);

        // Twelve more steps would reach 0.9 − 1.2 = −0.3, so the range check expects the scale to
        // stop at a floor between 0.1 and 0.2 rather than go negative.
        for (int i = 0; i < 12; i++)
        {
            Host.Axis("Mouse ScrollWheel", -0.1f);
            Host.Frame();
        }
        Assert.InRange(Time.timeScale, 0.099f, 0.201f);
        // At the floor too, the fixed step must stay tied to the scale by the same 0.02 factor.
        Assert.Equal(0.02f * Time.timeScale, Time.fixedDeltaTime, 5);

        // Quit sends OnApplicationQuit to every behaviour and raises quitting; after it both
        // values are expected back at their defaults, 1 and 0.02.
        Application.Quit();
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.02f, Time.fixedDeltaTime);
    }

    [Fact]
    public void WheelUpStopsAtOne()
    {
        Scene.Make("TimeScale").AddComponent<AdjustTimeScale>();
        Begin();
        // A step upward from 1 must not go past 1, the top of the range.
        Host.Axis("Mouse ScrollWheel", 0.1f);
        Host.Frame();
        Assert.Equal(1f, Time.timeScale, 4);
    }

    [Fact]
    public void PauseButtonsAndEscapeFlipThePanelAndTheButton()
    {
        GameObject panel = Scene.Make("PauseUI", active: false);
        GameObject button = Scene.Make("PauseButton");
        GameObject holder = Scene.Make("Scripts");
        var pause = SceneBuilder.Add<Pausebuttonscript>(holder, "pauseUI", panel, "pausebutton", button);
        var back = SceneBuilder.Add<Returnscript>(holder, "pauseUI", panel, "pausebutton", button);
        SceneBuilder.Add<Pausescript>(holder, "pauseUI", panel, "pausebutton", button);
        UIcontrol stageUI = Scene.Make("StageUI").AddComponent<UIcontrol>();
        Begin();

        // Both objects flip together on each action, so panel and button are always checked as a
        // pair: the pause button shows the panel and hides itself, return undoes both, and Escape
        // over one frame pauses again.
        pause.OnClick();
        Assert.True(panel.activeSelf);
        Assert.False(button.activeSelf);
        back.OnClick();
        Assert.False(panel.activeSelf);
        Assert.True(button.activeSelf);
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.True(panel.activeSelf);
        Assert.False(button.activeSelf);

        // OnClickNanido hides the stage UI's own object, and Activestage shows it again.
        stageUI.OnClickNanido();
        Assert.False(stageUI.gameObject.activeSelf);
        stageUI.Activestage();
        Assert.True(stageUI.gameObject.activeSelf);
    }

    [Fact]
    public void WasdMovesInLocalAxesAndTheCameraFollowsAandD()
    {
        GameObject walker = Scene.Make("Walker");
        walker.AddComponent<Playercontroller>();
        GameObject camera = Scene.Make("Camera");
        camera.AddComponent<CameraMovement>();
        Begin();

        // With W and D held for a second, each axis reaches 5. The camera's 0.1 × 50 matches 0.1
        // per step over the 50 fixed steps of 0.02 s in that second.
        Host.Hold(KeyCode.W);
        Host.Hold(KeyCode.D);
        Host.RunSeconds(1);
        Host.Release(KeyCode.W);
        Assert.Equal(5f, walker.transform.position.z, 3);
        Assert.Equal(5f, walker.transform.position.x, 3);
        Assert.Equal(0.1f * 50, camera.transform.position.x, 3);

        // D is still held, so with A added the walker's x stays at 5 and so does the camera:
        // opposite keys are expected to cancel.
        Host.Hold(KeyCode.A);
        Host.RunSeconds(1);
        Assert.Equal(5f, walker.transform.position.x, 3);
        Assert.Equal(5f, camera.transform.position.x, 3);
    }

    [Fact]
    public void PlayerControlWalksAndTurnsByKeyNames()
    {
        GameObject walker = Scene.Make("Walker");
        // Fields are set by name before Begin, so Start already sees speed 2 and rotateSpeed 90.
        SceneBuilder.Add<PlayerControl>(walker, "speed", 2f, "rotateSpeed", 90f);
        Begin();

        Host.Hold(KeyCode.W);
        Host.RunSeconds(1);
        Host.Release(KeyCode.W);
        Assert.Equal(2f, walker.transform.position.z, 3);

        // One second at 90 degrees a second turns forward from +z to +x.
        Host.Hold(KeyCode.D);
        Host.RunSeconds(1);
        Host.Release(KeyCode.D);
        Assert.Equal(1f, walker.transform.forward.x, 2);

        // S walks backwards along the new forward, taking x from 0 to −2 at speed 2.
        Host.Hold(KeyCode.S);
        Host.RunSeconds(1);
        Assert.Equal(-2f, walker.transform.position.x, 2);
    }

    [Fact]
    public void PlayerControlDefaultsToSpeedOne()
    {
        GameObject walker = Scene.Make("Walker");
        walker.AddComponent<PlayerControl>();
        Begin();
        Host.Hold(KeyCode.W);
        Host.RunSeconds(1);
        // With no speed given, one second of W moves exactly one unit.
        Assert.Equal(1f, walker.transform.position.z, 3);
    }

    [Fact]
    public void SpaceMakesPlayerControlJumpAndLandAgain()
    {
        // The jumper must first settle at y 1 on the ground; Space then has to lift it above 1.1
        // within 0.2 s, and gravity bring it back to 1 within 2 more seconds.
        Box("Ground", "Untagged", 0, 0, width: 5);
        GameObject jumper = Box("Jumper", "Player", 0, 1, body: true);
        jumper.GetComponent<Rigidbody>().useGravity = true;
        SceneBuilder.Add<PlayerControl>(jumper, "jumpPower", 150f);
        Begin();
        Host.RunFrames(5);
        Assert.Equal(1f, jumper.transform.position.y, 2);

        Host.Press(KeyCode.Space);
        Host.RunSeconds(0.2f);
        Assert.True(jumper.transform.position.y > 1.1f);
        Host.RunSeconds(2);
        Assert.Equal(1f, jumper.transform.position.y, 2);
    }

    [Fact]
    public void SpaceLogsHelloWorld()
    {
        Scene.Make("Debug").AddComponent<telsario_DebugLogScript>();
        Begin();
        // Nothing is written before Space; after one press exactly one HelloWorld line appears
        // over three frames, so the message comes from the press, not from holding.
        Assert.Equal("", Logged(() => Host.RunFrames(3)));
        Host.Press(KeyCode.Space);
        Assert.Equal("HelloWorld\n", Logged(() => Host.RunFrames(3)));
    }
}
