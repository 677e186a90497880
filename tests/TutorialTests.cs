/*
 * Drives the tutorial components through scripted scenes. Runner builds the runner with its
 * Tutorial component, along with animated buttons, three virtual cameras, switches, UI and warp
 * transforms. The tests step the host clock or call the button methods and follow camera
 * priorities, animator flags and the runner's position. The last test covers the timeline path,
 * where TutorialManagerScript counts its IventFlag up through clicks and its SignalScript pauses
 * and resumes a PlayableDirector.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Playables;
using Xunit;

/// <summary>The tutorial scene.</summary>
public class TutorialTests : World
{
    private GameObject startButton;
    private GameObject restartButton;
    private Tutorial tutorial;

    // The tutorial scene: the buttons come first, so that their Start runs before Tutorial hides them.
    private GameObject Runner()
    {
        startButton = Scene.Make("StartButton");
        startButton.AddComponent<Animator>();
        startButton.AddComponent<StartButtonAnim>();
        restartButton = Scene.Make("RestartButton");
        restartButton.AddComponent<Animator>();
        restartButton.AddComponent<RestartButtonAnim>();
        // The runner is its own Tutorial player and starts at (0, 1), which RestartButton later
        // returns it to.
        GameObject runner = Box("Runner", "Player", 0, 1, body: true);
        tutorial = SceneBuilder.Add<Tutorial>(runner, "player", runner, "startButtonObj", startButton, "restartButtonObj", restartButton);
        tutorial.vcam1 = Scene.Make("Vcam1").AddComponent<CinemachineVirtualCamera>();
        tutorial.vcam2 = Scene.Make("Vcam2").AddComponent<CinemachineVirtualCamera>();
        tutorial.vcam3 = Scene.Make("Vcam3").AddComponent<CinemachineVirtualCamera>();
        tutorial.switch1 = Scene.Make("Switch1");
        tutorial.switch1.AddComponent<Animator>();
        tutorial.switch2 = Scene.Make("Switch2");
        tutorial.switch2.AddComponent<Animator>();
        tutorial.floor = Scene.Make("Floor");
        tutorial.UI1 = Scene.Make("UI1");
        tutorial.UI2 = Scene.Make("UI2");
        tutorial.stopObj = Scene.Make("StopObj");
        tutorial.warpObj = Scene.Make("WarpObj");
        // Only WarpTrans and WarpTrans2 get positions the stage test depends on; WarpTrans1 stays
        // at the origin.
        tutorial.warpTrans = Scene.Make("WarpTrans", "Untagged", 20, 1).transform;
        tutorial.warpTrans1 = Scene.Make("WarpTrans1").transform;
        tutorial.warpTrans2 = Scene.Make("WarpTrans2", "Untagged", 30, 1).transform;
        return runner;
    }

    [Fact]
    public void StartUpSwitchesCamerasThenShowsTheStartButton()
    {
        Runner();
        Begin();
        // Right after start everything is hidden and vcam1 (10) outranks vcam2 (5). vcam2 rises to
        // 15 by 1.6 s and drops back to 5 by 4.6 s, and the start button appears with its Start
        // flag set by 7.6 s.
        Assert.False(startButton.activeSelf || restartButton.activeSelf || tutorial.UI1.activeSelf || tutorial.switch1.activeSelf);
        Assert.Equal(10, tutorial.vcam1.Priority);
        Assert.Equal(5, tutorial.vcam2.Priority);
        Host.RunSeconds(1.6f);
        Assert.Equal(15, tutorial.vcam2.Priority);
        Host.RunSeconds(3f);
        Assert.Equal(5, tutorial.vcam2.Priority);
        Assert.False(startButton.activeSelf);
        Host.RunSeconds(3f);
        Assert.True(startButton.activeSelf);
        Assert.True(startButton.GetComponent<Animator>().GetBool("Start"));
    }

    [Fact]
    public void ButtonsAndClicksDriveTheRun()
    {
        GameObject runner = Runner();
        GameObject camera = Scene.Make("Camera", "MainCamera", 0, 0);
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        Box("Item", "Item", 0, -5);
        GameObject orange1 = Scene.Make("Orange1");
        GameObject orange2 = Scene.Make("Orange2", active: false);
        var rule = Scene.Make("Rule").AddComponent<GimmickButtonTutorial>();
        rule.orange1 = orange1;
        rule.orange2 = orange2;
        Begin();

        // Once started, the runner walks 3 units in a second. A click aimed at the Item box at (0,
        // -5) then brings up UI1 and the restart button, with its Restart flag set, within 3.1 s.
        tutorial.StartButton();
        Host.RunSeconds(1);
        Assert.Equal(3f, runner.transform.position.x, 1);
        Host.Click(0, new Vector3(0, -5, 0));
        Host.RunSeconds(3.1f);
        Assert.True(tutorial.UI1.activeSelf);
        Assert.True(restartButton.activeSelf);
        Assert.True(restartButton.GetComponent<Animator>().GetBool("Restart"));

        // RestartButton puts the runner back at (0, 1) within a frame and sets Rule1 on switch1.
        // By 2.1 s the floor is gone and switch1 shows.
        tutorial.RestartButton();
        Host.Frame();
        Assert.Equal(new Vector3(0, 1, 0), runner.transform.position);
        Assert.True(tutorial.switch1.GetComponent<Animator>().GetBool("Rule1"));
        Host.RunSeconds(2.1f);
        Assert.False(tutorial.floor.activeSelf);
        Assert.True(tutorial.switch1.activeSelf);

        // WarpButton and None set isWarp and the warp object together. The tutorial rule button
        // swaps which orange object is shown.
        tutorial.WarpButton();
        Assert.True(tutorial.isWarp && tutorial.warpObj.activeSelf);
        tutorial.None();
        Assert.False(tutorial.isWarp || tutorial.warpObj.activeSelf);
        rule.Transparent();
        Assert.True(orange2.activeSelf && !orange1.activeSelf);
        rule.None();
        Assert.True(orange1.activeSelf && !orange2.activeSelf);
    }

    [Fact]
    public void StagesLasersWallsEnemiesAndFinishActOnTheRunner()
    {
        GameObject runner = Runner();
        // The Stage trigger at x = 5 ends isPlayerMove, gives vcam3 priority 20 and sets Rule2 on
        // switch2. The runner still moves 1 unit over the next 1.1 s.
        Box("Stage", "Stage", 5, 1, trigger: true);
        Box("Laser", "Laser", 9, 1, trigger: true);
        Box("Wall", "Wall", 33, 1);
        Box("Enemy", "Enemy", 25, 1);
        Box("Finish", "Finish", 17, 1);
        Begin();
        tutorial.StartButton();
        Assert.True(Host.RunUntil(() => !tutorial.isPlayerMove, 3));
        Assert.Equal(20, tutorial.vcam3.Priority);
        Assert.True(tutorial.switch2.GetComponent<Animator>().GetBool("Rule2"));
        float x = runner.transform.position.x;
        Host.RunSeconds(1.1f);
        Assert.Equal(x + 1, runner.transform.position.x, 2);

        // Laser to x = 30, the wall turns it, the enemy puts it at x = 20, the finish stops it.
        tutorial.WarpButton();
        tutorial.StartButton();
        Assert.True(Host.RunUntil(() => !tutorial.isPlayerMove, 8));
        // With warp on, the second start runs all the way to the finish, which leaves the runner
        // at x = 18.
        Assert.Equal(18f, runner.transform.position.x, 1);
    }

    [Fact]
    public void TutorialFlagsStepByTheirClicksAndDriveTheTimeline()
    {
        GameObject timeline = Scene.Make("Timeline");
        PlayableDirector director = timeline.AddComponent<PlayableDirector>();
        SignalScript signal = timeline.AddComponent<SignalScript>();
        signal.playableDirector = director;
        var manager = SceneBuilder.Add<TutorialManagerScript>(Scene.Make("Manager"), "signalScript", signal);
        GameObject mover = Scene.Make("Mover");
        Animator animator = mover.AddComponent<Animator>();
        MoveAniCtrl move = mover.AddComponent<MoveAniCtrl>();
        GCflag flag = SceneBuilder.Add<GCflag>(Scene.Make("Changer"), "managerScript", manager, "aniCtrl", move);
        GameObject idle = Scene.Make("IdlePlayer", active: false);
        var stopper = SceneBuilder.Add<StopPlayer>(Box("StopArea", "Untagged", 0, 0, trigger: true), "signalScript", signal,
            "playerController", idle.AddComponent<PlayerController>());
        Begin();

        // clickRestart at flag 0 leaves it at 0. clickStart moves it to 1, and StopByFlag at flag
        // 1 pauses the director.
        manager.clickRestart();
        Assert.Equal(0, manager.IventFlag);
        manager.clickStart();
        manager.StopByFlag();
        Assert.Equal(1, manager.IventFlag);
        Assert.Equal(PlayState.Paused, director.state);
        // A mouse click at flag 1 resumes the timeline and moves the flag to 2. After that,
        // StopByFlag no longer pauses.
        Host.Click(0, Vector3.zero);
        Host.Frame();
        Assert.Equal(2, manager.IventFlag);
        Assert.Equal(PlayState.Playing, director.state);
        manager.StopByFlag();
        Assert.Equal(PlayState.Playing, director.state);

        // The eight calls below, in this order, leave the flag at 9, seven steps past 2.
        manager.clickChanger();
        manager.clickTrans();
        manager.clickStart();
        manager.clickChanger();
        manager.clickTab();
        manager.clickWarp();
        manager.clickStart();
        manager.clickWarp();
        Assert.Equal(9, manager.IventFlag);
        // Space, then MoveAniCtrl.IsMove and a click on the GCflag changer, take the flag to 11,
        // and the mover's isMove flag is false afterwards.
        Host.Press(KeyCode.Space);
        Host.Frame();
        move.IsMove();
        flag.OnPointerClick(new PointerEventData(null));
        Assert.Equal(11, manager.IventFlag);
        Assert.False(animator.GetBool("isMove"));

        // A Player box appearing inside the StopArea trigger makes StopPlayer pause the timeline
        // again.
        Box("Player", "Player", 0.5f, 0, body: true).SetActive(true);
        Host.Frame();
        Assert.Equal(PlayState.Paused, director.state);
    }
}
