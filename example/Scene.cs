/*
 * Builds a Canvas root with two 25-slot boards, a log panel with a clipboard, a timer, a path
 * field, a Menu object carrying the Log, External and SudokuMenu components, and five buttons
 * wired to menu methods. Non-public fields are filled by reflection through Assign. Program and
 * the tests call Play once before any Frame. Click turns a typed command into a press of the
 * matching button.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene builds what the engine's scene file holds: both boards, the log panel, the menu object,
/// the timer, the path field and the buttons, with private fields set as the scene sets them.
/// </summary>
public class Scene
{
    public const int DefaultMaxTime = 60;
    public const int DefaultCount = 3;

    public GameObject root = new GameObject("Canvas");
    public SudokuGrid grid, testGrid;
    public Text logText, timerText;
    public InputField path;
    public Button loadButton, runTestsButton, runTestButton, copyButton, exitButton;
    public External external;

    public Scene(int maxTime = DefaultMaxTime, int count = DefaultCount)
    {
        grid = Board("Grid");
        testGrid = Board("TestGrid");

        var panel = new GameObject("LogPanel", root);
        var clipboard = panel.AddComponent<Clipboard>();
        logText = new GameObject("LogText", panel).AddComponent<Text>();

        timerText = new GameObject("Timer", root).AddComponent<Text>();
        path = new GameObject("Path", root).AddComponent<InputField>();

        var menuObject = new GameObject("Menu", root);
        // PlayerLoop.Play sets every field that is neither public nor [SerializeField] back to a
        // new instance's value, so a value assigned here outlasts Play only in fields the scene
        // keeps.
        Assign(menuObject.AddComponent<Log>(), "text", logText);
        external = menuObject.AddComponent<External>();
        Assign(external, "count", count);
        Assign(external, "maxTime", maxTime);
        Assign(external, "grid", grid);
        Assign(external, "testGrid", testGrid);
        Assign(external, "timerText", timerText);
        var menu = menuObject.AddComponent<SudokuMenu>();

        loadButton = MakeButton("Load", menu.Load);
        runTestsButton = MakeButton("RunTests", menu.Run);
        runTestButton = MakeButton("RunTest", menu.Randomize);
        copyButton = MakeButton("Copy", () => clipboard.Copy(logText));
        exitButton = MakeButton("Exit", menu.Exit);
        // Both run buttons start disabled, and Click skips them until they are interactable; the
        // tests expect that only after an existing script is loaded.
        runTestsButton.interactable = runTestButton.interactable = false;
        Assign(menu, "runTestsButton", runTestsButton);
        Assign(menu, "runTestButton", runTestButton);
        Assign(menu, "path", path);
    }

    private SudokuGrid Board(string name)
    {
        var board = new GameObject(name, root);
        var grid = board.AddComponent<SudokuGrid>();
        grid.count = 5;
        grid.slots = new System.Collections.Generic.List<SudokuSlot>();

        // Slot i goes to row i / 5 and column i % 5, so slot 7 is row 1, column 2, and slot 12 is
        // the centre.
        for (int i = 0; i < 25; i++)
        {
            var slotObject = new GameObject("Slot" + i, board);
            var slot = slotObject.AddComponent<SudokuSlot>();
            slot.row = i / 5;
            slot.column = i % 5;
            Assign(slot, "image", slotObject.AddComponent<RawImage>());
            Assign(slot, "_label", new GameObject("Label", slotObject).AddComponent<Text>());
            Assign(slot, "wallETexture", new Texture2D());
        }

        return grid;
    }

    private Button MakeButton(string name, UnityEngine.Events.UnityAction onClick)
    {
        var button = new GameObject(name, root).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    public static void Assign(object target, string field, object value)
    {
        // GetField finds only non-public instance fields declared on the target's own type. A name
        // it can't find makes it return null, so SetValue throws, and a value of the wrong type
        // also makes SetValue throw.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    public void Play() { PlayerLoop.Play(root); }

    public void Frame() { PlayerLoop.Frame(root); }

    /// <summary>
    /// One click as the user makes it: "load PATH", "run", "test", "copy" or "exit". A button that is
    /// not interactable does nothing.
    /// </summary>
    public void Click(string line)
    {
        // At most two parts keep spaces inside a path: "load /a b.sh" gives "load" and "/a b.sh".
        // An empty line or an unknown word matches no case and presses nothing.
        var words = line.Trim().Split(' ', 2);
        Button button = null;

        switch (words[0])
        {
            // A bare "load" empties the path before Load is pressed.
            case "load": path.text = words.Length > 1 ? words[1] : ""; button = loadButton; break;
            case "run":  button = runTestsButton; break;
            case "test": button = runTestButton; break;
            case "copy": button = copyButton; break;
            case "exit": button = exitButton; break;
        }

        if (button != null && button.interactable) { button.onClick.Invoke(); }
    }
}
