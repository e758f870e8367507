// Each scene's objects, built in code as its scene file would hold them: named as the scripts look
// them up, the scripts' serialized fields set and the buttons wired. Art is a blank placeholder.
using System;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each builder makes GameObjects, and the GameObject constructor adds each one to Engine.scene, so
/// a builder only makes sense right after Engine.Load has cleared the scene and set sceneName.
/// </summary>
public static class Scenes
{
    /// <summary>The layer DragAll moves; the words lie on it.</summary>
    public const int WordLayer = 8;

    /// <summary>
    /// Assigning by key replaces any earlier entry, so calling this again for every new Game leaves
    /// a single builder per name.
    /// </summary>
    public static void Register()
    {
        Engine.scenes["StartMenu"] = StartMenu;
        Engine.scenes["CutScene1"] = CutScene1;
        Engine.scenes["CutScene2"] = CutScene2;
        Engine.scenes["Mainroom"] = Mainroom;
        Engine.scenes["Credits"] = () => Add<SpriteRenderer>(Obj("Credits", 960, 540)).sprite = Placeholder("credits");
        Engine.scenes["DropdownSample"] = DropdownSample;
        // In Lvl1, answer prefabs 2, 3 and 4 get their own names, and every other index is
        // "Answer" plus the index, so index 5 gives Answer5; the arguments are the word count, the
        // indices placed as originals, and whether a PanelY image is made.
        Engine.scenes["Lvl1"] = () => Level(typeof(WordInteract), 7, new[] { 0, 1 }, true, k => k == 2 ? "Mama" : k == 3 ? "Gotovit" : k == 4 ? "Obed" : "Answer" + k);
        Engine.scenes["Lvl2"] = () => Level(typeof(WordInteract2), 8, new[] { 0, 1, 2 }, true, k => "Answer" + k);
        Engine.scenes["Lvl3"] = () => Level(typeof(WordInteract3), 9, new[] { 0, 1, 2, 8 }, true, k => "Answer" + k);
        // Lvl4 has four words, only Word0 in the scene as an original, and no PanelY.
        Engine.scenes["Lvl4"] = () => Level(typeof(WordInteract4), 4, new[] { 0 }, false, k => "Answer" + k);
    }

    static void StartMenu()
    {
        // Passing menu.startbutton and the others as Action binds each button to this very menu
        // instance.
        var menu = Add<StartMenu1>(Obj("StartMenu", 960, 540));
        Button("Start", 960, 600, menu.startbutton);
        Button("Credits", 960, 480, menu.creditsbutton);
        Button("Exit", 960, 360, menu.exitbutton);
    }

    static void CutScene1()
    {
        var (black, slide, sprites) = Cutscene(8);
        var bubble = Obj("TextBubble", 960, 150);
        Add<Image>(bubble);
        var text = Add<TextMeshProUGUI>(Obj("Text", 960, 150, bubble));
        var change = Add<ChangeSprite>(black);
        Set(change, "sprites", sprites);
        Set(change, "background", slide);
        Set(change, "text", text);
        Set(change, "textbub", bubble);
        // Activator.CreateInstance inside AddComponent has already run ChangeSprite's field
        // initializers, so its texts array can be read here, before any frame or Start.
        text.text = ((string[])Get(change, "texts"))[0];
        Set(Add<Cutscene1>(Obj("Cutscene", 0, 0)), "black", black);
    }

    static void CutScene2()
    {
        var (black, slide, sprites) = Cutscene(6);
        var change = Add<ChangeSprite2>(black);
        Set(change, "sprites", sprites);
        Set(change, "background", slide);
        Set(Add<Cutscene2>(Obj("Cutscene", 0, 0)), "black", black);
    }

    /// <summary>The slide background showing the first slide, and the black overlay over it.</summary>
    static (GameObject, GameObject, Sprite[]) Cutscene(int slides)
    {
        var sprites = new Sprite[slides];
        for (int i = 0; i < slides; i++) sprites[i] = Placeholder("slide" + i);
        var slide = Obj("Slide", 960, 540);
        Add<SpriteRenderer>(slide).sprite = sprites[0];
        // Black() runs after the slide is added, so the overlay comes later in Engine.scene than
        // the slide, and Show lists it after the slide.
        return (Black(), slide, sprites);
    }

