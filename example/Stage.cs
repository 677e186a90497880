using CriWare;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// The stage "Stege1" as its scene file would hold it: blocks are 1 x 1 x 1, x to the right,
/// y up. The player starts stopped at (0, 3) above the ChangeGimmick block; the green group
/// (block ID 1) stands at x = 4 and 12, the orange group (block ID 0) at x = 6 and 10, a wall at
/// x = 8 and the goal block at x = 14.
/// </summary>
public sealed class Stage
{
    public const string SceneName = "Stege1";

    public readonly SceneBuilder Builder = new SceneBuilder();
    public CuePlayAtomExPlayer CueSheet;
    public GameObject GameController;
    public GimmickController Gimmicks;
    public Image Background;
    public Stop Stop;
    public GimmickButton_Green Green;
    public GimmickButton_Orange Orange;
    public DisplayDefinitionUI DefinitionUI;
    public GameObject SelectEffect;
    public GameObject GoalText;
    public ResetButton ResetButton;
    public ChangePlayerSpeed SpeedButton;
    public TextMeshProUGUI SpeedText;
    public PlayerController Player;
    public GameObject Model;
    public GameObject WarpModel;
    public ChangeGimmick ChangeGimmick;
    public GameObject Wall;
    public GimmickBlock[] GreenBlocks;
    public GimmickBlock[] OrangeBlocks;
    public Material BlockMaterial = new Material("Block");
    public Material TransMaterial = new Material("Transparent");

    /// <summary>Builds and activates the stage; Start runs with the next frame.</summary>
    public static Stage Build()
    {
        var stage = new Stage();
        stage.Make();
        stage.Builder.Activate();
        return stage;
    }

    public static CriAtomExPlayer BgmPlayer(CuePlayAtomExPlayer cueSheet) => SceneBuilder.Get<CriAtomExPlayer>(cueSheet, "atomExBGMPlayer");

    public static CriAtomExPlayer SePlayer(CuePlayAtomExPlayer cueSheet) => SceneBuilder.Get<CriAtomExPlayer>(cueSheet, "atomExSEPlayer");

