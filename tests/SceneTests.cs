// The jobs of the menus, cutscenes, main room, pause menu and dropdown sample, played through the
// scenes that example/ builds and the commands a player types.
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SceneTests
{
    /// <summary>
    /// Holds the game built by the latest Play call so that Play's lambdas can reach it; each Play
    /// call replaces it.
    /// </summary>
    internal static Game played;

    /// <summary>Starts at the scene and plays the commands; returns what the last one printed.</summary>
    internal static string Play(string scene, params string[] commands)
    {
        played = new Game(scene);
        // The seed is what the scene shows on start, and each step drops the previous output and
        // keeps only the command's output. With no commands the start output comes back; with two
        // commands only the second one's output is returned.
        return commands.Aggregate(played.Show(), (_, command) => played.Do(command));
    }

    /// <summary>
    /// The null-conditional makes this return null when the object is not shown, which lets the
    /// level 3 case expect no narration text.
    /// </summary>
    static string Text(string name) => Game.Shown(name)?.GetComponent<TMP_Text>().text;
    /// <summary>
    /// Unlike Text, this and Alpha have no null check, so they throw if the object is not shown.
    /// </summary>
    static string Slide() => Game.Shown("Slide").GetComponent<SpriteRenderer>().sprite.name;
    static float Alpha(string name) => Game.Shown(name).GetComponent<Image>().color.a;

    /// <summary>Space, then Space again ten frames later, while the fade to black still runs.</summary>
    static void PressTwiceWithinAFade(Game game)
    {
        Input.keyDown = KeyCode.Space;
        game.Run(1);
        // Releasing the key after one frame makes the later keyDown a new press rather than a held
        // key.
        Input.keyUp = KeyCode.Space;
        game.Run(10);
        // Checks that the fade is midway, so the second press really lands during the fade and not
        // before or after it.
        Assert.InRange(Alpha("Black"), 0.1f, 0.9f);
        Input.keyDown = KeyCode.Space;
        game.Run(Game.Settle);
    }

    [Fact]
    public void StartMenuStartsTheStoryShowsCreditsAndQuits()
    {
        var game = new Game("StartMenu");
        // Progress is set after the scene has loaded but before Start is clicked, so the check on
        // the next line shows that Start resets it to 0.
        PlayerPrefs.SetInt("lvl", 3);
        Assert.Contains("loaded CutScene1", game.Do("click Start"));
        Assert.Equal(0, PlayerPrefs.GetInt("lvl"));
        Assert.Contains("loaded Credits", Play("StartMenu", "click Credits"));
        // The whole output is the quit line, so no scene load is printed on Exit.
        Assert.Equal("quit\n", Play("StartMenu", "click Exit"));
        Assert.True(Engine.quit);
    }

    [Fact]
    public void OpeningCutsceneFadesThroughSevenSlidesIntoTheMainRoom()
    {
        var game = new Game("CutScene1");
        Assert.Null(Game.Shown("Black"));
        Assert.Equal("slide0", Slide());
        Input.keyDown = KeyCode.Space;
        // After thirty frames of holding Space, the black overlay is nearly opaque but the slide
        // has not changed yet.
        game.Run(30);
        Assert.True(Alpha("Black") > 0.9f);
        Assert.Equal("slide0", Slide());
        Input.keyUp = KeyCode.Space;
        game.Run(Game.Settle);
        Assert.Equal("slide1", Slide());
        Assert.Equal("Мимо меня пронесся белый заяц.", Text("Text"));
        Assert.True(Alpha("Black") <= 0);
        // Five presses move the cutscene from slide1 to slide6.
        for (int i = 2; i <= 6; i++) game.Do("press space");
        Assert.Equal("slide6", Slide());
        Assert.StartsWith("Интересно так было всегда?", Text("Text"));
        game.Do("press space");
        Assert.Equal("slide7", Slide());
        // The last slide shows no text bubble, and the next press leaves the cutscene.
        Assert.Null(Game.Shown("TextBubble"));
        Assert.Contains("loaded Mainroom", game.Do("press space"));
    }

    [Fact]
    public void HoldingSpaceOrPressingItDuringAFadeAdvancesOneSlide()
    {
        var game = new Game("CutScene1");
        Input.keyDown = KeyCode.Space;
        game.Run(Game.Settle);
        // The key is set down again without a keyUp in between, so it counts as held. Holding it
        // yields only slide1.
        Input.keyDown = KeyCode.Space;
        game.Run(Game.Settle);
        Assert.Equal("slide1", Slide());
        // The first press after the hold leaves slide1, and only the second press reaches slide2.
        game.Do("press space");
        Assert.Equal("slide1", Slide());
        game.Do("press space");
        Assert.Equal("slide2", Slide());
        PressTwiceWithinAFade(game);
        Assert.Equal("slide3", Slide());
    }

    [Fact]
    public void EndingCutsceneShowsFiveSlidesThenCredits()
    {
        var game = new Game("CutScene2");
        // The ending cutscene starts on the double press too, and that press advances only one
        // slide.
        PressTwiceWithinAFade(game);
        Assert.Equal("slide1", Slide());
        for (int i = 2; i <= 5; i++)
        {
            game.Do("press space");
            Assert.Equal("slide" + i, Slide());
        }
        Assert.Contains("loaded Credits", game.Do("press space"));
    }

    [Fact]
    public void MainRoomNarrationObjectsAndFirstCup()
    {
        var game = new Game("Mainroom");
        Assert.Equal("Где же тот заяц? А где я?", Text("Text"));
        game.Do("press space");
        Assert.Equal("Он же точно должен быть где-то здесь…", Text("Text"));
        game.Do("press space");
        // After the two opening lines the bubble is hidden, and only then do clicks on objects
        // take effect.
        Assert.Null(Game.Shown("TextBubble"));
        game.Do("click Mirror");
        Assert.Equal("Похоже на мамин портрет, трудно разглядеть.", Text("Text"));
        game.Do("press space");
        game.Do("click SugarBowl");
        Assert.StartsWith("На сахарнице выгравировано", Text("Text"));
        // Clicking the sugar bowl removes it and reveals Cup1.
        Assert.Null(Game.Shown("SugarBowl"));
        Assert.NotNull(Game.Shown("Cup1"));
        game.Do("press space");
        Assert.Equal("…есть только бумажка и зуб с нарисованным знаком вопроса.", Text("Text"));
        game.Do("press space");
        Assert.Contains("loaded Lvl1", game.Do("click Cup1"));
    }

    [Fact]
    public void ClicksDoNothingWhileNarrationRuns()
    {
        var game = new Game("Mainroom");
        game.Do("click SugarBowl");
        game.Do("click Cup1");
        Assert.Equal("Где же тот заяц? А где я?", Text("Text"));
        Assert.NotNull(Game.Shown("SugarBowl"));
        Assert.Null(Game.Shown("Cup1"));
        game.Do("press space");
        game.Do("press space");
        game.Do("click Clock");
        // The output's first line still names Mainroom, so no scene was loaded. The clock's line
        // also stays shown while the wardrobe is clicked.
        Assert.Equal("scene Mainroom", game.Do("click Wardrobe").Split('\n')[0]);
        Assert.Equal("Часы тикают, но стрелки не двигаются.", Text("Text"));
    }

    /// <summary>The main room as it opens with that progress.</summary>
    static Game MainRoomAt(int lvl)
    {
        // Starting from Credits lets the progress be stored before Mainroom loads, so the room
        // reads it on start.
        var game = new Game("Credits");
        PlayerPrefs.SetInt("lvl", lvl);
        Engine.Load("Mainroom");
        game.Run(Game.Settle);
        return game;
    }

    [Theory]
    [InlineData(0, "SugarBowl", "Где же тот заяц? А где я?")]
    [InlineData(1, "Cup2", "Что же было дальше?...")]
    [InlineData(2, "Cup3", "Я близка к разгадке!")]
    [InlineData(3, "Hare", null)]
    public void MainRoomStartFollowsProgress(int lvl, string shown, string line)
    {
        MainRoomAt(lvl);
        Assert.NotNull(Game.Shown(shown));
        // The sugar bowl appears only at progress 0.
        Assert.Equal(lvl == 0, Game.Shown("SugarBowl") != null);
        Assert.Equal(line, Text("Text"));
    }

    [Fact]
    public void HareTellsItsLinesAndRevealsTheLastCup()
    {
        var game = MainRoomAt(3);
        game.Do("click Hare");
        Assert.Equal("Слушай.", Text("Text"));
        Assert.NotNull(Game.Shown("Cup4"));
        game.Do("press space");
        game.Do("press space");
        Assert.Equal("Мне, правда, жаль.", Text("Text"));
        game.Do("press space");
        Assert.Contains("loaded Lvl4", game.Do("click Cup4"));
    }

    [Fact]
    public void EscapeTogglesPauseAndItsExitLeavesForTheMenu()
    {
        var game = new Game("Mainroom");
        Assert.Null(Game.Shown("PauseOverlay"));
        game.Do("press escape");
        Assert.NotNull(Game.Shown("PauseOverlay"));
        game.Do("press escape");
        // A second Escape closes the pause menu with its exit button, and a third opens it again.
        Assert.Null(Game.Shown("ExitButton"));
        game.Do("press escape");
        Assert.Contains("loaded StartMenu", game.Do("click ExitButton"));
    }

    [Fact]
    public void DropdownSampleShowsBothValues()
    {
        Play("DropdownSample", "pick Dropdown 2", "pick DropdownWithPlaceholder 1", "click Button");
        // The two picked values are joined by " - " after the heading line.
        Assert.Equal("Selected values:\n2 - 1", Text("Text"));
    }

    [Fact]
    public void DropdownSampleAsksForAPickWhileThePlaceholderStays()
    {
        // Only the first dropdown is picked, so the second one keeps its placeholder and the
        // button reports an error.
        Play("DropdownSample", "pick Dropdown 2", "click Button");
        Assert.Equal("Error: Please make a selection", Text("Text"));
    }
}
