/*
 * Drives the emotion puzzle through a Level1Scene: dialog typing and skipping, the action menu,
 * hearts, emotion levels and finishing the level. Started builds a scene and runs it briefly so
 * its dialog has begun. Take chooses and then confirms, so every action test goes through
 * ChooseAction before ConfirmAction. The heart count and the emotion levels are static, read
 * through HeartControl.currentNun and Scene.Levels. Tests therefore set them directly, with
 * currentNun and SetEmotions, before each action whose result they check.
 */
using UnityEngine;
using Xunit;

public class EmotionPuzzleTests
{
    /// <summary>
    /// The default text is a single line spoken by A; 0.1 s of 0.02 s frames lets the dialog start
    /// before the test acts.
    /// </summary>
    private static Level1Scene Started(string dialogText = "A\nHello")
    {
        Level1Scene scene = new Level1Scene(dialogText);
        Scene.Run(0.1f);
        return scene;
    }

    /// <summary>
    /// Both calls are needed: as the first test shows, a confirm with no current choice changes
    /// nothing.
    /// </summary>
    private static void Take(Level1Scene scene, int index)
    {
        scene.actions.ChooseAction(index);
        scene.actions.ConfirmAction();
    }

    [Fact]
    public void DialogTypesSkipsClosesAndOpensTheMenus()
    {
        // Lines alternate speaker and speech; the test expects speaker A to show face01 and B to
        // show face02.
        Level1Scene scene = new Level1Scene("A\nHello there\nB\nHi\nA\nBye");
        DialogSystem dialog = scene.dialog;
        // After one 0.02 s frame only "H" is shown, so the line is revealed a character at a time.
        Host.Frame(0.02f);
        Assert.Equal("H", dialog.textLabel.text);
        Assert.Same(dialog.face01, dialog.faceImage.texture);
        // R while a line is still typing shows all of it; typing alone could not finish "Hello
        // there" in these few frames.
        Scene.Press(KeyCode.R);
        Scene.Run(0.1f);
        Assert.Equal("Hello there", dialog.textLabel.text);

        // R on a finished line moves to the next speaker and line; a second of frames is enough to
        // type "Hi".
        Scene.Press(KeyCode.R);
        Scene.Run(1);
        Assert.Equal("Hi", dialog.textLabel.text);
        Assert.Same(dialog.face02, dialog.faceImage.texture);
        Scene.Press(KeyCode.R);
        Scene.Run(1);
        // R on the last line closes the dialog object.
        Scene.Press(KeyCode.R);
        Assert.False(dialog.gameObject.activeSelf);

        // The final check's text shows the dialog again, and its last R opens the selection menu.
        scene.manager.isFinal = true;
        // The text uses CRLF endings, and the shown line is expected without a trailing carriage
        // return.
        Level1Manager.SetDialog(new TextAsset("B\r\nWhat should I do?"));
        Scene.Run(1);
        Assert.Equal("What should I do?", dialog.textLabel.text);
        Assert.Same(dialog.face02, dialog.faceImage.texture);
        // With isFinal set, the last R keeps the dialog up and adds the selection box.
        Scene.Press(KeyCode.R);
        Assert.True(dialog.selectionBox.activeSelf);
        Assert.True(dialog.gameObject.activeSelf);

        // OpenActionMenu swaps the dialog and selection box for the skill menu and its button; a
        // second call after a choice closes the skill menu.
        dialog.OpenActionMenu();
        Assert.True(dialog.skilMenu.activeSelf);
        Assert.True(dialog.button.activeSelf);
        Assert.False(dialog.gameObject.activeSelf);
        Assert.False(dialog.selectionBox.activeSelf);
        scene.actions.ChooseAction(1);
        dialog.OpenActionMenu();
        Assert.False(dialog.skilMenu.activeSelf);

        // Opening the skill menu again clears the choice, so confirming does nothing.
        dialog.OpenActionMenu();
        // Hearts stay at 3 and levels at (1, 1, 1), the starting values the other tests also rely
        // on.
        scene.actions.ConfirmAction();
        Assert.Equal(3, HeartControl.currentNun);
        Assert.Equal((1, 1, 1), Scene.Levels());
    }