    private void Make()
    {
        SceneBuilder b = Builder;

        CueSheet = SceneBuilder.Add<CuePlayAtomExPlayer>(b.Make("CueSheet", "CueSheet"), "BGMNum", 0);
        GameObject camera = b.Make("Main Camera", "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();

        // The UI.
        Background = b.Make("Background", "Background").AddComponent<Image>();
        GameObject goalText = b.Make("GoalText", active: false);
        goalText.AddComponent<Text>().text = "Goal!";
        GoalText = goalText;
        GameObject startButton = b.Make("StartButton");
        Stop = SceneBuilder.Add<Stop>(startButton, "buttonTex", startButton.AddComponent<Text>());
        GameObject greenPanel = Panel("GreenPanel");
        GameObject orangePanel = Panel("OrangePanel");
        Green = SceneBuilder.Add<GimmickButton_Green>(greenPanel, "playerObj", Videos(greenPanel), "buttons", Buttons(greenPanel), "text", Texts(greenPanel));
        Orange = SceneBuilder.Add<GimmickButton_Orange>(orangePanel, "playerObj", Videos(orangePanel), "buttons", Buttons(orangePanel), "text", Texts(orangePanel));
        SelectEffect = b.Make("SelectEffect", active: false);
        DefinitionUI = SceneBuilder.Add<DisplayDefinitionUI>(b.Make("DefinitionUI"),
            "definitionUIGreen", greenPanel, "definitionUIOrange", orangePanel, "selectEffect", SelectEffect);
        ResetButton = b.Make("ResetButton").AddComponent<ResetButton>();
        GameObject speed = b.Make("SpeedButton");
        SpeedText = speed.AddComponent<TextMeshProUGUI>();
        SpeedButton = SceneBuilder.Add<ChangePlayerSpeed>(speed, "textMeshProUGUI", SpeedText);

        // The game controller.
        GameController = b.Make("GameController", "GameController");
        Gimmicks = GameController.AddComponent<GimmickController>();
        SceneBuilder.Add<GimmickBlockController>(GameController, "stop", Stop, "AudioPlayer", CueSheet, "goalTextObj", GoalText);
        GameObject warpEffect = Host.Prefab(new GameObject("WarpEffect") { tag = "WarpEffect" });
        GenerateWarpEffect effects = SceneBuilder.Add<GenerateWarpEffect>(GameController, "warpPrefab", warpEffect);
        SceneBuilder.Add<Preview>(GameController, "gwe", effects);

        // The player, its start switch, the fall area and the ChangeGimmick block under it.
        GameObject player = b.Make("Player", "Player", 0, 3);
        player.AddComponent<Rigidbody>();
        SceneBuilder.Box(player);
        Model = b.Make("Model", parent: player.transform);
        Model.AddComponent<Animator>();
        WarpModel = b.Make("WarpModel", parent: player.transform, active: false);
        WarpModel.AddComponent<PlayerDissolveController>();
        b.Make("WarpMesh", parent: WarpModel.transform).AddComponent<SkinnedMeshRenderer>().material = new Material("Dissolve");
        Player = SceneBuilder.Add<PlayerController>(player, "firstSpeed", 5f, "model", Model, "warpModel", WarpModel, "stop", Stop);
        player.AddComponent<WallActiveSwitch>();
        GameObject startSwitch = b.Make("StartSwitch", "WallSwitch", 0, 3);
        SceneBuilder.Box(startSwitch, 1, 1.2f, true);
        SceneBuilder.Add<WallSwitchStatus>(startSwitch, "isStartSwitch", true);
        SceneBuilder.Box(b.Make("FallSwitch", "FallSwitch", 0, 1.5f), 1, 1, true);
        GameObject changer = b.Make("ChangeGimmick", "Ground", 0, 0);
        SceneBuilder.Box(changer);
        ChangeGimmick = SceneBuilder.Add<ChangeGimmick>(changer, "greenUI", greenPanel, "orangeUI", orangePanel);

        // The ground, the walls, the two groups and the goal.
        foreach (var (x, width) in new[] { (-2f, 3f), (2f, 3f), (5f, 1f), (8f, 3f), (11f, 1f), (13f, 1f), (15.5f, 2f) })
        {
            SceneBuilder.Box(b.Make("Ground", "Ground", x, 0), width);
        }
        Transform walls = b.Make("Walls").transform;
        SceneBuilder.Box(b.Make("LeftWall", "Wall", -2, 1, walls));
        Wall = b.Make("Wall", "Wall", 8, 1, walls);
        SceneBuilder.Box(Wall);
        SceneBuilder.Box(b.Make("RightWall", "Wall", 16, 1, walls));
        GreenBlocks = new[] { Block(1, 4), Block(1, 12) };
        OrangeBlocks = new[] { Block(0, 6), Block(0, 10) };
        GameObject goal = b.Make("Goal", "Ground", 14, 0);
        SceneBuilder.Box(goal);
        SceneBuilder.Add<GimmickBlock>(goal, "statusID", 4);
    }

    /// <summary>A gimmick block of the group blockID with its hidden wall switch, warp object and line.</summary>
    public GimmickBlock Block(int blockID, float x, float y = 0)
    {
        SceneBuilder b = Builder;
        GameObject block = b.Make("GimmickBlock", "Gimmick", x, y);
        SceneBuilder.Box(block);
        block.AddComponent<Renderer>().material = BlockMaterial;
        GameObject wallSwitch = b.Make("WallSwitch", "WallSwitch", 0, 1, block.transform, false);
        SceneBuilder.Box(wallSwitch, 1, 1, true);
        wallSwitch.AddComponent<WallSwitchStatus>();
        GameObject warpObj = b.Make("WarpObj", "Untagged", 0, 0.5f, block.transform, false);
        GameObject warpLine = b.Make("WarpLine", "Untagged", 0, 0, block.transform, false);
        warpLine.AddComponent<LineRenderer>();
        warpLine.AddComponent<DrawWarpLine>();
        return SceneBuilder.Add<GimmickBlock>(block, "blockID", blockID, "WallSwitch", wallSwitch, "WarpObj", warpObj,
            "WarpLine", warpLine, "transMat", TransMaterial);
    }

    // A rule panel: its three video objects, buttons and texts are its children, one for each rule (None, Warp, Trans).
    private GameObject Panel(string name) => Builder.Make(name);

    private GameObject[] Videos(GameObject panel) =>
        System.Array.ConvertAll(Children<VideoPlayer>(panel, "Video", firstOnlyActive: true), v => v.gameObject);

    private Button[] Buttons(GameObject panel) => Children<Button>(panel, "Button");

    private TextMeshProUGUI[] Texts(GameObject panel) => Children<TextMeshProUGUI>(panel, "Text");

    private T[] Children<T>(GameObject panel, string name, bool firstOnlyActive = false) where T : Component
    {
        var children = new T[3];
        for (int i = 0; i < 3; i++)
        {
            children[i] = Builder.Make(name + i, parent: panel.transform, active: !firstOnlyActive || i == 0).AddComponent<T>();
        }
        return children;
    }
}
