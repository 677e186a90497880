/*
 * Checks the CriWare cue player wrapper and the components that change scene or quit. Each test
 * builds a CueSheet object, starts the world, then advances the host clock and asserts on which
 * cue is set and when scene loads happen. The constructor subscribes to SceneManager.sceneLoaded
 * and records the names of loaded scenes, so a test can tell whether a load came before or after
 * an SE ended.
 */
using System;
using System.Collections.Generic;
using CriWare;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Sound and scene changes.</summary>
public class SoundSceneTests : World
{
    private readonly List<string> loads = new List<string>();

    public SoundSceneTests()
    {
        SceneManager.sceneLoaded += (scene, mode) => loads.Add(scene.name);
    }

    /// <summary>
    /// BGMNum 2 is why the cue playing at start is bgm_2.
    /// </summary>
    private CuePlayAtomExPlayer CueSheet() => SceneBuilder.Add<CuePlayAtomExPlayer>(Scene.Make("CueSheet", "CueSheet"), "BGMNum", 2);

    [Fact]
    public void BgmPlaysAtStartAndANewSeReplacesThePlayingOne()
    {
        CuePlayAtomExPlayer audio = CueSheet();
        Begin();
        CriAtomExPlayer bgm = Stage.BgmPlayer(audio);
        Assert.Equal("bgm_2", bgm.Cue);
        Assert.Equal(0f, bgm.GetAisac("AisacControl_00"));
        Assert.Equal(1f, bgm.GetAisac("AisacControl_01"));
        Assert.True(audio.GetIsPlayingBGM());
        Assert.False(audio.GetIsPlayingSE());

        // SE 2 is started, then replaced 0.2 s later by SE 5. The asserts show an SE still playing
        // 0.4 s after se_5 began and none playing 0.6 s after.
        audio.PlaySE(2);
        Host.RunSeconds(0.2f);
        audio.PlaySE(5);
        Assert.Equal("se_5", Stage.SePlayer(audio).Cue);
        Host.RunSeconds(0.4f);
        Assert.True(audio.GetIsPlayingSE());
        Host.RunSeconds(0.2f);
        Assert.False(audio.GetIsPlayingSE());
    }

    [Fact]
    public void CallBackRunsOnceTheSeHasEnded()
    {
        CuePlayAtomExPlayer audio = CueSheet();
        Begin();
        int calls = 0;
        audio.PlaySE(1);
        // The callback must not fire while SE 1 is still playing at 0.4 s, and must have fired
        // exactly once by 0.6 s.
        audio.StartCoroutine(CallBackCheck.Checking(audio, () => calls++));
        Host.RunSeconds(0.4f);
        Assert.Equal(0, calls);
        Host.RunSeconds(0.2f);
        Assert.Equal(1, calls);
    }

    [Fact]
    public void EscapeLoadsTheStageSelectOnceAfterItsSe()
    {
        CuePlayAtomExPlayer audio = CueSheet();
        SceneBuilder.Add<EscapeKeyInput>(Scene.Make("Escape"), "stageSelectSceneName", "StageSelect", "SEPlayer", audio);
        Begin();
        // The first Escape plays se_1. The second Escape arrives while the first is still waiting
        // and must not queue a second load, so StageSelect loads exactly once, between 0.3 s and
        // 0.6 s after.
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.Equal("se_1", Stage.SePlayer(audio).Cue);
        Host.Press(KeyCode.Escape);
        Host.RunSeconds(0.3f);
        Assert.Empty(loads);
        Host.RunSeconds(0.3f);
        Assert.Equal(new[] { "StageSelect" }, loads);
    }

    [Fact]
    public void StageSelectChangesSceneAfterTheSeAndShowsItsUI()
    {
        CuePlayAtomExPlayer audio = CueSheet();
        GameObject ui = Scene.Make("StageSelectUI", active: false);
        StageSelect select = SceneBuilder.Add<StageSelect>(Scene.Make("StageSelect"), "StageSelectUI", ui, "SEPlayer", audio);
        Begin();
        select.StageSelectUIDisplayOn();
        Assert.True(ui.activeSelf);
        select.StageSelectUIDisplayOff();
        Assert.False(ui.activeSelf);

        // ChangeScene is called while se_1 plays, and the load waits for it: nothing has loaded by
        // 0.3 s, and Stage2 has loaded by 0.6 s.
        audio.PlaySE(1);
        select.ChangeScene("Stage2");
        Host.RunSeconds(0.3f);
        Assert.Empty(loads);
        Host.RunSeconds(0.3f);
        Assert.Equal(new[] { "Stage2" }, loads);
    }

    /// <summary>
    /// Runs one click and one frame, then returns the scenes loaded in that span joined by commas,
    /// or an empty string when none loaded.
    /// </summary>
    private string Loaded(Action click)
    {
        loads.Clear();
        click();
        Host.Frame();
        return string.Join(",", loads);
    }

    [Fact]
    public void ButtonsLoadTheirScenesOrQuit()
    {
        GameObject go = Scene.Make("Buttons");
        var title = go.AddComponent<TitleManager>();
        var play = go.AddComponent<Playbuttonscript>();
        var toTitle = go.AddComponent<QTTilebuttonscript>();
        var quit = go.AddComponent<Quit>();
        var lord = SceneBuilder.Add<LordTutorialScript>(go, "sceneName", "Tutorial");
        var exit = go.AddComponent<Exitbuttonscript>();
        Begin();
        Assert.Equal("Stege1", Loaded(title.StartGame));
        Assert.Equal("DallatecGame", Loaded(play.OnClick));
        Assert.Equal("DallatecTitle", Loaded(toTitle.Onclick));
        Assert.Equal("Tutorial", Loaded(lord.LordTutorial));
        Assert.Equal("Tutorial", Loaded(quit.Restart));
        // Unity's overloaded == makes a destroyed object equal null, so this shows the Buttons
        // object was destroyed during the Quit.Restart click. The Rstart object below must survive
        // its own Restart.
        Assert.True(go == null);

        Rstart rstart = new GameObject("Rstart").AddComponent<Rstart>();
        Assert.Equal("Tutorial", Loaded(rstart.Restart));
        Assert.True(rstart != null);

        // title, quit and exit sat on the destroyed object, but their methods are still called
        // directly here, each after its own Host.Reset.
        foreach (Action end in new Action[] { title.EndGame, quit.QuitGame, exit.Onclick })
        {
            Host.Reset();
            end();
            Assert.True(Host.QuitRequested);
        }
    }
}