    [Fact]
    public void TakingActionsCostsHeartsChangesLevelsAndFinishesTheLevel()
    {
        Level1Scene scene = Started();
        // A second manager is destroyed and leaves the first as the one the static calls use.
        Level1Scene.Add<Level1Manager>("second manager");
        Host.Frame(0.02f);
        scene.manager.isFinal = true;
        scene.dialog.OpenActionMenu();

        // Action 2 needs a gift and hasGift is false, so it is refused with a tip, costs one heart
        // (3 to 2) and leaves the levels unchanged.
        Take(scene, 2);
        Assert.Contains("can't do action: Gift", scene.manager.tipText.text);
        Assert.True(scene.manager.tipBox.gameObject.activeSelf);
        Assert.Equal(2, HeartControl.currentNun);
        Assert.Equal((1, 1, 1), Scene.Levels());
        // A second confirm without a new choice leaves hearts at 2.
        scene.actions.ConfirmAction();
        Assert.Equal(2, HeartControl.currentNun);
        // The heart icons update on the next frame: with two left, index 2 is hidden and index 1
        // still shows.
        Host.Frame(0.02f);
        Assert.False(scene.hearts.hearts[2].gameObject.activeSelf);
        Assert.True(scene.hearts.hearts[1].gameObject.activeSelf);

        // Action 1 rates -1 in (1, 1, 1) in the table below: the wrong action costs two hearts, 3
        // to 1, and changes the levels.
        HeartControl.currentNun = 3;
        Take(scene, 1);
        Assert.Contains("not the correct action", scene.manager.tipText.text);
        Assert.Equal(1, HeartControl.currentNun);
        Assert.NotEqual((1, 1, 1), Scene.Levels());

        Level1Manager.SetEmotions(1, 1, 1);
        scene.manager.hasGift = true;
        scene.manager.giftPro = 1;
        // Action 2 rates 1 in (1, 1, 1), yet with giftPro at 1 it still fails: no heart is lost,
        // but the levels move.
        Take(scene, 2);
        Assert.Contains("does not always get correct result", scene.manager.tipText.text);
        Assert.Equal(1, HeartControl.currentNun);
        Assert.NotEqual((1, 1, 1), Scene.Levels());

        Level1Manager.SetEmotions(1, 1, 1);
        // With giftPro at -1 the gift succeeds and happiness rises from 1 to 2.
        scene.manager.giftPro = -1;
        Take(scene, 2);
        Scene.Run(0.1f);
        Assert.Equal((1, 1, 2), Scene.Levels());
        Assert.Equal(2, scene.sliders.happinessSlider.value);
        Assert.False(scene.manager.isFinished);

        // Action 5 rates 1 in (1, 1, 2); with laughPro at -1 it succeeds and finishes the level.
        // About 3 s later the levels read (0, 0, 2) and the kid thanks the player, and after 3 s
        // more the tip box is hidden.
        scene.manager.laughPro = new[] { -1f, -1f };
        Take(scene, 5);
        Assert.Contains("Congratulation", scene.manager.tipText.text);
        Assert.True(scene.manager.isFinished);
        Scene.Run(3);
        Assert.Equal((0, 0, 2), Scene.Levels());
        Assert.Equal("Thank you, I feel much better now!", scene.dialog.textLabel.text);
        Scene.Run(3);
        Assert.False(scene.manager.tipBox.gameObject.activeSelf);
    }

    [Fact]
    public void LosingTheLastHeartEndsTheGame()
    {
        Level1Scene scene = Started();
        scene.dialog.OpenActionMenu();
        HeartControl.currentNun = 1;
        // Action 6 is refused without a manager flag set, as the CanDoAction test shows. That
        // costs the last heart, so the game-over UI shows a hearts message and timeScale drops to
        // 0.
        Take(scene, 6);
        Host.Frame(0.02f);
        Assert.True(scene.manager.gameOverUI.activeSelf);
        Assert.Contains("hearts", scene.manager.gameOverText.text);
        Assert.Equal(0, Time.timeScale);
        Assert.False(scene.hearts.hearts[0].gameObject.activeSelf);
    }

