// The host's part of the game, which Unity's player would do: it loads the scenes that Scenes.cs
// builds, runs frames on the engine stand-in in stubs/ and feeds it typed commands.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Game
{
    /// <summary>Frames run after each command, two seconds: long enough for every fade.</summary>
    public const int Settle = 120;
    readonly StringBuilder output = new StringBuilder();

    /// <summary>A new run: empty progress, then the scene named, after its first frames.</summary>
    public Game(string scene)
    {
        PlayerPrefs.DeleteAll();
        Engine.quit = false;
        Scenes.Register();
        Engine.Load(scene);
        Run(Settle);
    }

    public static void Main(string[] args)
    {
        var game = new Game(args.Length > 0 ? args[0] : "StartMenu");
        Console.Write(game.Show());
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Console.Write(game.Do(line));
    }

    /// <summary>Plays one command; returns what it printed and the scene after it.</summary>
    public string Do(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "press" && Enum.TryParse<KeyCode>(words[1], true, out var key))
        {
            Input.keyDown = key;
            Step();
            Input.keyUp = key;
            Step();
        }
        else if (words.Length == 2 && words[0] == "click" && Shown(words[1])?.GetComponent<Button>() is Button button)
            button.onClick.Invoke();
        else if (words.Length == 3 && words[0] == "drag" && Shown(words[1]) is GameObject item && Shown(words[2]) is GameObject onto)
            Drag(item, onto);
        else if (words.Length == 3 && words[0] == "pick" && Shown(words[1])?.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown && int.TryParse(words[2], out var value))
            dropdown.value = value;
        else
            output.AppendLine("unknown command or no such shown object: " + command);
        Run(Settle);
        return Show();
    }

    /// <summary>The mouse goes down on the item, lifts it clear of everything, moves onto the
    /// target at a place where it touches nothing else, if there is one, and is released.</summary>
    void Drag(GameObject item, GameObject onto)
    {
        var spot = Landing(item, onto);
        Mouse(item.transform.position, down: true);
        Mouse(new Vector3(-1000, -1000, 0));
        Mouse(spot);
        Mouse(spot, up: true);
    }

    static Vector3 Landing(GameObject item, GameObject onto)
    {
        var size = item.GetComponent<BoxCollider2D>()?.size;
        var target = onto.GetComponent<BoxCollider2D>();
        if (size == null || target == null) return onto.transform.position;
        float dx = (size.Value.x + target.size.x) / 2 - 2, dy = (size.Value.y + target.size.y) / 2 - 2;
        foreach (var spot in new[] { new Vector3(dx, 0, 0), new Vector3(-dx, 0, 0), new Vector3(0, dy, 0), new Vector3(0, -dy, 0) })
            if (Physics2D.OverlapBoxAll(onto.transform.position + spot, size.Value, 0).All(c => c == target || c.gameObject == item))
                return onto.transform.position + spot;
        return onto.transform.position;
    }

    void Mouse(Vector3 at, bool down = false, bool up = false)
    {
        Input.mousePosition = at;
        Input.mouseDown = down;
        Input.mouseUp = up;
        Step();
    }

    public void Run(int frames)
    {
        for (int i = 0; i < frames && !Engine.quit; i++) Step();
    }

    /// <summary>One frame, printing a scene load when it happens.</summary>
    void Step()
    {
        var loaded = Engine.sceneName;
        Engine.Frame();
        if (Engine.sceneName != loaded) output.AppendLine("loaded " + Engine.sceneName);
    }

    /// <summary>The newest shown object of that name.</summary>
    public static GameObject Shown(string name) => Engine.scene.LastOrDefault(o => o.name == name && o.activeInHierarchy);

    /// <summary>What was printed since the last call, then the quit, or the loaded scene and every
    /// shown object: name, position and what it shows.</summary>
    public string Show()
    {
        if (Engine.quit)
            output.AppendLine("quit");
        else
        {
            output.AppendLine("scene " + Engine.sceneName);
            foreach (var o in Engine.scene.Where(o => o.activeInHierarchy))
            {
                output.Append(string.Format(CultureInfo.InvariantCulture, "  {0} ({1:0.##}, {2:0.##})", o.name, o.transform.position.x, o.transform.position.y));
                if (o.GetComponent<TMP_Text>() is TMP_Text text) output.Append(" text \"" + text.text + "\"");
                if (o.GetComponent<SpriteRenderer>() is SpriteRenderer sprite) output.Append(" sprite " + sprite.sprite?.name);
                if (o.GetComponent<Image>() is Image image) output.Append(string.Format(CultureInfo.InvariantCulture, " alpha {0:0.##}", image.color.a));
                if (o.GetComponent<TMP_Dropdown>() is TMP_Dropdown dropdown) output.Append(" value " + dropdown.value);
                if (o.GetComponent<Button>() != null) output.Append(" button");
                output.AppendLine();
            }
        }
        var shown = output.ToString();
        output.Clear();
        return shown;
    }
}
