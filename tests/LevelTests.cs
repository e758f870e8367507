// The word-puzzle levels, played with the typed drags, which go through DragAll and the engine's
// trigger contacts.
using System.Linq;
using UnityEngine;
using Xunit;
using static SceneTests;

/// <summary>
/// Play and the shared played game come from SceneTests; each test searches the text the game
/// prints.
/// </summary>
public class LevelTests
{
    /// <summary>
    /// Only active objects with exactly that name count, so prefabs removed from the scene and
    /// hidden objects give 0.
    /// </summary>
    static int Count(string name) => Engine.scene.Count(o => o.name == name && o.activeInHierarchy);
    /// <summary>
    /// This gives x and y joined by a comma, as 550,1000, and throws if no active object has that
    /// name.
    /// </summary>
    static string Position(string name) => Game.Shown(name).transform.position.x + "," + Game.Shown(name).transform.position.y;

    [Fact]
    public void Level1SentenceShowsSuccessAndSpaceReturns()
    {
        // Word1 on Word0 makes Word2(Clone), then Word2(Clone) on Word0 makes Word3(Clone) and so
        // on, so each field gets a freshly merged word: Word2, Word3 and Word4 in fields 1 to 3.
        var shown = Play("Lvl1",
            "drag Word1 Word0", "drag Word2(Clone) Field1",
            "drag Word1 Word0", "drag Word2(Clone) Word0", "drag Word3(Clone) Field2",
            "drag Word1 Word0", "drag Word2(Clone) Word0", "drag Word3(Clone) Word0", "drag Word4(Clone) Field3");
        // After a right full set PanelY moves to the centre while Panel stays at its built place.
        Assert.Contains("PanelY (960, 150)", shown);
        Assert.Contains("Panel (0, -250)", shown);
        shown = played.Do("press space");
        Assert.Contains("loaded Mainroom", shown);
        Assert.Contains("Cup2", shown);
    }

    [Fact]
    public void Level2FieldsWantWords4And5And3()
    {
        // The fields are filled in the order 3, 1, 2, so filling them out of order still counts as
        // a full set.
        var shown = Play("Lvl2",
            "drag Word1 Word0", "drag Word3(Clone) Field3",
            "drag Word1 Word0", "drag Word3(Clone) Word2", "drag Word4(Clone) Field1",
            "drag Word1 Word0", "drag Word3(Clone) Word2", "drag Word4(Clone) Word2", "drag Word5(Clone) Field2");
        Assert.Contains("PanelY (960, 150)", shown);
        shown = played.Do("press space");
        Assert.Contains("loaded Mainroom", shown);
        Assert.Contains("Cup3", shown);
    }

    [Fact]
    public void Level3FieldsWantWords2And4And8()
    {
        // Word2 and Word8 are originals in Lvl3 and go straight into their fields, so only the
        // middle field needs a merge.
        var shown = Play("Lvl3", "drag Word2 Field1", "drag Word8 Field3", "drag Word1 Word0", "drag Word3(Clone) Word0", "drag Word4(Clone) Field2");
        Assert.Contains("PanelY (960, 150)", shown);
        shown = played.Do("press space");
        Assert.Contains("loaded Mainroom", shown);
        Assert.Contains("Hare", shown);
        // Points from a visit left half done don't count on the next one.
        Play("Lvl3", "drag Word2 Field1", "press escape", "click ExitButton");
        // Loading directly, then Run(Settle), gives the level the same start frames a new Game
        // gives its first scene.
        Engine.Load("Lvl3");
        played.Run(Game.Settle);
        played.Do("drag Word2 Field1");
        played.Do("drag Word8 Field3");
        Assert.Contains("Panel (960, 150)", played.Do("drag Word0 Field2"));
    }

    [Fact]
    public void Level4WordZeroInEveryFieldEndsTheStory()
    {
        Assert.Contains("loaded CutScene2", Play("Lvl4", "drag Word0 Field1", "drag Word0 Field2", "drag Word0 Field3"));
        // Cloning Word0 and dropping the clone on the original merges them into exactly one
        // Word1(Clone).
        Play("Lvl4", "drag Word0 CloneTooth", "drag Word0(Clone) Word0");
        Assert.Equal(1, Count("Word1(Clone)"));
    }

