/*
 * Builds small scenes in the World fixture and checks that rule choices made on button components
 * reach the objects that store them. The first test drives a GimmickButton directly and waits for
 * the player box to fall onto Blue. The second builds the full Stage, adds BlueTest and SaveStatus
 * boxes, and moves a ball from one to the other to see which choices the green and orange blocks
 * end up with.
 */
using UnityEngine;
using Xunit;

/// <summary>The early rule buttons.</summary>
public class RuleButtonTests : World
{
    [Fact]
    public void BlueTakesTheChosenValuesWhenThePlayerTouchesIt()
    {
        GameObject blue = Box("Blue", "Untagged", 0, 0);
        Blue status = SceneBuilder.Add<Blue>(blue, "array", new int[2]);
        GimmickButton buttons = SceneBuilder.Add<GimmickButton>(Scene.Make("Buttons"), "blue", blue, "greenObj", 1, "orangeObj", 2);
        // The player starts two units above Blue with gravity on. Five frames in it has not
        // landed, so the array still holds its default {0, 0}. A second later it has landed, and
        // Blue holds the 1 and 2 given to the button.
        GameObject player = Box("Player", "Player", 0, 2, body: true);
        player.GetComponent<Rigidbody>().useGravity = true;
        Begin();
        buttons.ChangeGreen();
        buttons.ChangeOrange();
        Host.RunFrames(5);
        Assert.Equal(new[] { 0, 0 }, status.array);

        Host.RunSeconds(1);
        Assert.True(status.isBulue);
        Assert.Equal(new[] { 1, 2 }, status.array);
    }

    [Fact]
    public void TestButtonsAndSaveStatusPassTheChoicesToTheGroups()
    {
        Stage stage = Stage.Build();
        GameObject green = stage.Builder.Make("GreenTest");
        green.AddComponent<ButtonTest>().Warp();
        GameObject orange = stage.Builder.Make("OrangeTest");
        orange.AddComponent<ButtonTest2>().Trans();
        GameObject blueTest = stage.Builder.Make("BlueTest", "Untagged", -10, 0);
        SceneBuilder.Box(blueTest);
        SceneBuilder.Add<BlueTest>(blueTest, "array", new int[2], "bt1", green, "bt2", orange, "gimmickController", stage.GameController);
        GameObject save = stage.Builder.Make("SaveStatus", "Untagged", -20, 0);
        SceneBuilder.Box(save);
        SceneBuilder.Add<SaveStatus>(save, "array", new int[2], "greenUI", stage.Green.gameObject,
            "orangeUI", stage.Orange.gameObject, "gimmickController", stage.GameController);
        GameObject ball = stage.Builder.Make("Ball", "Player", -10, 2);
        SceneBuilder.Box(ball);
        ball.AddComponent<Rigidbody>();
        // The ball starts on BlueTest at x = -10, so the test buttons' Warp and Trans choices
        // reach the first green and orange blocks as 1 and 2.
        stage.Builder.Activate();
        Host.RunFrames(2);
        stage.Stop.OnClick();
        Host.RunSeconds(0.6f);
        Assert.Equal(1, stage.GreenBlocks[0].GetStatusID());
        Assert.Equal(2, stage.OrangeBlocks[0].GetStatusID());

        // SaveStatus is wired to the green and orange panels. Setting green to 2 and moving the
        // ball onto it gives the second green block 2, and the orange block reads 0 because orange
        // was never set.
        stage.Green.SetGreen(2);
        ball.transform.position = new Vector3(-20, 2, 0);
        Host.RunSeconds(0.6f);
        Assert.Equal(2, stage.GreenBlocks[1].GetStatusID());
        Assert.Equal(0, stage.OrangeBlocks[1].GetStatusID());
    }
}
