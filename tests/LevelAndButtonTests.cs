/*
 * Checks level numbering and starting a level, block setup and reset, and the pressable button's
 * look and events, each on a scene from Scenes. PlayerPrefs, SoundController.Intance and
 * ManagerController.Score are statics that persist between tests, so tests that read them set or
 * clear them first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's objects, prefs and input are shared statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelAndButtonTests
{
    [Fact]
    public void LevelMenuNumbersButtonsBoardByBoard()
    {
        var menu = Scenes.LevelMenu(3, 2);
        Host.Frame();
        // Child 0 holds the boards; flattening them in order gives levels numbered 1 to 5 with
        // labels #1 to #5.
        var levels = menu.transform.GetChild(0).Cast<Transform>().SelectMany(board => board.Cast<Transform>())
            .Select(level => level.GetComponent<ItemLevel>()).ToList();
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, levels.Select(level => level.Level));
        Assert.Equal(new[] { "#1", "#2", "#3", "#4", "#5" }, levels.Select(level => level.TxtLevel.text));
    }

    [Theory]
    [InlineData(0, true, true)]
    [InlineData(1, true, false)]
    [InlineData(0, false, false)]
    public void TapOnLevelStartsItWithTheSoundWhenOn(int onSound, bool withSoundController, bool played)
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("OnSound", onSound);
        // An earlier test's controller may have left Intance set in its Awake; clearing it makes
        // the no-controller case real.
        SoundController.Intance = null;
        var sound = withSoundController ? Scenes.Sound() : null;
        var menu = Scenes.LevelMenu(2, 2);
        Host.Frame();
        ManagerController.Score = 9;
        Application.loadedLevelName = null;
        // Board 2, button 2: level 4, since board 1 holds two.
        menu.transform.GetChild(0).GetChild(1).GetChild(1).GetComponent<Button>().onClick.Invoke();
        Assert.Equal(0, ManagerController.Score);
        Assert.Equal(4, PlayerPrefs.GetInt("State"));
        Assert.Equal("GameScene", Application.loadedLevelName);
        // The sound plays only with OnSound 0 and a SoundController present.
        Assert.Equal(played, sound != null && sound.AudioStartGame.isPlaying);
    }

    [Fact]
    public void BlockInitShowsItsIdsSpriteAndResetReactivatesOnlyItsTwoByTwo()
    {
        var manager = Scenes.Board(3, 3);
        // All blocks are hidden first, so only Reset's work shows.
        foreach (var block in manager.Blocks) block.gameObject.SetActive(false);
        var first = manager.Blocks[1, 0];
        // Block number 1 picks ImgsBlock[0]; the name shows the row and column as Block[1,0].
        first.Init(1, 1, 0, "Block");
        Assert.Equal(("Block[1,0]", "Block"), (first.name, first.tag));
        Assert.Same(manager.ImgsBlock[0], first.GetComponent<SpriteRenderer>().sprite);
        first.Reset();
        var active = new List<(int, int)>();
        for (int row = 0; row < 3; row++)
            for (int coll = 0; coll < 3; coll++)
                if (manager.Blocks[row, coll].gameObject.activeSelf) active.Add((row, coll));
        // Rows 1 and 2, columns 0 and 1: the 2x2 square from [1,0] down and to the right, listed
        // row by row.
        Assert.Equal(new[] { (1, 0), (1, 1), (2, 0), (2, 1) }, active);
    }

    [Theory]
    [InlineData(true, 0.9f)]
    [InlineData(false, 1f)]
    public void ButtonShowsPressLookWhilePressedAndFiresEachEvent(bool scaleWhenPress, float pressScale)
    {
        var button = Scenes.PressButton(scaleWhenPress);
        Host.Frame();
        var look = button.transform.FindChild("Animation").GetComponent<Image>();
        var fired = new List<string>();
        button.OnEnterEvent.AddListener(() => fired.Add("enter"));
        button.OnExitEvent.AddListener(() => fired.Add("exit"));
        button.OnPointerDownEvent.AddListener(() => fired.Add("down"));
        button.OnPointerUpEvent.AddListener(() => fired.Add("up"));
        button.OnClickEvent.AddListener(() => fired.Add("click"));
        void AssertLook(bool pressed)
        {
            Assert.Same(pressed ? button.PressSprite : button.NormalSprite, look.sprite);
            Assert.Equal(pressed ? button.PressColor : button.NormalColor, look.color);
            // Only x is compared, to three decimals.
            Assert.Equal(pressed ? pressScale : 1f, button.transform.localScale.x, 3);
        }
        AssertLook(false);
        button.OnPointerEnter(null);
        AssertLook(true);
        button.OnPointerExit(null);
        AssertLook(false);
        button.OnPointerDown(null);
        AssertLook(true);
        button.OnPointerUp(null);
        AssertLook(false);
        // The click is checked only for its event; each handler fires its own event exactly once,
        // in call order.
        button.OnPointerClick(null);
        Assert.Equal(new[] { "enter", "exit", "down", "up", "click" }, fired);
    }
}
