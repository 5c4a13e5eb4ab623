/*
 * Tests for the title menu. Each test starts the scene with Game.Load, feeds input one frame per
 * Program.Play call, then checks the scene description, objects, audio, saved levels or the loaded
 * scene. The tests cover browsing, slot display from saved XML, confirming a level, the Shift
 * cheat keys and moving on after a clear.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
    [Fact]
    public void ArrowsAndPadButtonsBrowseWithoutWrapping()
    {
        // The description starts with three slots, the selection in the middle, so at start [bbb]
        // sits left of Level 1 and LeftArrow changes nothing.
        Game.Load("_title");
        Program.Play("LeftArrow");
        Assert.StartsWith("_title [bbb] [Level 1 white eee] [Level 2 grey eee]", Scenes.Describe());
        Program.Play("RightArrow");
        // The pressed arrow grows to 1.5 and returns to 1 on the next empty frame.
        Assert.Equal(1.5f, GameObject.Find("RArrow").transform.localScale.x);
        Program.Play("");
        Assert.Equal(1f, GameObject.Find("RArrow").transform.localScale.x);
        // This pad button moves right like RightArrow, so the later RightArrow finds no slot past
        // Level 3 and the view stays put.
        Program.Play("Joystick2Button5");
        Program.Play("");
        Program.Play("RightArrow");
        Assert.StartsWith("_title [Level 2 grey eee] [Level 3 grey eee] [bbb]", Scenes.Describe());
        Program.Play("Joystick1Button4");
        Assert.StartsWith("_title [Level 1 white eee] [Level 2 grey eee] [Level 3 grey eee]", Scenes.Describe());
    }

    [Fact]
    public void SlotsShowLocksAndStarsOfTheSavedLevels()
    {
        // Level C has UnLock 0, so it shows grey.
        Game.Load("_title", "<levels><level ID=\"0\" Name=\"A\" Star=\"3\" UnLock=\"1\"/><level ID=\"1\" Name=\"B\" Star=\"2\" UnLock=\"1\"/>"
            + "<level ID=\"2\" Name=\"C\" Star=\"1\" UnLock=\"0\"/><level ID=\"3\" Name=\"D\" Star=\"0\" UnLock=\"0\"/></levels>");
        // One f per saved star and e for the rest, so Star 2 gives ffe.
        Assert.StartsWith("_title [bbb] [A white fff] [B white ffe]", Scenes.Describe());
        Program.Play("RightArrow");
        Program.Play("");
        Program.Play("RightArrow");
        Assert.StartsWith("_title [B white ffe] [C grey fee] [D grey eee]", Scenes.Describe());
    }

    [Fact]
    public void ConfirmPlaysTheHigherSoundFadesAndLoadsTheLevelAfterASecond()
    {
        Game.Load("_title");
        // Nonzero values here let the last assert show that loading a level resets them.
        ApplicationModel.current_level = ApplicationModel.death = 4;
        Program.Play("RightArrow");
        Program.Play("player2_jump=1 *60");
        // Level 2 is locked, so after 60 frames the scene is still the title.
        Program.Play("Return");
        Program.Play("*60");
        Assert.Equal("_title", Engine.scene);
        Program.Play("LeftArrow");
        Program.Play("Return");
        Program.Play("");
        AudioSource sound = Game.Get<AudioSource>("audio_selection");
        Assert.Equal(1.5f, sound.pitch);
        Assert.True(sound.isPlaying);
        // With the empty frame, 49 frames after Return the fade is at 0.98 and the title still
        // shows.
        Program.Play("*48");
        Assert.Equal("_title", Engine.scene);
        Assert.EndsWith("fade 0.98", Scenes.Describe());
        Program.Play("*4");
        Assert.Equal("level_1", Engine.scene);
        Assert.Equal((0, 0, 0, "Level 1"), (ApplicationModel.current_level, ApplicationModel.current_star, ApplicationModel.death, ApplicationModel.level_name));
    }

    [Fact]
    public void ShiftF2UnlocksAllAndShiftF1BringsTheDefaultsBack()
    {
        Game.Load("_title");
        string saved = Application.persistentDataPath + "/levels.xml";
        // Loading copies the default levels file into the save path.
        Assert.Equal(File.ReadAllText(Application.streamingAssetsPath + "/levels.xml"), File.ReadAllText(saved));
        Program.Play("LeftShift F2");
        Program.Play("RightArrow");
        Assert.StartsWith("_title [Level 1 white eee] [Level 2 white eee] [Level 3 white eee]", Scenes.Describe());
        // Shift+F1 writes the defaults back, so only the first level stays unlocked and the view
        // returns to the start.
        Program.Play("LeftShift F1");
        Program.Play("");
        Assert.StartsWith("_title [bbb] [Level 1 white eee] [Level 2 grey eee]", Scenes.Describe());
        Assert.Equal(new[] { true, false, false }, LevelSystem.LoadLevels().Select(l => l.UnLock));
    }

    [Fact]
    public void AfterAClearTheNextLevelLoadsAtOnceButAfterTheLastTheMenuShows()
    {
        // After a clear of level 0, level_2 loads on the first frame and current_level becomes 1.
        Game.Load("_title", cleared: true);
        Program.Play("");
        Assert.Equal(("level_2", 1), (Engine.scene, ApplicationModel.current_level));
        // After clearing the last level, the menu shows with Level 3 selected.
        Game.Load("_title", level: 2, cleared: true);
        Program.Play("");
        Assert.StartsWith("_title [Level 2 grey eee] [Level 3 grey eee] [bbb]", Scenes.Describe());
    }
}
