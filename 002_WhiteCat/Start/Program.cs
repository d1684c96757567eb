// The start: does the engine's part of starting the game and no more. It builds the objects of the
// first scene as the game's code expects them (the scene file itself is not written), then runs frames
// and reads typed commands from stdin, one a line, until Application.Quit or the end of input.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        EngineHost.Reset(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WhiteCat"));
        BuildScene();
        EngineHost.Run(1f);
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit")
                break;
            Command(line);
        }
    }

    /// <summary>The first scene's objects: GameFlow with its managers, the UI root and cameras, the light.</summary>
    public static void BuildScene()
    {
        GameObject flow = new GameObject("GameFlow");
        flow.AddComponent<DontDestroy>();
        flow.AddComponent<AssetLoader>();
        flow.AddComponent<AudioSource>();
        // GameFlow enables these once the tables are loaded.
        Type[] managers = { typeof(AudioController), typeof(SceneAssetManager), typeof(ScenceInteractObjectManager),
            typeof(TaskAssetManager), typeof(AchieveAssetManager), typeof(RewardAssetManager), typeof(RoleAssetmanager),
            typeof(ItemsAssetManageer), typeof(PetAssetManager), typeof(MountAssetManager) };
        foreach (Type type in managers)
            ((Behaviour)flow.AddComponent(type)).enabled = false;
        flow.AddComponent<LogManager>();
        flow.AddComponent<FramesPerSecond>();
        flow.AddComponent<EvleLiaShareSDKInit>();

        GameObject uiRoot = new GameObject("UI Root");
        uiRoot.AddComponent<DontDestroy>();
        uiRoot.AddComponent<UIRoot>();
        GameObject uiCamera = new GameObject("2DUICamera");
        uiCamera.transform.parent = uiRoot.transform;
        uiCamera.AddComponent<Camera>();
        uiCamera.AddComponent<UICamera>();
        GameObject manager = new GameObject("UIManager");
        manager.AddComponent<DontDestroy>();
        manager.AddComponent<UIManager>().UIRoot = uiRoot.transform;

        GameObject mainCamera = new GameObject("Main Camera");
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<TweenPosition>().enabled = false;
        new GameObject("_MainLight").AddComponent<Light>();
        new GameObject("UI_Menu_PreShow").AddComponent<UI_Menu_PreShow>();

        flow.AddComponent<GameFlow>();
    }

    /// <summary>Carries out one typed command, then runs a short stretch of frames.</summary>
    public static void Command(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        string target = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "click":
                GameObject button = GameObject.Find(target ?? "");
                if (button == null || !UICamera.Click(button))
                    Console.WriteLine("cannot click " + target);
                break;
            case "tap":
                EasyTouch.Tap(new Vector2(Screen.width / 2f, Screen.height / 2f));
                break;
            case "swipe":
                EasyTouch.Swipe((EasyTouch.SwipeType)Enum.Parse(typeof(EasyTouch.SwipeType), target ?? "", true));
                break;
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), target ?? "", true));
                break;
            case "type":
                GameObject input = GameObject.Find(target ?? "");
                if (input == null || input.GetComponent<UIInput>() == null)
                    Console.WriteLine("cannot type into " + target);
                else
                    input.GetComponent<UIInput>().value = words.Length > 2 ? words[2] : "";
                break;
            case "wait":
                EngineHost.Run(float.Parse(target ?? "0", System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "look":
                Console.WriteLine(UICamera.Look());
                break;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                return;
        }
        EngineHost.Run(0.5f);
    }
}
