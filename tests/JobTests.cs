/*
 * Scenario tests for the example. The constructor points PlayerPrefs at one temporary file,
 * deletes it and rebuilds the scene with Host.Load, so each test starts at the menu with no saved
 * values. Run feeds commands to Host.Command and returns only what they printed. Text, On and Y
 * read the first object a Host.Find path reaches and throw if it reaches none. Parallel runs are
 * switched off because the scene, console output, game time and prefs file are process-wide and
 * shared by every test.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test drives the example's own scene with the example's own commands, as a user would.
public class JobTests
{
    /// <summary>
    /// Picks avatars 3, 10 and 1 in that order; the tests then expect slots in id order, so Slot1
    /// holds avatar 1, Slot2 avatar 3 and Slot3 avatar 10.
    /// </summary>
    private static readonly string[] StartGame = { "click NewGame", "toggle Avatar3", "toggle Avatar10", "toggle Avatar1", "click Start" };

    public JobTests()
    {
        // PlayerPrefs reads this variable on every call, so setting it before DeleteAll redirects
        // both the delete and all later reads and writes to the temporary file.
        Environment.SetEnvironmentVariable("PLAYER_PREFS", Path.Combine(Path.GetTempPath(), "job-tests-prefs.txt"));
        PlayerPrefs.DeleteAll();
        Host.Load();
    }

    private static string Run(params string[] commands)
    {
        var output = new StringWriter();
        // Replaces the process-wide console writer and does not restore it, so the returned text
        // holds only what these commands printed.
        Console.SetOut(output);
        Array.ForEach(commands, Host.Command);
        return output.ToString();
    }

    private static string Text(string path)
    {
        return Host.Find(path).GetComponent<Text>().text;
    }

    private static bool On(string path)
    {
        return Host.Find(path).GetComponent<Toggle>().isOn;
    }

    private static float Y(string path)
    {
        return Host.Find(path).transform.localPosition.y;
    }

    [Fact]
    public void StartShowsMenuWithResetOffAndNoPlayers()
    {
        // Close is inactive and Main is still under hide, so Find reaches neither; Reset exists
        // but is refused as not interactable.
        Assert.NotNull(Host.Find("Menu"));
        Assert.Null(Host.Find("Close"));
        Assert.Equal("0 Graczy", GameController.Instance.playerSelectedText.text);
        Assert.Contains("nothing done", Run("click Reset"));
        Assert.Null(Host.Find("Main"));
    }

    [Fact]
    public void NewGameClearsPrefsAndShowsChooser()
    {
        // NewGame clears the saved values, so the read that follows falls back to its default 3
        // instead of returning 7.
        PlayerPrefs.SetInt("SCORE_CONTAINER_VALUE1", 7);
        Run("click NewGame");
        Assert.Equal(3, PlayerPrefs.GetInt("SCORE_CONTAINER_VALUE1", 3));
        Assert.NotNull(Host.Find("ChooseAvatar"));
        Assert.Null(Host.Find("Menu"));
    }

    [Fact]
    public void ChooserCountsPlayersUpToSix()
    {
        Run("click NewGame", "toggle Avatar1");
        Assert.Equal("1 Gracz", Text("Players"));
        Run("toggle Avatar2");
        Assert.Equal("2 Graczy", Text("Players"));
        // Seven avatars are toggled while the limit is six, so Start is refused and the chooser
        // stays.
        Run("toggle Avatar3", "toggle Avatar4", "toggle Avatar5", "toggle Avatar6", "toggle Avatar10", "click Start");
        Assert.Equal("Maksymalna liczba graczy to 6", Text("Players"));
        // Compared with exact float equality, so the colour must come out as this very
        // single-precision quotient.
        Assert.Equal(209 / 255f, Host.Find("Players").GetComponent<Text>().color.r);
        Assert.NotNull(Host.Find("ChooseAvatar"));
    }

    [Fact]
    public void StartFillsOneSlotPerAvatarInIdOrder()
    {
        // Start with no avatar chosen leaves the chooser in place.
        Run("click NewGame", "click Start");
        Assert.NotNull(Host.Find("ChooseAvatar"));
        Run("toggle Avatar3", "toggle Avatar10", "toggle Avatar1", "click Start");
        Assert.True(On("Active/Slot1/AvatarCheckbox"));
        Assert.Equal("Portrait1", Host.Find("Slot1/Container/Portrait").GetComponent<Image>().sprite.name);
        Assert.Equal("Portrait3", Host.Find("Content/Slot2/Container/Portrait").GetComponent<Image>().sprite.name);
        // Avatar 3's Occultism starts at (3+0)%5 = 3, and its Kindness activator is (3+1)%5+2+1 =
        // 7.
        Assert.Equal("3", Text("Slot2/Occultism/Value"));
        Assert.Equal("+7", Text("Slot2/Additional/Kindness/Value"));
        Assert.Equal("Postać 3: umiejętność Wealth", Text("Slot2/Wealth/Description"));
        Assert.Equal("Portrait10", Host.Find("Slot3/NoViewPagerContent/Portrait").GetComponent<Image>().sprite.name);
        // Avatar 10's slot has no Container, while its portrait is found under NoViewPagerContent
        // instead; Slot4 does not exist because only three avatars were chosen.
        Assert.Null(Host.Find("Slot3/Container"));
        Assert.Null(Host.Find("Slot4/AvatarCheckbox"));
        // After Start, the chooser's player count reads zero again.
        Assert.Equal("0 Graczy", GameController.Instance.playerSelectedText.text);
    }

    [Fact]
    public void CheckingAnotherAvatarMovesItsSlotToActive()
    {
        Run(StartGame);
        Run("toggle Slot2/AvatarCheckbox");
        Assert.True(On("Active/Slot2/AvatarCheckbox"));
        Assert.False(On("Content/Slot1/AvatarCheckbox"));
        // The second toggle turns the checkbox off, yet it ends on: the checked avatar cannot be
        // unchecked by toggling it directly.
        Run("toggle Slot2/AvatarCheckbox");
        Assert.True(On("Active/Slot2/AvatarCheckbox"));
    }

    [Fact]
    public void AttributeStaysInRangeAndUnlocksItsSkillAtTheActivator()
    {
        Run(StartGame);
        // Avatar 1's Occultism starts at 1 with activator (1+0)%5+2+0 = 3, so one Plus gives 2 and
        // stays locked, and a second Plus reaches 3 and unlocks.
        Run("click Slot1/Occultism/Plus");
        Assert.False(On("Slot1/Occultism/Special"));
        Run("click Slot1/Occultism/Plus");
        Assert.Equal("3", Text("Slot1/Occultism/Value"));
        Assert.Equal("Umiejętność specjalna odblokowana", Text("Slot1/Occultism/Unlock"));
        Assert.True(On("Slot1/Occultism/Special"));
        Assert.True(On("Slot1/Additional/Occultism/Checkbox"));
        // Kindness starts at (1+1)%5 = 2, so the third Minus is refused at 0.
        Run("click Slot1/Kindness/Minus", "click Slot1/Kindness/Minus", "click Slot1/Kindness/Minus");
        Assert.Equal("0", Text("Slot1/Kindness/Value"));
        AttributeScript wealth = Host.Find("Slot1/Wealth").GetComponent<AttributeScript>();
        // Forced above any start value; Plus then leaves it unchanged.
        wealth.value = 999;
        Run("click Slot1/Wealth/Plus");
        Assert.Equal(999, wealth.value);
    }

    [Fact]
    public void MenuFadesInOverTheGameAndClosesBackToIt()
    {
        Run(StartGame);
        Run("click Slot1/Occultism/Plus", "click MenuButton");
        // One frame after the click the menu is still fading in; after about 60 more frames it is
        // fully opaque.
        Assert.True(Host.Find("Menu").GetComponent<CanvasGroup>().alpha < 1);
        Run("wait 1");
        Assert.True(Host.Find("Menu").GetComponent<CanvasGroup>().alpha >= 1);
        Assert.True(Host.Find("Reset").GetComponent<Button>().interactable);
        Run("click Close");
        // Close returns to the same game without rebuilding it, so the raised value 2 is kept.
        Assert.Equal("2", Text("Slot1/Occultism/Value"));
    }

    [Fact]
    public void ResetRebuildsTheGameAndShowsTheToast()
    {
        Run(StartGame);
        Run("click Slot1/Occultism/Plus", "click MenuButton", "click Reset");
        // Reset rebuilds the game from the chosen avatars, so Occultism is back at its start value
        // 1 and avatar 10 is still in Slot3.
        Assert.Equal("1", Text("Slot1/Occultism/Value"));
        Assert.Equal("Portrait10", Host.Find("Slot3/NoViewPagerContent/Portrait").GetComponent<Image>().sprite.name);
        Assert.Equal(-555, Y("Toast"));
        Run("wait 4");
        Assert.Equal(-1300, Y("Toast"));
    }

    [Fact]
    public void YourMaterialsShowsChooserAndKeepsPrefs()
    {
        Run(StartGame);
        Run("click Counter1/Plus", "click MenuButton", "click Materials");
        Assert.NotNull(Host.Find("ChooseAvatar"));
        // Counter1's base 10 plus one is saved as 11, and opening Materials keeps it, unlike
        // NewGame.
        Assert.Equal(11, PlayerPrefs.GetInt("SCORE_CONTAINER_VALUE1", 0));
        // Switches straight to the menu screen without a click, so that Reset can be clicked while
        // the chooser is showing.
        GameController.Instance.SetMenuScreen(true);
        Run("click Reset");
        Assert.Equal("Portrait1", Host.Find("Active/Slot1/Container/Portrait").GetComponent<Image>().sprite.name);
    }

    [Fact]
    public void MenuLinksOpenTheirAddresses()
    {
        // Needs no game: the menu buttons are under presenter from the start.
        string output = Run("click Shop", "click Social", "click Studio", "click Mail");
        Assert.Contains("OpenURL https://shop.example/boardgame", output);
        Assert.Contains("OpenURL https://social.example/boardgame/", output);
        Assert.Contains("OpenURL https://social.example/studio/", output);
        Assert.Contains("OpenURL mailto:contact@studio.example", output);
    }

    [Fact]
    public void CountersAreSavedNeverNegativeAndReset()
    {
        PlayerPrefs.SetInt("SCORE_CONTAINER_VALUE2", 1);
        // The value is saved after the constructor's Load, so the scene is loaded again for the
        // counters to show it.
        Host.Load();
        Run(StartGame);
        Assert.Equal("1", Text("Counter2/Value"));
        // Counter2 starts at the saved 1; the second Minus is refused at 0.
        Run("click Counter2/Minus", "click Counter2/Minus");
        Assert.Equal("0", Text("Counter2/Value"));
        Run("click Counter1/Plus", "click Counter2/Reset");
        Assert.Equal("20", Text("Counter2/Value"));
        // A fresh Load reads Counter1's 11 back from the prefs file.
        Host.Load();
        Run(StartGame);
        Assert.Equal("11", Text("Counter1/Value"));
    }

    [Fact]
    public void PopUpSlidesInAndOutAndYesStartsANewGame()
    {
        Run(StartGame);
        Run("click AskNewGame", "wait 1");
        Assert.NotNull(Host.Find("Overlay"));
        Assert.Equal(0, Y("Panel"));
        Run("click No", "wait 1");
        // After No the overlay is inactive again, so Find no longer reaches it.
        Assert.Null(Host.Find("Overlay"));
        Assert.Equal(1500, Y("Panel"));
        Run("click Counter1/Plus", "click AskNewGame", "wait 1", "click Yes");
        // Yes starts a new game, so Counter1's saved 11 is gone and the read gives 0.
        Assert.Equal(0, PlayerPrefs.GetInt("SCORE_CONTAINER_VALUE1", 0));
        Assert.NotNull(Host.Find("ChooseAvatar"));
    }

    [Fact]
    public void CountersPanelSlidesInAndOut()
    {
        Run(StartGame);
        Run("click ShowCounters", "wait 1");
        Assert.Equal(0, Host.Find("Counters").transform.localPosition.x);
        Run("click HideCounters", "wait 1");
        Assert.Equal(1300, Host.Find("Counters").transform.localPosition.x);
    }

    [Fact]
    public void HandledClickPlaysTheClickSound()
    {
        // The stub AudioSource prints this line, named after the Sound object, when Play is
        // called.
        Assert.Contains("AudioSource Sound played", Run("click NewGame"));
    }
}
