/*
 * Runs scenarios on the stage that Stage.Build assembles; xUnit builds a new instance per test, so
 * each test gets a fresh stage from the constructor. Most tests pick rules through the green and
 * orange panels, call Run to activate any added objects and press stop, then step the host clock.
 * They assert on the player's position, its speed fields, the BGM AISAC levels and the last SE
 * cue. The helpers read private fields by name through SceneBuilder.Get, so the strings passed
 * must match the components' field names.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>A run, the rules, warps, previews, speed and reset on the stage that example/ builds.</summary>
public class StageTests : World
{
    private readonly Stage stage;

    public StageTests()
    {
        stage = Stage.Build();
    }

    /// <summary>
    /// The player's horizontal speed, read from its private speed field. It goes negative once a
    /// wall has turned the player.
    /// </summary>
    private float Speed => SceneBuilder.Get<float>(stage.Player, "speed");

    private Vector3 PlayerAt => stage.Player.transform.position;

    /// <summary>
    /// The two AISAC controls mark the run state: (0, 1) while stopped and (1, 0) while running, as
    /// the start and limit tests expect.
    /// </summary>
    private float Aisac(int control) => Stage.BgmPlayer(stage.CueSheet).GetAisac("AisacControl_0" + control);

    private string Se => Stage.SePlayer(stage.CueSheet).Cue;

    // Something that the test adds to the stage, as its scene file would hold it.
    private GameObject Add(string name, string tag, float x, float y, bool trigger)
    {
        GameObject go = stage.Builder.Make(name, tag, x, y);
        SceneBuilder.Box(go, 1, 1, trigger);
        return go;
    }

    // The first fixed step, before the start switch is touched, moves the player one step.
    private void AssertAtStart()
    {
        // y stays at 3 because the body remains kinematic until the run starts, as the first test
        // asserts.
        Assert.InRange(PlayerAt.x, 0f, 0.11f);
        Assert.Equal(3f, PlayerAt.y);
    }

    private void Run(float seconds)
    {
        stage.Builder.Activate();
        // Two frames pass after the added objects are activated; then one press of Stop starts the
        // run.
        Host.RunFrames(2);
        stage.Stop.OnClick();
        Host.RunSeconds(seconds);
    }

    [Fact]
    public void StageStartsStoppedAndStartRunsIt()
    {
        // Half a second while stopped changes nothing: the player holds at its start with a
        // kinematic body.
        Host.RunSeconds(0.5f);
        Assert.True(stage.Stop.isStop);
        Assert.Equal((0f, 1f), (Aisac(0), Aisac(1)));
        AssertAtStart();
        Assert.True(stage.Player.GetComponent<Rigidbody>().isKinematic);

        stage.Stop.OnClick();
        // After the second press the stage is expected to be running, with the player on the
        // ground at y = 1 and between 1 and 3 units to the right.
        Host.RunSeconds(1.5f);
        stage.Stop.OnClick();
        Assert.False(stage.Stop.isStop);
        Assert.Equal((1f, 0f), (Aisac(0), Aisac(1)));
        Assert.Equal(1f, PlayerAt.y, 2);
        Assert.InRange(PlayerAt.x, 1f, 3f);
    }

    [Fact]
    public void FallParksTheSpeedUntilLandingAndWallsTurnThePlayer()
    {
        // At 0.4 s the player is still falling, so speed is 0, the value 5 is parked in tmpS, and
        // se_4 is the last cue. By 1 s it has landed and speed is back to 5.
        Run(0.4f);
        Assert.Equal((0f, 5f), (Speed, SceneBuilder.Get<float>(stage.Player, "tmpS")));
        Assert.Equal("se_4", Se);
        Host.RunSeconds(0.6f);
        Assert.Equal(5f, Speed);
        float facing = stage.Model.transform.forward.x;

        // Walking right, the player meets a wall at x = 7, its speed turns negative and the model
        // faces the other way. Walking back, it turns again at x = -1.
        Assert.True(Host.RunUntil(() => Speed < 0, 5));
        Assert.Equal(7f, PlayerAt.x, 1);
        Assert.Equal(-facing, stage.Model.transform.forward.x, 1);
        Assert.True(Host.RunUntil(() => Speed > 0, 5));
        Assert.Equal(-1f, PlayerAt.x, 1);
    }

    [Fact]
    public void SlopeCarriesThePlayerAlongItWithGravityOff()
    {
        // The slope trigger at x = 2 carries the player while gravity is off. Each frame's move
        // has equal x and y change, which matches the slope vector (3, 3).
        SceneBuilder.Add<Slope>(Add("Slope", "Slope", 2, 1, true), "slope", new Vector2(3, 3));
        Rigidbody body = stage.Player.GetComponent<Rigidbody>();
        Run(1);
        Assert.True(Host.RunUntil(() => !body.useGravity, 1));
        float x = PlayerAt.x;
        float y = PlayerAt.y;
        Host.Frame();
        Assert.Equal(PlayerAt.x - x, PlayerAt.y - y, 3);
        Assert.True(PlayerAt.y > y);
        // The speed toggle scales both components, so the move stays on the slope.
        stage.SpeedButton.SetSpeedRatio();
        (x, y) = (PlayerAt.x, PlayerAt.y);
        Host.Frame();
        Assert.Equal(PlayerAt.x - x, PlayerAt.y - y, 3);
        // Gravity comes back once the slope is left, with the player ending above y = 1.9.
        Assert.True(Host.RunUntil(() => body.useGravity, 1));
        Assert.True(PlayerAt.y > 1.9f);
    }

    [Fact]
    public void WallSwitchHaltsThePlayerAtItsCentreAndHidesTheWalls()
    {
        // The switch trigger at x = 2 halts the player there and hides stage.Wall. Half a second
        // later the player has still not moved.
        Add("WallSwitch", "WallSwitch", 2, 1, true).AddComponent<WallSwitchStatus>();
        Run(2);
        Assert.Equal(2f, PlayerAt.x, 1);
        Assert.False(stage.Wall.activeSelf);
        Host.RunSeconds(0.5f);
        Assert.Equal(2f, PlayerAt.x, 1);
    }

    [Fact]
    public void LimitStopsTheRunAndPutsThePlayerBack()
    {
        // A Limit trigger at x = 3 ends the run on its own. One frame after isStop is set, the
        // player is back at its start and the AISAC levels read stopped again.
        Add("Limit", "Limit", 3, 1, true);
        Run(1);
        Assert.True(Host.RunUntil(() => stage.Stop.isStop, 2));
        Host.Frame();
        AssertAtStart();
        Assert.Equal((0f, 1f), (Aisac(0), Aisac(1)));
    }

    [Fact]
    public void GreenPanelOpensOnAClickAndItsButtonsPickTheRule()
    {
        Host.RunFrames(2);
        // A click on the definition UI opens the green panel with its select effect and tints the
        // background green.
        stage.DefinitionUI.OnPointerClick(new PointerEventData(null));
        Host.Frame();
        Assert.True(stage.Green.gameObject.activeSelf && stage.SelectEffect.activeSelf);
        Assert.Equal(new Color(0.612f, 0.867f, 0.686f), stage.Background.color);

        // Each choice sets its value and its SE: Warp gives 1 with se_11, Trans gives 2 with
        // se_12, None gives 0 with se_10. Warp also colours its button, greys text 2, shows only
        // video 1 and previews the warp object on the first green block.
        stage.Green.Warp();
        Assert.Equal(1, stage.Green.GetGreen());
        Assert.Equal("se_11", Se);
        Button[] buttons = SceneBuilder.Get<Button[]>(stage.Green, "buttons");
        Assert.Equal(new Color(0, 1, 1), buttons[1].colors.normalColor);
        Assert.Equal(new Color(1, 1, 1), buttons[0].colors.normalColor);
        Assert.Equal(new Color(0.65f, 0.65f, 0.65f), SceneBuilder.Get<TMPro.TextMeshProUGUI[]>(stage.Green, "text")[2].color);
        GameObject[] videos = SceneBuilder.Get<GameObject[]>(stage.Green, "playerObj");
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(videos, v => v.activeSelf));
        Assert.True(SceneBuilder.Get<GameObject>(stage.GreenBlocks[0], "WarpObj").activeSelf);

        stage.Green.Trans();
        Assert.Equal((2, "se_12"), (stage.Green.GetGreen(), Se));
        stage.Green.None();
        Assert.Equal((0, "se_10"), (stage.Green.GetGreen(), Se));
        // ChangeBackColor sets a tan background. ResetBackColor sets it back to white and also
        // hides the select effect.
        stage.Green.ChangeBackColor();
        Assert.Equal(new Color(0.85f, 0.714f, 0.518f), stage.Background.color);
        stage.Green.ResetBackColor();
        Assert.Equal(Color.white, stage.Background.color);
        Assert.False(stage.SelectEffect.activeSelf);
    }

    [Fact]
    public void OrangePanelPicksTheRuleAndClicksWhileRunningDoNothing()
    {
        Host.RunFrames(2);
        // The orange panel uses the same values and cues as green. Its Trans selects button 2 in
        // orange and previews the transparent material on the second orange block.
        stage.Orange.gameObject.SetActive(true);
        Host.Frame();
        stage.Orange.Trans();
        Assert.Equal((2, "se_12"), (stage.Orange.GetOrange(), Se));
        Button[] buttons = SceneBuilder.Get<Button[]>(stage.Orange, "buttons");
        Assert.Equal(new Color(1, 0.5f, 0), buttons[2].colors.selectedColor);
        Assert.Equal(stage.TransMaterial, stage.OrangeBlocks[1].GetComponent<Renderer>().material);
        stage.Orange.ChangeBackColor();
        Assert.Equal(new Color(0.612f, 0.867f, 0.686f), stage.Background.color);

        // Once the stop button is handed the select effect, it can reset the background and hide
        // that effect itself.
        stage.SelectEffect.SetActive(true);
        stage.Stop.SetGimmickEffect(stage.SelectEffect);
        stage.Stop.ResetBackColor();
        Assert.Equal(Color.white, stage.Background.color);
        Assert.False(stage.SelectEffect.activeSelf);

        stage.Orange.gameObject.SetActive(false);
        // While the run is going, a click on the definition UI no longer opens the green panel or
        // changes the background.
        stage.Stop.OnClick();
        stage.DefinitionUI.OnPointerClick(new PointerEventData(null));
        Assert.False(stage.Green.gameObject.activeSelf || stage.SelectEffect.activeSelf);
        Assert.Equal(Color.white, stage.Background.color);
    }

    /// <summary>
    /// Two frames let the panels start before the choices are set; as the panel tests show, 1 is
    /// warp and 2 is transparent.
    /// </summary>
    private void Choose(int green, int orange)
    {
        Host.RunFrames(2);
        stage.Green.SetGreen(green);
        stage.Orange.SetOrange(orange);
    }

    [Fact]
    public void LandingOnTheChangerAppliesTheRulesAndStoppingClearsThem()
    {
        // After a second of running, green warp and orange transparent are in force. The first
        // green block shows its warp object and a line pointing right, and the first orange block
        // loses its collider, turns transparent and shows a wall switch.
        Choose(1, 2);
        Run(1);
        Assert.Equal(1, stage.GreenBlocks[0].GetStatusID());
        GameObject line = SceneBuilder.Get<GameObject>(stage.GreenBlocks[0], "WarpLine");
        Assert.True(SceneBuilder.Get<GameObject>(stage.GreenBlocks[0], "WarpObj").activeSelf && line.activeSelf);
        Assert.True(line.transform.forward == Vector3.right);
        GimmickBlock trans = stage.OrangeBlocks[0];
        Assert.Equal(2, trans.GetStatusID());
        Assert.False(trans.GetComponent<Collider>().enabled);
        Assert.Equal(stage.TransMaterial, trans.GetComponent<Renderer>().material);
        Assert.True(SceneBuilder.Get<GameObject>(trans, "WallSwitch").activeSelf);

        // Restart plus one frame sets every green block back to status 0 and restores the
        // transparent block's collider, material and switch.
        stage.ResetButton.Restart();
        Host.Frame();
        Assert.All(stage.GreenBlocks, b => Assert.Equal(0, b.GetStatusID()));
        Assert.True(trans.GetComponent<Collider>().enabled);
        Assert.Equal(stage.BlockMaterial, trans.GetComponent<Renderer>().material);
        Assert.False(SceneBuilder.Get<GameObject>(trans, "WallSwitch").activeSelf || line.activeSelf);
    }

    [Fact]
    public void WarpCarriesThePlayerToTheOtherBlockOfItsGroup()
    {
        // With warp chosen, the player reaches the block at x = 4, plays se_7 and swaps to the
        // warp model. It reappears at x = 12 on the other green block, gets its normal model and
        // speed 5 back with the blocks cleared, and walks on at y = 1.
        Choose(1, 0);
        Run(1);
        Assert.True(Host.RunUntil(() => Se == "se_7", 3));
        Assert.Equal(4f, PlayerAt.x, 1);
        Assert.Equal("se_7", Se);
        Assert.True(stage.WarpModel.activeSelf);
        Assert.False(stage.Model.activeSelf);
        Assert.True(Host.RunUntil(() => PlayerAt.x > 11, 2));
        Assert.Equal(12f, PlayerAt.x, 1);
        Assert.True(Host.RunUntil(() => stage.Model.activeSelf, 2));
        Assert.Equal(5f, Speed);
        Assert.All(stage.GreenBlocks, b => Assert.Equal(0, b.GetStatusID()));
        Host.RunSeconds(0.3f);
        Assert.True(PlayerAt.x > 12.5f);
        Assert.Equal(1f, PlayerAt.y, 2);
    }

    [Fact]
    public void BlockAloneInItsGroupHasNoWarpTarget()
    {
        // A block with no partner in its group returns a fresh GameObject with Unity's default
        // name rather than null, and CheckHasWarpToPos rejects it.
        GimmickBlock alone = stage.Block(2, 20);
        stage.Builder.Activate();
        Host.RunFrames(2);
        Assert.Equal("New Game Object", alone.GetWarpToObj().name);
        Assert.False(stage.Player.CheckHasWarpToPos(alone));
        // Paired blocks point at each other: green 0 to green 1, and orange 1 to orange 0.
        Assert.Equal(stage.GreenBlocks[1].gameObject, stage.GreenBlocks[0].GetWarpToObj());
        Assert.Equal(stage.OrangeBlocks[0].gameObject, stage.OrangeBlocks[1].GetWarpToObj());
    }

    [Fact]
    public void DeathBlockStopsTheRun()
    {
        // statusID 3 on this ground block stops the run on contact with se_8, and a frame later
        // the player is back at its start.
        SceneBuilder.Add<GimmickBlock>(Add("Death", "Ground", 2, 0, false), "statusID", 3);
        Run(1);
        Assert.True(Host.RunUntil(() => stage.Stop.isStop, 2));
        Assert.Equal("se_8", Se);
        Host.Frame();
        AssertAtStart();
    }

    [Fact]
    public void GoalPlaysItsBgmAndShowsTheTextOnce()
    {
        // statusID 4 marks the goal: reaching it shows the goal text and plays bgm_3. After a
        // reset and a second run it must not switch the BGM again, so the bgm_0 set by hand stays.
        SceneBuilder.Add<GimmickBlock>(Add("Goal", "Ground", 2, 0, false), "statusID", 4);
        Run(1.5f);
        Assert.True(stage.GoalText.activeSelf);
        Assert.Equal("bgm_3", Stage.BgmPlayer(stage.CueSheet).Cue);

        stage.CueSheet.PlayBGM(0);
        stage.ResetButton.Restart();
        Host.Frame();
        stage.Stop.OnClick();
        Host.RunSeconds(1.5f);
        Assert.Equal("bgm_0", Stage.BgmPlayer(stage.CueSheet).Cue);
    }

    [Fact]
    public void PreviewsShowTheRuleForAWhileAndResetEndsThemAtOnce()
    {
        // The warp preview is still showing at 0.5 s, with the second block's warp object and six
        // WarpEffect objects. By 2.1 s it has cleared all of them.
        Host.RunFrames(2);
        stage.Green.gameObject.SetActive(true);
        Host.Frame();
        GameObject warpObj = SceneBuilder.Get<GameObject>(stage.GreenBlocks[1], "WarpObj");
        stage.Green.Warp();
        Host.RunSeconds(0.5f);
        Assert.True(warpObj.activeSelf);
        Assert.Equal(6, GameObject.FindGameObjectsWithTag("WarpEffect").Length);
        Host.RunSeconds(1.6f);
        Assert.False(warpObj.activeSelf);
        Assert.Empty(GameObject.FindGameObjectsWithTag("WarpEffect"));

        stage.Green.Warp();
        Host.RunSeconds(0.5f);
        // Choosing None during a warp preview ends it within one frame.
        stage.Green.None();
        Host.Frame();
        Assert.False(warpObj.activeSelf);
        Assert.Empty(GameObject.FindGameObjectsWithTag("WarpEffect"));

        Renderer renderer = stage.GreenBlocks[1].GetComponent<Renderer>();
        // The transparent preview keeps the material for at least 1.4 s and has ended by 1.6 s.
        // ResetPreview ends it at once.
        stage.Green.Trans();
        Host.RunSeconds(1.4f);
        Assert.Equal(stage.TransMaterial, renderer.material);
        Host.RunSeconds(0.2f);
        Assert.Equal(stage.BlockMaterial, renderer.material);
        stage.Green.Trans();
        stage.Green.ResetPreview();
        Assert.Equal(stage.BlockMaterial, renderer.material);

        // A reset stops the running transparent preview: it can't end a later one early.
        stage.Green.Trans();
        // Trans starts at 0 s, Warp at 0.5 s and Trans again at 1 s. At 1.6 s the first preview
        // would have run out, yet the material is still transparent because the third call started
        // a new one.
        Host.RunSeconds(0.5f);
        stage.Green.Warp();
        Host.RunSeconds(0.5f);
        stage.Green.Trans();
        Host.RunSeconds(0.6f);
        Assert.Equal(stage.TransMaterial, renderer.material);

        GameObject line = SceneBuilder.Get<GameObject>(stage.GreenBlocks[0], "WarpLine");
        // DrawLine spans the two green blocks at x = 4 and x = 12, both at y = 0 and z = -0.6.
        line.GetComponent<DrawWarpLine>().DrawLine();
        LineRenderer drawn = line.GetComponent<LineRenderer>();
        Assert.Equal(new Vector3(4, 0, -0.6f), drawn.GetPosition(0));
        Assert.Equal(new Vector3(12, 0, -0.6f), drawn.GetPosition(1));
    }

    [Fact]
    public void SpeedButtonTogglesTheRatio()
    {
        Host.RunFrames(2);
        // Each press toggles the ratio between 1 and 1.25, and the label shows it with two
        // decimals after ×.
        stage.SpeedButton.SetSpeedRatio();
        Assert.Equal((1.25f, "×1.25"), (stage.Player.speedChangeRatio, stage.SpeedText.text));
        stage.SpeedButton.SetSpeedRatio();
        Assert.Equal((1f, "×1.00"), (stage.Player.speedChangeRatio, stage.SpeedText.text));
    }

    [Fact]
    public void ResetPutsThePlayerBackFacingRightAndClearsTheChoices()
    {
        Choose(1, 0);
        Run(0.5f);
        // A reset mid-run, after a wall has turned the player, still stops the stage, restores
        // speed 5, puts the player at (0, 3, 0) and faces the model right.
        Assert.True(Host.RunUntil(() => Speed < 0, 8));
        stage.ResetButton.Restart();
        Assert.True(stage.Stop.isStop);
        Assert.Equal(5f, Speed);
        Assert.Equal(new Vector3(0, 3, 0), PlayerAt);
        Assert.True(stage.Model.transform.rotation == Quaternion.Euler(0, -90, 0));

        // ResetChangeGimmickStatus zeroes the changer's statusList and both panel choices.
        stage.ResetButton.ResetChangeGimmickStatus();
        Assert.Equal(new[] { 0, 0 }, SceneBuilder.Get<int[]>(stage.ChangeGimmick, "statusList"));
        Assert.Equal((0, 0), (stage.Green.GetGreen(), stage.Orange.GetOrange()));

        // Restart_T holds its own reference to the stop button and stops a started run as well.
        Restart_T restart = SceneBuilder.Add<Restart_T>(stage.Builder.Make("Restart_T"), "stop", stage.Stop);
        stage.Builder.Activate();
        Host.Frame();
        stage.Stop.OnClick();
        restart.Restart();
        Assert.True(stage.Stop.isStop);
    }
}