    [Fact]
    public void IsCorrectActionRatesEveryActionInEachState()
    {
        // Each row is fear, anger and happiness, then the expected rating for action indexes 0 to
        // 7. The earlier tests treat 1 as the correct action and -1 as the wrong one. The finished
        // state (0, 0, 2) rates every action -1.
        var table = new (int, int, int, int[])[]
        {
            (1, 1, 1, new[] { 0, -1, 1, 1, -1, 0, 0, -1 }),
            (1, 1, 2, new[] { 1, -1, -1, -1, -1, 1, 1, -1 }),
            (2, 2, 0, new[] { -1, 1, -1, -1, -1, -1, -1, -1 }),
            (2, 1, 1, new[] { -1, 0, -1, -1, 1, -1, -1, -1 }),
            (0, 0, 2, new[] { -1, -1, -1, -1, -1, -1, -1, -1 }),
        };
        foreach ((int f, int a, int h, int[] expected) in table)
        {
            EmotionSliderControl.fearLevel = f;
            EmotionSliderControl.angerLevel = a;
            EmotionSliderControl.happinessLevel = h;
            for (int index = 0; index < expected.Length; index++)
            {
                // IsCorrectAction is expected to depend only on the static levels and the action's
                // index.
                Assert.True(expected[index] == Level1Manager.IsCorrectAction(new Action { index = index }), $"({f}, {a}, {h}) action {index}");
            }
        }
    }

    [Fact]
    public void WrongActionsWorsenTheLevelsByState()
    {
        Level1Scene scene = Started();
        scene.dialog.OpenActionMenu();
        // A large heart count keeps the repeated wrong actions from ending the game.
        HeartControl.currentNun = 1000;
        // Each row gives starting levels, a wrong action and the expected levels. From (2, 2, 0)
        // action 5 leaves the levels unchanged. From (2, 1, 1) action 5 moves them to (2, 2, 0).
        // From (1, 1, 2) action 1 lowers happiness to give (1, 1, 1).
        foreach ((int f, int a, int h, int action, (int, int, int) after) in new[] { (2, 2, 0, 5, (2, 2, 0)), (2, 1, 1, 5, (2, 2, 0)), (1, 1, 2, 1, (1, 1, 1)) })
        {
            Level1Manager.SetEmotions(f, a, h);
            Take(scene, action);
            Assert.Equal(after, Scene.Levels());
        }
        // Action 1 from (1, 1, 1) must change the levels on each of 200 tries, so no outcome it
        // picks may leave them at (1, 1, 1).
        for (int x = 0; x < 200; x++)
        {
            Level1Manager.SetEmotions(1, 1, 1);
            Take(scene, 1);
            Assert.NotEqual((1, 1, 1), Scene.Levels());
        }
    }

    [Fact]
    public void CanDoActionNeedsEachPrecondition()
    {
        Level1Scene scene = Started();
        // These are the expected CanDoAction results with all four manager flags false, then with
        // all four true. Indexes 1, 4 and 5 need no flag. The last entry uses index 99, which is
        // refused either way.
        bool[] without = { false, true, false, false, true, true, false, false };
        bool[] with = { true, true, true, true, true, true, true, false };
        for (int index = 0; index < 8; index++)
        {
            Action action = new Action { index = index == 7 ? 99 : index };
            Assert.Equal(without[index], Level1Manager.CanDoAction(action));
            scene.manager.withinMusic = scene.manager.hasGift = scene.manager.hasToy = scene.manager.learnSong = true;
            Assert.Equal(with[index], Level1Manager.CanDoAction(action));
            scene.manager.withinMusic = scene.manager.hasGift = scene.manager.hasToy = scene.manager.learnSong = false;
        }
    }
}
