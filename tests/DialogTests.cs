/*
 * Tests the dialog controller on the built map scene: which page a level or world state opens, how
 * clicks and frame time step through a page, and what closing or skipping does. xUnit runs the
 * constructor for each test, so every test starts from MapScene.Build and counts
 * ClosingDialogEvent calls in closed. A click acts only in the frame after Engine.Click, so each
 * click is paired with an Engine.Frame call.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using MelsaVo;

public class DialogTests
{
    readonly DialogsController dialogs;
    int closed;

    public DialogTests()
    {
        MapScene.Build();
        dialogs = DialogsController.Instance;
        dialogs.ClosingDialogEvent.AddListener(() => closed++);
    }

    /// <summary>
    /// Marks page index to autoplay once level `level` is in state `state`, and returns the page
    /// for further checks.
    /// </summary>
    DialogPage LevelPage(int index, int level, LevelStates state)
    {
        DialogPage page = dialogs.DialogPages[index];
        page.Autoplay = true;
        page.LevelIdToAvailable = level;
        page.LevelToAvailableState = state;
        return page;
    }

    [Fact]
    public void LevelDialogs()
    {
        LevelPage(0, 1, LevelStates.Available);
        dialogs.Initialize();
        Assert.Equal(1, dialogs.CurrentPage.Id);
        Assert.Equal("The forest wakes: thirty stars already!", dialogs.DialogText.text);
        Assert.True(dialogs.BackgroundImage.gameObject.activeSelf);
        Assert.True(dialogs.DialogIsAchieved(1));
        Assert.False(dialogs.DialogIsAchieved(2));
        Assert.Equal(0, closed);
    }

    [Fact]
    public void LevelDialogStates()
    {
        // After PassLevels(4), a page waiting for level 5 to be Passed is expected not to open:
        // Initialize raises one close, and OpenDialog shows nothing either.
        MapScene.PassLevels(4);
        LevelPage(0, 5, LevelStates.Passed);
        dialogs.Initialize();
        Assert.False(dialogs.DialogIsActive());
        Assert.Equal(1, closed);
        dialogs.OpenDialog();
        Assert.False(dialogs.DialogIsActive());

        LevelPage(0, 5, LevelStates.Open);
        dialogs.OpenDialog();
        Assert.Equal(1, dialogs.CurrentPage.Id);
        dialogs.SkipDialog();
        dialogs.Initialize();
        Assert.False(dialogs.DialogIsActive());

        LevelPage(1, 5, LevelStates.Available);
        dialogs.Initialize();
        Assert.Equal(2, dialogs.CurrentPage.Id);
    }

    [Fact]
    public void WorldDialogs()
    {
        MapScene.PassLevels(40);
        // Pages at indexes 0, 1 and 3 autoplay, but index 0 waits on level 81 and page 2 is marked
        // shown, so InitializeWorld is expected to pick page 4.
        dialogs.DialogPages[0].Autoplay = dialogs.DialogPages[1].Autoplay = dialogs.DialogPages[3].Autoplay = true;
        dialogs.DialogPages[0].LevelIdToAvailable = 81;
        Scene.Profile.SetDialogsShowedStateWithId(2, true);
        dialogs.InitializeWorld();
        Assert.Equal(4, dialogs.CurrentPage.Id);
        dialogs.CheckDialog();
        Assert.Equal(4, dialogs.CurrentPage.Id);
        dialogs.NextStep();
        dialogs.NextStep();
        closed = 0;
        dialogs.CheckDialog();
        Assert.False(dialogs.DialogIsActive());
        Assert.Equal(1, closed);
    }

    [Fact]
    public void DialogSteps()
    {
        int ended = 0;
        dialogs.DialogPages[0].EndDialogEvent.AddListener(() => ended++);
        AudioController.Instance.Track.volume = 0.3f;
        dialogs.EnablePage("World1_1");
        Assert.True(dialogs.DialogIsActive());
        // A click 0.5 s into the page is expected to keep the first line, and a click once 1.1 s
        // have passed to move to the second.
        Engine.Click();
        Engine.Frame(0.5f);
        Assert.Equal("The forest wakes: thirty stars already!", dialogs.DialogText.text);
        Engine.Frame(0.6f);
        Engine.Click();
        Engine.Frame(0.1f);
        Assert.Equal("Keep going, the path goes deeper.", dialogs.DialogText.text);
        Engine.Frame(1.1f);
        Engine.Click();
        Engine.Frame(0.1f);
        Assert.False(dialogs.DialogIsActive());
        Assert.False(dialogs.BackgroundImage.gameObject.activeSelf);
        Assert.Equal((1, 1), (ended, closed));
        Assert.Equal(1f, AudioController.Instance.Track.volume);
    }

    [Fact]
    public void DialogStepRules()
    {
        GameObject happy = new GameObject("happy"), sad = new GameObject("sad");
        dialogs.CharactersEmoji.Add(new CharackterEmoji { CharacterID = '1', CharacterEmotions = new List<EmojiElement>
            { new EmojiElement { EmojiIndex = EmojiType.Happy, CharacterEmotions = happy }, new EmojiElement { EmojiIndex = EmojiType.Sad, CharacterEmotions = sad } } });
        Sprite stepBackground = new Sprite(), world1Background = new Sprite();
        dialogs._allBack = new[] { world1Background };
        // With argument 21 the step's own sprite and colour are expected on the background, with
        // 22 the first entry of _allBack; character '1' shows Happy and hides Sad.
        DialogStep step = new DialogStep(DialogAnimations.Character1Talk, "World1_1_1", 1, 5, false, false, EmojiType.Happy) { StepBackgroundSprite = stepBackground, StepColor = Color.gray };
        dialogs.ShowStep(step, 21);
        Assert.Same(stepBackground, dialogs.BackgroundImage.sprite);
        Assert.Equal(Color.gray, dialogs.BackgroundImage.color);
        Assert.False(dialogs.SkipButtonObject.activeSelf);
        Assert.True(happy.activeSelf && !sad.activeSelf);
        dialogs.ShowStep(step, 22);
        Assert.Same(world1Background, dialogs.BackgroundImage.sprite);

        Game.Instance.voice = true;
        dialogs.EnablePage("World1_1");
        Assert.Equal(0.09f, AudioController.Instance.Track.volume);
        Assert.Equal(0.5f, dialogs.audio.volume);
        Engine.Frame(1.1f);
        // Clicks are expected to be ignored while the trophy window is open or
        // Game.Instance.Windows has an entry.
        TrophiesWindowsController.Instance.TrophyWindow.SetActive(true);
        Engine.Click();
        Engine.Frame(0.1f);
        TrophiesWindowsController.Instance.TrophyWindow.SetActive(false);
        Game.Instance.Windows.Add(new GameObject("window"));
        Engine.Click();
        Engine.Frame(0.1f);
        Assert.Equal("The forest wakes: thirty stars already!", dialogs.DialogText.text);
        Game.Instance.Windows.Clear();
        Engine.Frame(4f);
        Assert.Equal("Keep going, the path goes deeper.", dialogs.DialogText.text);
        dialogs.PreviousStep();
        Assert.Equal("The forest wakes: thirty stars already!", dialogs.DialogText.text);

        int ended = 0;
        dialogs.DialogPages[0].EndDialogEvent.AddListener(() => ended++);
        // Skipping page 1 with page 2 on autoplay is expected to end page 1 once, close once, then
        // open page 2.
        dialogs.DialogPages[1].Autoplay = true;
        dialogs.SkipDialog();
        Assert.Equal((1, 1), (ended, closed));
        Assert.Equal(2, dialogs.CurrentPage.Id);
    }
}