    static GameObject Black()
    {
        var black = Obj("Black", 960, 540);
        // Alpha 1 makes the overlay fully black at first; Show prints this alpha, which the fade
        // scripts on the same object change.
        Add<Image>(black).color = new Color(0, 0, 0, 1);
        Add<Lighter>(black);
        Add<Darker>(black);
        return black;
    }

    static void Mainroom()
    {
        var black = Black();
        var bubble = Obj("TextBubble", 960, 150);
        Add<Image>(bubble);
        var text = Add<TextMeshProUGUI>(Obj("Text", 960, 150, bubble));
        var room = Add<MainRoomM>(Obj("MainRoom", 0, 0));
        Set(room, "black", black);
        Set(room, "text", text);
        Set(room, "textbub", bubble);
        // Button returns the GameObject, which goes straight into the room's field while its click
        // still calls the room's own method.
        Set(room, "sugar", Button("SugarBowl", 300, 600, room.sugarf));
        Button("Wardrobe", 600, 600, room.shkaff);
        Button("Clock", 900, 600, room.clocksf);
        Button("Album", 1200, 600, room.bookf);
        Button("Mirror", 1500, 600, room.mirrorf);
        Button("Candelabra", 1800, 600, room.candelabraf);
        // Built inactive, the hare and cups are neither listed by Show nor reachable by click
        // until something calls SetActive(true) on them; the room holds them in these fields.
        Set(room, "zayac", Button("Hare", 960, 800, room.zayacf, shown: false));
        Set(room, "first", Button("Cup1", 600, 400, room.cup1, shown: false));
        Set(room, "second", Button("Cup2", 800, 400, room.cup2, shown: false));
        Set(room, "third", Button("Cup3", 1000, 400, room.cup3, shown: false));
        Set(room, "fourth", Button("Cup4", 1200, 400, room.cup4, shown: false));
        PauseMenu();
    }

    /// <summary>The pause overlay, hidden, with its exit button.</summary>
    static void PauseMenu()
    {
        var overlay = Obj("PauseOverlay", 960, 540);
        Add<Image>(overlay).color = new Color(0, 0, 0, 0.5f);
        overlay.SetActive(false);
        var pause = Add<PauseMenu>(Obj("PauseMenu", 0, 0));
        Set(pause, "background", overlay);
        // As a child of the inactive overlay, the exit button is hidden through activeInHierarchy
        // even though its own activeSelf is true.
        Button("ExitButton", 960, 540, pause.exitbutton1, parent: overlay);
    }

    /// <summary>A word level: the answer fields, panels, teeth and pause menu; the word and answer
    /// prefabs kept outside the scene, each word at its own free place; the base words placed in the
    /// scene as originals.</summary>
    static void Level(Type script, int count, int[] bases, bool panelY, Func<int, string> answerName)
    {
        var dragSystem = Obj("DragSystem", 0, 0);
        // The mask is 1 << 8 = 256, so only objects on WordLayer are in it; Answers sits on the
        // same object, where the tests look it up.
        Set(Add<DragAll>(dragSystem), "movableLayers", (LayerMask)(1 << WordLayer));
        Add<Answers>(dragSystem);
        // The fields sit at x 560, 960 and 1360 (160 + 400 * i), each with a 200 by 60 box.
        for (int i = 1; i <= 3; i++) Collider(Obj("Field" + i, 160 + 400 * i, 500), 200, 60);
        Add<Image>(Obj("Panel", 0, -250));
        if (panelY) Add<Image>(Obj("PanelY", 0, -250));
        Collider(Obj("DeleteTooth", 400, 250), 120, 80);
        Collider(Obj("CloneTooth", 700, 250), 120, 80);
        Collider(Obj("SplitTooth", 1000, 250), 120, 80);
        PauseMenu();
        var words = new GameObject[count];
        var answers = new GameObject[count];
        // Every word gets the same two arrays, which are filled as the loop goes on, so after it
        // ends each word sees all the prefabs; removing them from Engine.scene keeps them out of
        // frames, contacts and Show, and Instantiate copies their position, so word k's clone
        // appears at (150 + 200k, 1000), e.g. Word2 at 550.
        for (int k = 0; k < count; k++)
        {
            answers[k] = Obj(answerName(k), 0, 0);
            Add<SpriteRenderer>(answers[k]).sprite = Placeholder(answers[k].name);
            words[k] = Word(script, k, 150 + 200 * k, 1000, words, answers, false);
            Engine.scene.Remove(answers[k]);
            Engine.scene.Remove(words[k]);
        }
        // Originals stand 400 apart at y 800: x 200, 600, 1000, 1400, so Lvl3's Word8 lands at
        // 1400.
        for (int j = 0; j < bases.Length; j++) Word(script, bases[j], 200 + 400 * j, 800, words, answers, true);
    }

