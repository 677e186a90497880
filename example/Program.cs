using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

// The start: does the host's part for the game's scripts. It builds the title scene and clicks
// Start, builds the stage when "Stege1" loads, plays the user's part (opens the green panel,
// picks Warp, presses Start) and runs the player loop until the goal text shows.
TitleManager title = null;
Stage stage = null;
SceneManager.sceneLoaded += (scene, mode) =>
{
    if (scene.name == "Title")
    {
        title = new GameObject("TitleManager").AddComponent<TitleManager>();
    }
    else if (scene.name == Stage.SceneName)
    {
        stage = Stage.Build();
    }
};

SceneManager.LoadScene("Title");
Host.Frame();
title.StartGame();
Host.RunFrames(5);

stage.DefinitionUI.OnPointerClick(new PointerEventData(null));
Host.RunFrames(5);
stage.Green.Warp();
Host.RunFrames(5);
stage.Stop.OnClick();
bool reached = Host.RunUntil(() => stage.GoalText.activeSelf, 30);

Console.WriteLine($"Player at {stage.Player.transform.position}");
Console.WriteLine($"Goal text shown: {stage.GoalText.activeSelf}");
Console.WriteLine($"BGM cue playing: {Stage.BgmPlayer(stage.CueSheet).Cue}");
Console.WriteLine(reached ? "Reached the goal." : "The goal was not reached.");
return reached ? 0 : 1;
