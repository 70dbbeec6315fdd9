// The start: plays the host's part on the stand-in engine, runs frames, feeds keys, touches, taps
// and pointer events, and prints what each of the nine jobs did.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    static void Say(string line) => Console.WriteLine("   " + line);

    /// <summary>
    /// Width x height of the image's sprite rect, e.g. 64x64 for a Blank sprite.
    /// </summary>
    static string Size(Image image) => $"{image.sprite.rect.width}x{image.sprite.rect.height}";

    public static void Main()
    {
        // A fixed step keeps per-frame easing repeatable; at 0.01 the touch test sees the released
        // base cover 60% of its gap home in one frame.
        Time.deltaTime = 0.01f;

        Console.WriteLine("1. Level menu");
        // Two boards of 3 and 2 buttons; the frame runs each behaviour's Start and Update, after
        // which the level test reads labels #1 to #5 across the boards.
        var menu = Scenes.LevelMenu(3, 2);
        var sound = Scenes.Sound();
        Host.Frame();
        foreach (Transform board in menu.transform.GetChild(0))
        {
            Say("board: " + string.Join(" ", board.Cast<Transform>().Select(level => level.GetComponent<ItemLevel>().TxtLevel.text)));
        }

        Console.WriteLine("2. Start a level: tap on #4");
        // Set non-zero so the print shows the tap putting it back to 0, as the level test expects.
        ManagerController.Score = 7;
        // Boards, then the second board, then its first button: level 4, since the first board
        // holds 3.
        menu.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<Button>().onClick.Invoke();
        // No OnSound pref is set, so GetInt gives 0, the case in which the level test expects the
        // start sound to play.
        Say($"State {PlayerPrefs.GetInt("State")}, Score {ManagerController.Score}, loaded {Application.loadedLevelName}, sound played {sound.AudioStartGame.isPlaying}");

        Console.WriteLine("3. Board block");
        var manager = Scenes.Board(3, 3);
        for (int row = 0; row < 3; row++)
        {
            for (int coll = 0; coll < 3; coll++)
            {
                // Sprite numbers 1 to 3 run diagonally: [0,0] gets 1, [0,1] gets 2, [1,2] gets
                // 1+(3%3)=1; the block test shows number 1 choosing ImgsBlock[0].
                manager.Blocks[row, coll].Init(1 + (row + coll) % 3, row, coll, "Block");
                // All blocks start hidden so the print shows only what Reset brings back.
                manager.Blocks[row, coll].gameObject.SetActive(false);
            }
        }
        Say(string.Join(" ", manager.Blocks.Cast<Block>().Select(block => $"{block.name}:{block.tag}:{block.GetComponent<SpriteRenderer>().sprite.name}")));
        // For Block[1,0] the block test sees Reset re-activate the 2x2 square from that cell down
        // and to the right.
        manager.Blocks[1, 1].Reset();
        Say("Reset of Block[1,1] re-activated " + string.Join(" ", manager.Blocks.Cast<Block>().Where(block => block.gameObject.activeSelf).Select(block => block.name)));

        Console.WriteLine("4. Pressable button");
        // With scaling on, the button test expects scale 0.9 while pressed.
        var button = Scenes.PressButton(true);
        Host.Frame();
        var look = button.transform.FindChild("Animation").GetComponent<Image>();
        // Enter and down switch to the press sprite and PressColor; exit and up return to the
        // normal look.
        foreach (var (pointer, send) in new (string, Action)[] { ("enter", () => button.OnPointerEnter(null)),
            ("exit", () => button.OnPointerExit(null)), ("down", () => button.OnPointerDown(null)), ("up", () => button.OnPointerUp(null)) })
        {
            send();
            Say($"{pointer}: sprite {look.sprite.name}, {look.color}, scale {button.transform.localScale}");
        }

        Console.WriteLine("5. Joystick by keyboard");
        // With no Joytick pref the joystick takes Dynamic2, per the joystick tests.
        PlayerPrefs.DeleteAll();
        var joystick = Scenes.Joystick();
        Host.Frame();
        // A held key takes effect on the next frame; in the down-arrow test that frame puts the
        // thumb one radius from the base and sets Delta to the unit direction.
        Input.heldKeys.Add(KeyCode.LeftArrow);
        Host.Frame();
        Say($"Radius {joystick.Radius}; left arrow held: base {joystick.Joytick.anchoredPosition}, thumb {joystick.Thumb.anchoredPosition}, Delta {joystick.Delta}");
        Input.heldKeys.Clear();

        Console.WriteLine("6. Joystick by touch: press at (150, 450), drag to (300, 400), release");
        // Each pass sets the pref before building a new joystick, so the new one runs in that
        // mode.
        foreach (var mode in Enum.GetValues<JoytickMode>())
        {
            PlayerPrefs.SetInt("Joytick", (int)mode);
            joystick = Scenes.Joystick();
            Host.Frame();
            // (150, 450) lies inside the touch area: its offset from the area centre (200, 300) is
            // (-50, 150), within the half-size (200, 300).
            Input.touches.Add(new Touch(new Vector2(150, 450)));
            // The event data is null; the press position comes from Input.touches.
            joystick.OnPointerDown(null);
            Say($"{joystick.JoytickMode}: press: base {joystick.Joytick.anchoredPosition}, thumb {joystick.Thumb.anchoredPosition}");
            Input.touches[0] = new Touch(new Vector2(300, 400));
            // 60 drag frames give the eased base time to settle; the tests use 40.
            for (int i = 0; i < 60; i++)
            {
                joystick.OnDrag(null);
                Host.Frame();
            }
            Say($"  drag: base {joystick.Joytick.anchoredPosition}, thumb {joystick.Thumb.anchoredPosition}, Delta {joystick.Delta}");
            joystick.OnPointerUp(null);
            Input.touches.Clear();
            Host.Frame();
            Say($"  a frame after release the base eases home to {joystick.Joytick.anchoredPosition}");
        }
        // Its offset (400, 0) from the area centre exceeds the half-width 200.
        Input.touches.Add(new Touch(new Vector2(600, 300)));
        joystick.OnPointerDown(null);
        Say($"a press whose touch (600, 300) is outside the rect keeps the last touch position: base {joystick.Joytick.anchoredPosition}");
        joystick.OnPointerUp(null);
        Input.touches.Clear();

        Console.WriteLine("7. Joystick mode picker: click Mode1");
        var picker = Scenes.ModePicker(joystick);
        // Mode1 sits at y -60; the picker test shows the marker taking the button's y and keeping
        // x at -100.
        picker.ModeClick(picker.ListModes[1]);
        Say($"mode {joystick.JoytickMode}, marker at {picker.SelectObject.anchoredPosition}, scale {picker.SelectObject.localScale}");

        Console.WriteLine("8. More games, XML feed");
        // The prefab is registered under "MoreGame" in Resources before ShowMoreGame runs.
        Scenes.MoreGamePrefab();
        MoreGame.ShowMoreGame();
        // Each frame advances every running coroutine by one step.
        for (int i = 0; i < 3; i++) Host.Frame();
        var items = MoreGame.Instance.Moregames;
        foreach (var item in items)
        {
            item.OnPointerClick(null);
            // Application.openedURLs records each OpenURL call, so Last() is the URL this tap
            // opened.
            Say($"{item.name}: image {Size(item)}, {item.color}, scale {item.transform.localScale}; tap opened {Application.openedURLs.Last()}");
        }
        MoreGame.Instance.HideMoreGame();
        Say("HideMoreGame: items enabled " + string.Join(" ", items.Select(item => item.enabled)));
        MoreGame.ShowMoreGame();
        Say("ShowMoreGame again: items enabled " + string.Join(" ", items.Select(item => item.enabled)));

        Console.WriteLine("9. More games, JSON feed");
        var panel = Scenes.MoreGame2Panel();
        panel.gameObject.SetActive(true);
        // Enabling woke the panel at once; the two frames step any coroutines it started.
        Host.Frame();
        Host.Frame();
        // GetString gives an empty string for a missing key, so 0 characters means nothing was
        // stored.
        Say($"kept in PlayerPrefs: {PlayerPrefs.GetString("moregame").Length} characters; links {string.Join(" ", panel.MoregameInfor)}; images {string.Join(" ", panel.MoreGameItemsUi.Select(Size))}");
        panel.MoreGameItemsUi[2].GetComponent<Button>().onClick.Invoke();
        // Quit's onClick calls panel.OnButtonQuitClick, wired in Scenes.
        panel.transform.FindChild("Quit").GetComponent<Button>().onClick.Invoke();
        Say($"tap on image 3 opened {Application.openedURLs.Last()}; quit: panel active {panel.gameObject.activeSelf}");
    }
}