    static GameObject Word(Type script, int index, float x, float y, GameObject[] words, GameObject[] answers, bool original)
    {
        // The tag, layer 8 and 120 by 40 box are what make a word draggable and able to touch
        // fields, teeth and other words.
        var word = Obj("Word" + index, x, y);
        word.tag = "Word";
        word.layer = WordLayer;
        Add<SpriteRenderer>(word).sprite = Placeholder("word" + index);
        Collider(word, 120, 40);
        var interact = word.AddComponent(script);
        // The level script must declare all four fields on its own type, since Field returns null
        // otherwise and SetValue then throws.
        Set(interact, "originality", original);
        Set(interact, "index", index.ToString());
        Set(interact, "words", words);
        Set(interact, "wordans", answers);
        return word;
    }

    static void DropdownSample()
    {
        var text = Add<TextMeshProUGUI>(Obj("Text", 960, 700));
        var withoutPlaceholder = Add<TMP_Dropdown>(Obj("Dropdown", 760, 540));
        var withPlaceholder = Add<TMP_Dropdown>(Obj("DropdownWithPlaceholder", 1160, 540));
        // The second dropdown starts at -1 before its script's Start runs, while the first keeps
        // 0.
        withPlaceholder.value = -1;
        var sample = Add<DropdownSample>(Obj("DropdownSample", 0, 0));
        Set(sample, "text", text);
        Set(sample, "dropdownWithoutPlaceholder", withoutPlaceholder);
        Set(sample, "dropdownWithPlaceholder", withPlaceholder);
        Button("Button", 960, 380, sample.OnButtonClick);
    }

    static GameObject Obj(string name, float x, float y, GameObject parent = null)
    {
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, 0);
        // Position stays as given here, since Transform.position ignores the parent, which is why
        // the bubble's Text repeats the bubble's coordinates.
        o.transform.parent = parent?.transform;
        return o;
    }

    static T Add<T>(GameObject o) where T : Component => o.AddComponent<T>();

    static GameObject Button(string name, float x, float y, Action onClick, bool shown = true, GameObject parent = null)
    {
        var button = Obj(name, x, y, parent);
        Add<Image>(button);
        Add<Button>(button).onClick.AddListener(onClick);
        // The listener is added before SetActive, so a hidden button already calls its method once
        // shown.
        button.SetActive(shown);
        return button;
    }

    static void Collider(GameObject o, float width, float height) => Add<BoxCollider2D>(o).size = new Vector2(width, height);

    /// <summary>
    /// A sprite carries only its name, which Show prints.
    /// </summary>
    static Sprite Placeholder(string name) => new Sprite { name = name };

    /// <summary>
    /// NonPublic reaches private fields, but only those declared on the target's own type, not
    /// private fields of its base classes.
    /// </summary>
    static FieldInfo Field(object target, string name) => target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
    static void Set(object target, string name, object value) => Field(target, name).SetValue(target, value);
    static object Get(object target, string name) => Field(target, name).GetValue(target);
}