    [Fact]
    public void RecipeMergesInEitherDropOrderAndKeepsOriginals()
    {
        // The first merge is deleted, so the count shows that the reverse drop, Word1 onto Word0,
        // made its own Word2(Clone), while both originals remain.
        Play("Lvl1", "drag Word0 Word1", "drag Word2(Clone) DeleteTooth", "drag Word1 Word0");
        Assert.Equal(1, Count("Word2(Clone)"));
        Assert.Equal(1, Count("Word0"));
        Assert.Equal(1, Count("Word1"));
        played.Do("drag Word2(Clone) Word1");
        Assert.Equal(1, Count("Word2(Clone)"));
        // Word2(Clone) on Word1 makes no Word3(Clone) and keeps the count at one.
        Assert.Equal(0, Count("Word3(Clone)"));
    }

    [Fact]
    public void TeethDeleteCloneAndSplitButKeepOriginals()
    {
        Play("Lvl1", "drag Word1 Word0", "drag Word2(Clone) CloneTooth");
        Assert.Equal(2, Count("Word2(Clone)"));
        // The clone appears at its prefab's place, 150 + 200 * 2 = 550 at y 1000.
        Assert.Equal("550,1000", Position("Word2(Clone)"));
        played.Do("drag Word2(Clone) DeleteTooth");
        Assert.Equal(1, Count("Word2(Clone)"));
        played.Do("drag Word2(Clone) SplitTooth");
        Assert.Equal(0, Count("Word2(Clone)"));
        // Splitting gives the two words it was merged from, at their prefab places 150 and 350.
        Assert.Equal("150,1000", Position("Word0(Clone)"));
        Assert.Equal("350,1000", Position("Word1(Clone)"));
        played.Do("drag Word0 DeleteTooth");
        played.Do("drag Word0 SplitTooth");
        Assert.Equal(1, Count("Word0"));
        Assert.Equal(1, Count("Word0(Clone)"));
    }

    [Fact]
    public void WrongFullSetShowsRetryAndEmptiesTheSlots()
    {
        // Two Word2 clones and Word0 fill all three fields with a wrong set.
        var shown = Play("Lvl1", "drag Word1 Word0", "drag Word2(Clone) CloneTooth", "drag Word2(Clone) Field1", "drag Word2(Clone) Field2", "drag Word0 Field3");
        Assert.Contains("Panel (960, 150)", shown);
        Assert.Contains("PanelY (0, -250)", shown);
        Assert.Equal(0, Count("Mama(Clone)") + Count("Answer0(Clone)"));
        var answers = Game.Shown("DragSystem").GetComponent<Answers>();
        Assert.True(Enumerable.Range(0, 3).All(i => answers.get(i) == null));
        Assert.All(new[] { "Field1", "Field2", "Field3" }, field => Assert.NotNull(Game.Shown(field)));
        // Space hides the retry panel without loading, so the first printed line is the scene
        // itself.
        shown = played.Do("press space");
        Assert.Contains("Panel (0, -250)", shown);
        Assert.Equal("scene Lvl1", shown.Split('\n')[0]);

        // A Word1 clone in Field3 spoils Lvl4's set, so no points are stored.
        shown = Play("Lvl4", "drag Word0 CloneTooth", "drag Word0(Clone) Word0", "drag Word1(Clone) Field3", "drag Word0 Field1", "drag Word0 Field2");
        Assert.Contains("Panel (960, 150)", shown);
        Assert.Equal(0, PlayerPrefs.GetInt("points"));
        Assert.Equal(0, Count("Answer0(Clone)") + Count("Answer1(Clone)"));
        Assert.All(new[] { "Field1", "Field2", "Field3" }, field => Assert.NotNull(Game.Shown(field)));
    }

    [Fact]
    public void FieldsAndTeethAreNotPickedUp()
    {
        // Fields and teeth stay on layer 0, outside DragAll's mask, so the drags leave Field1 at
        // 560,500 and make no clone.
        Play("Lvl1", "drag Field1 Word0", "drag CloneTooth Word1");
        Assert.Equal("560,500", Position("Field1"));
        Assert.Equal("700,250", Position("CloneTooth"));
        Assert.Equal(0, Count("Word0(Clone)"));
    }
}
