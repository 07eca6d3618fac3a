// The host's part, which the engine plays on a phone: builds the tuner scene in code, wired as the
// inspector would, runs frames, and turns typed commands and WAV files into taps and microphone
// sound. After the start and each command it prints what a person would see.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NWaves.Audio;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Root screens made by MakeScreen, in creation order; Show prints only those that are active.
    /// </summary>
    static readonly List<GameObject> Screens = new List<GameObject>();
    /// <summary>
    /// Maps the word typed after "tap" to the handler that button would call; BuildScene fills it.
    /// </summary>
    static readonly Dictionary<string, Action> Taps = new Dictionary<string, Action>();
    /// <summary>
    /// The "tap" command searches the children of this grid by label, for instrument buttons that
    /// have no entry in Taps.
    /// </summary>
    static Transform _instrumentGrid;
    /// <summary>
    /// Set when Application.quitting fires, and checked by the input loop and RunFrames so that no
    /// frame runs after a quit.
    /// </summary>
    static bool _quit;

    static void Main()
    {
        // Subscribed before any frame runs, so a quit during the first frames is also caught.
        Application.quitting += () => _quit = true;
        BuildScene();
        // At 30 frames per second, half a second is 15 frames, which lets Start and the first
        // Updates run before the first printout.
        RunFrames(0.5f);
        Show();
        string line;
        // Console.ReadLine gives null at the end of input, which ends the loop.
        while (!_quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            // Limiting the split to two parts keeps a label with spaces whole: "tap Alto
            // Saxophone" gives "tap" and "Alto Saxophone".
            Run(line.Trim().Split(' ', 2));
            if (!_quit)
                Show();
        }
        if (_quit)
            Console.WriteLine("The app quit.");
    }

    static void Run(string[] command)
    {
        // A command with no argument gets an empty string, so lookups by name simply find nothing.
        var argument = command.Length > 1 ? command[1] : string.Empty;
        switch (command[0])
        {
            case "tap":
                // Gives the first grid button whose label equals the argument, or null when none
                // does.
                var instrument = _instrumentGrid.Cast<Transform>().Select(t => t.gameObject.GetComponent<InstrumentBehaviour>()).FirstOrDefault(b => b.InstrumentText.text == argument);
                // A name in Taps wins over an instrument button with the same label.
                if (Taps.TryGetValue(argument, out var tap))
                    tap();
                else if (instrument != null)
                    instrument.OnSelect();
                else
                    Console.WriteLine("No button is named " + argument + ".");
                RunFrames(0.5f);
                break;
            case "play":
                using (var stream = File.OpenRead(argument))
                {
                    // Only the left channel is heard.
                    var signal = new WaveFile(stream)[Channels.Left];
                    // The sound starts at the current Time.time, so the next frames write it into
                    // the microphone clip.
                    Host.Hear(signal.Samples, signal.SamplingRate);
                    // Covers the whole sound plus half a second of silence after it; a 2 s file
                    // runs round(2.5 × 30) = 75 frames.
                    RunFrames(signal.Duration + 0.5);
                }
                break;
            case "back":
                // Escape is held for exactly one frame and then released, so Input.GetKey reports
                // it on that frame only.
                Host.Keys.Add(KeyCode.Escape);
                Host.Frame();
                Host.Keys.Clear();
                break;
            case "click":
            case "drag":
            case "touch":
                // Searches by name only among ClickTouchScript components on active objects.
                var target = GameObject.FindObjectsOfType(typeof(ClickTouchScript)).Cast<ClickTouchScript>().FirstOrDefault(s => s.name == argument);
                if (target == null)
                {
                    Console.WriteLine("No menu object is named " + argument + ".");
                    break;
                }
                // Each menu object's raycast box is 100 by 100 around its position, so this point
                // hits that object.
                Host.MousePosition = target.transform.position;
                if (command[0] == "touch")
                {
                    // The Began touch lasts one frame and is then cleared, so the later frames see
                    // no touch.
                    Host.Touches.Add(new Touch { phase = TouchPhase.Began, position = target.transform.position });
                    Host.Frame();
                    Host.Touches.Clear();
                }
                else
                {
                    // Click and drag call the handlers directly. A drag moves the mouse 50 units
                    // right between down and up, so MouseUp reads a different position.
                    target.MouseDown();
                    if (command[0] == "drag")
                        Host.MousePosition = target.transform.position + new Vector3(50, 0, 0);
                    target.MouseUp();
                }
                // Do-while runs at least one frame even when the menu is still, then keeps going
                // until the slide ends.
                do
                    Host.Frame();
                while (LevelMenu2D.I.isMoving);
                break;
            default:
                // An unknown or empty command only advances the clock by 15 frames.
                RunFrames(0.5f);
                break;
        }
    }

    static void RunFrames(double seconds)
    {
        // The frame count is seconds × 30, rounded; 0.5 s gives 15 frames. The loop stops early
        // once the app quits.
        for (int i = 0; i < Math.Round(seconds * 30) && !_quit; i++)
            Host.Frame();
    }

    /// <summary>
    /// The active screens with each Text, RawImage and Image on them, and the menu's current item.
    /// </summary>
    static void Show()
    {
        // Screens are roots, so activeSelf alone says whether they are shown.
        foreach (var screen in Screens.Where(s => s.activeSelf))
        {
            Console.WriteLine("screen " + screen.name);
            ShowChildren(screen.transform, "  ");
        }
        // Relies on the menu that BuildScene created.
        Console.WriteLine("menu item " + LevelMenu2D.I.items[LevelMenu2D.I.CurrentItem].name);
    }

    static void ShowChildren(Transform parent, string indent)
    {
        foreach (Transform child in parent)
        {
            var gameObject = child.gameObject;
            // An inactive child is skipped together with everything under it.
            if (!gameObject.activeSelf)
                continue;
            var text = gameObject.GetComponent<Text>();
            var rawImage = gameObject.GetComponent<RawImage>();
            var image = gameObject.GetComponent<Image>();
            if (text != null)
                Console.WriteLine(indent + gameObject.name + " text '" + text.text + "'");
            if (rawImage != null)
                Console.WriteLine(indent + gameObject.name + " image " + (rawImage.texture == null ? "none" : rawImage.texture.name));
            if (image != null)
                Console.WriteLine(indent + gameObject.name + " alpha " + image.color.a);
            // Each level of depth adds two spaces of indent.
            ShowChildren(child, indent + "  ");
        }
    }

    static GameObject Make(string name, GameObject parent = null)
    {
        var gameObject = new GameObject(name);
        // Roots start inactive, so scripts added while building get no Awake or OnEnable until the
        // root is activated after its fields are wired. Children keep their own active flag and
        // follow their root.
        if (parent == null)
            gameObject.SetActive(false);
        else
            gameObject.transform.SetParent(parent.transform, false);
        return gameObject;
    }

    static T Make<T>(string name, GameObject parent) where T : Component
    {
        return Make(name, parent).AddComponent<T>();
    }

    static GameObject MakeScreen(string name)
    {
        var screen = Make(name);
        Screens.Add(screen);
        return screen;
    }

    static GameObject MakeMenuObject(string name, GameObject parent, float x, float y)
    {
        var menuObject = Make(name, parent);
        // Set after parenting, so it is a world position: Item1 under the menu at (0,300) gets
        // local (300,0).
        menuObject.transform.position = new Vector3(x, y, 0);
        // The scale of 100 gives the 100 by 100 box that the raycast tests.
        menuObject.transform.localScale = new Vector3(100, 100, 1);
        menuObject.AddComponent<ClickTouchScript>();
        return menuObject;
    }

    static void BuildScene()
    {
        // The App root stays inactive until the end of BuildScene, so AppManager's Awake sees
        // every field already set.
        var app = Make("App");
        var appManager = app.AddComponent<AppManager>();
        appManager.DebugText = Make<Text>("DebugText", app);
        appManager.SplashScreen = MakeScreen("SplashScreen");

        appManager.InstrumentSelectionScreen = MakeScreen("InstrumentSelectionScreen");
        var selector = appManager.InstrumentSelectionScreen.AddComponent<InstrumentSelectionManager>();
        _instrumentGrid = Make("InstrumentGrid", appManager.InstrumentSelectionScreen).transform;
        selector.InstrumentGrid = _instrumentGrid;
        // The prefab is active, kept under an inactive holder as an asset is kept out of the scene.
        selector.InstrumentPrefab = Make("InstrumentButton", Make("Prefabs"));
        var button = selector.InstrumentPrefab.AddComponent<InstrumentBehaviour>();
        button.ButtonImage = selector.InstrumentPrefab.AddComponent<Image>();
        button.InstrumentText = Make<Text>("InstrumentText", selector.InstrumentPrefab);

        var tuner = MakeScreen("BandmateTunerScreen");
        appManager.BandmateTunerScreen = tuner;
        appManager.BandmateTunerFirstTimeScreen = MakeScreen("BandmateTunerFirstTimeScreen");
        appManager.ProScreen = MakeScreen("ProScreen");
        appManager.HelpScreen = MakeScreen("HelpScreen");
        var help = appManager.HelpScreen.AddComponent<HelpManager>();
        // PitchListener sits on App, not on a screen, so it is enabled together with App.
        app.AddComponent<PitchListener>().HelpScreen = appManager.HelpScreen;

        var manager = tuner.AddComponent<BandmateTunerManager>();
        manager.RootScreenGameObject = tuner;
        manager.SplashScreenGameObject = appManager.SplashScreen;
        manager.InstrumentSelectionScreenGameObject = appManager.InstrumentSelectionScreen;
        manager.FirstTimeScreenGameObject = appManager.BandmateTunerFirstTimeScreen;
        manager.ProScreenGameObject = appManager.ProScreen;
        manager.HelpScreenGameObject = appManager.HelpScreen;
        manager.InstrumentNameText = Make<Text>("InstrumentName", tuner);
        manager.NoteNameImage = Make<RawImage>("NoteName", tuner);
        manager.StaffImage = Make<RawImage>("Staff", tuner);
        var enharmonic = Make("EnharmonicSwitch", tuner);
        manager.EnharmonicSwitch = enharmonic.AddComponent<EnharmonicSwitchBehaviour>();
        manager.EnharmonicSwitch.SharpRawImage = Make<RawImage>("Sharp", enharmonic);
        manager.EnharmonicSwitch.FlatRawImage = Make<RawImage>("Flat", enharmonic);
        manager.EnharmonicSwitch.SwitchRawImage = Make<RawImage>("Switch", enharmonic);
        manager.Tuner = Make<TunerBehaviour>("Tuner", tuner);
        manager.Tuner.CentsText = Make<Text>("Cents", manager.Tuner.gameObject);
        manager.ProButtonGameObject = Make<Image>("ProButton", tuner).gameObject;
        manager.ProButtonImageGameObject = Make<Image>("ProButtonImage", tuner).gameObject;

        // These bind the handlers of the instances built here; "tap" calls them directly,
        // bypassing any button.
        Taps["SplashClose"] = manager.OnSplashScreenClose;
        Taps["FirstTimeClose"] = manager.OnFirstTimeScreenClose;
        Taps["Instruments"] = manager.OnInstrumentSelectorClick;
        Taps["SelectorClose"] = selector.CloseInstrumentSelector;
        Taps["Help"] = manager.OnHelpButtonClick;
        Taps["HelpClose"] = help.CloseHelpScreen;
        Taps["Pro"] = manager.OnProScreenShow;
        Taps["Enharmonic"] = manager.EnharmonicSwitch.OnClick;
        Taps["Nuke"] = manager.OnNukeSettings;

        var menu = Make("LevelMenu");
        menu.transform.position = new Vector3(0, 300, 0);
        var levelMenu = menu.AddComponent<LevelMenu2D>();
        // Item1 at x = 300 is where LevelMenu2D.Start takes the centre, so going to Item2 slides
        // the menu by −200 in x.
        levelMenu.items = new[] { MakeMenuObject("Item1", menu, 300, 300), MakeMenuObject("Item2", menu, 500, 300), MakeMenuObject("Item3", menu, 700, 300) };
        levelMenu.showNextBackButtons = true;
        // A null parent makes these roots, inactive until they are activated below.
        levelMenu.backButtonObject = MakeMenuObject("Back", null, 150, 100);
        levelMenu.nextButtonObject = MakeMenuObject("Next", null, 450, 100);
        levelMenu.OnItemClicked += (index, item) => Console.WriteLine("menu clicked " + index + " " + item.name);

        // App is activated before the menu, so its scripts get Awake and OnEnable first. The
        // screens stay inactive until scripts turn them on.
        app.SetActive(true);
        menu.SetActive(true);
        levelMenu.backButtonObject.SetActive(true);
        levelMenu.nextButtonObject.SetActive(true);
    }
}
