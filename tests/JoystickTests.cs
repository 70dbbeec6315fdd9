/*
 * Checks the joystick on the 800x600 scene from Scenes: arrow keys, touches in each JoytickMode,
 * the events it fires and the mode picker. Each test builds a fresh joystick after clearing the
 * shared PlayerPrefs and Input statics, then runs one frame so Start has run. It then feeds
 * touches and calls the pointer handlers with null event data. Drags repeat OnDrag plus a frame so
 * eased positions settle before they are compared to two decimals.
 */
using UnityEngine;
using Xunit;

public class JoystickTests
{
    /// <summary>
    /// Where Scenes puts both base and thumb.
    /// </summary>
    static readonly Vector2 Home = new Vector2(150, 150);

    static JoytickControl Joystick(JoytickMode? mode)
    {
        // Prefs and input are statics left over from other tests, so they are cleared first; a
        // null mode leaves the pref unset so that the default is tested.
        PlayerPrefs.DeleteAll();
        if (mode != null) PlayerPrefs.SetInt("Joytick", (int)mode);
        Input.heldKeys.Clear();
        Input.touches.Clear();
        var joystick = Scenes.Joystick();
        Host.Frame();
        return joystick;
    }

    static JoytickControl Press(JoytickMode mode, Vector2 at)
    {
        var joystick = Joystick(mode);
        Input.touches.Add(new Touch(at));
        joystick.OnPointerDown(null);
        return joystick;
    }

    static void Drag(JoytickControl joystick, Vector2 to)
    {
        // Moves the only touch; 40 rounds of OnDrag plus a frame let the eased base settle.
        Input.touches[0] = new Touch(to);
        for (int i = 0; i < 40; i++)
        {
            joystick.OnDrag(null);
            Host.Frame();
        }
    }

    static void Near(Vector2 expected, Vector2 actual)
    {
        Assert.Equal(expected.x, actual.x, 2);
        Assert.Equal(expected.y, actual.y, 2);
    }

    static void At(JoytickControl joystick, Vector2 joytick, Vector2 thumb)
    {
        Near(joytick, joystick.Joytick.anchoredPosition);
        Near(thumb, joystick.Thumb.anchoredPosition);
    }

    [Fact]
    public void ArrowKeyPutsThumbRadiusTowardItAndNoKeyEndsTheMove()
    {
        var joystick = Joystick(null);
        int moves = 0, ends = 0;
        joystick.OnMove.AddListener(() => moves++);
        joystick.OnEndMove.AddListener(() => ends++);
        Assert.Equal(60, joystick.Radius);
        // Down arrow: the thumb goes one radius below Home, to (150, 90), Delta becomes (0, -1)
        // and one OnMove fires; releasing the key gives one OnEndMove on the next frame.
        Input.heldKeys.Add(KeyCode.DownArrow);
        Host.Frame();
        Near(new Vector2(150, 90), joystick.Thumb.anchoredPosition);
        Assert.Equal(Vector2.down, joystick.Delta);
        Assert.Equal((1, 0), (moves, ends));
        Input.heldKeys.Clear();
        Host.Frame();
        Assert.Equal((1, 1), (moves, ends));
    }

    [Fact]
    public void TouchPlacesBaseAndThumbAsTheModeSays()
    {
        Time.deltaTime = 0.05f;
        Vector2 above = new Vector2(150, 450), capped = new Vector2(150, 400), to = new Vector2(300, 400);
        Assert.Equal(JoytickMode.Dynamic2, Joystick(null).JoytickMode);

        // Static: the base stays at Home and the thumb is held to the radius, at (150, 210) for a
        // touch straight up.
        var joystick = Press(JoytickMode.Static, above);
        At(joystick, Home, new Vector2(150, 210));
        Drag(joystick, to);
        // Worked case: to minus Home is (150, 250), length about 291.5, so the thumb lands near
        // (180.9, 201.4).
        At(joystick, Home, Home + (to - Home).normalized * 60);
        Near((to - Home).normalized, joystick.Delta);

        joystick = Press(JoytickMode.Dynamic1, above);
        // Dynamic1: the touch is capped to (150, 400) with the base 60 below it; after the drag
        // the thumb is at the touch and the base 60 behind.
        At(joystick, new Vector2(150, 340), capped);
        Drag(joystick, to);
        Near(to, joystick.Thumb.anchoredPosition);
        Assert.Equal(60, (joystick.Thumb.anchoredPosition - joystick.Joytick.anchoredPosition).magnitude, 1);

        joystick = Press(JoytickMode.Dynamic2, above);
        // Dynamic2 and Dynamic3 put base and thumb at the capped touch with Delta zero; Dynamic2's
        // base then stays put while its thumb stops 60 to the right.
        At(joystick, capped, capped);
        Assert.Equal(Vector2.zero, joystick.Delta);
        Drag(joystick, to);
        At(joystick, capped, new Vector2(210, 400));

        joystick = Press(JoytickMode.Dynamic3, above);
        At(joystick, capped, capped);
        Drag(joystick, to);
        // Dynamic3's base follows to 60 behind the thumb: (240, 400).
        At(joystick, new Vector2(240, 400), to);
        Near(Vector2.right, joystick.Delta);
    }

    [Fact]
    public void TouchFiresStartMoveEndSkipsTouchesOutsideAndTheBaseEasesHome()
    {
        Time.deltaTime = 0.01f;
        var joystick = Joystick(null);
        int starts = 0, moves = 0, ends = 0;
        joystick.OnStartMove.AddListener(() => starts++);
        joystick.OnMove.AddListener(() => moves++);
        joystick.OnEndMove.AddListener(() => ends++);
        // (600, 300) is 400 from the area centre in x, past the half-width 200, so only (100, 200)
        // is inside.
        Input.touches.Add(new Touch(new Vector2(600, 300)));
        Input.touches.Add(new Touch(new Vector2(100, 200)));
        joystick.OnPointerDown(null);
        At(joystick, new Vector2(100, 200), new Vector2(100, 200));
        // Now only the outside touch is left, and the drag must leave both rects where they were.
        Input.touches.RemoveAt(1);
        joystick.OnDrag(null);
        Host.Frame();
        At(joystick, new Vector2(100, 200), new Vector2(100, 200));
        Assert.Equal((1, 1, 0), (starts, moves, ends));
        joystick.OnPointerUp(null);
        Assert.Equal(1, ends);
        Host.Frame();
        // One frame at deltaTime 0.01 moves the released base from (100, 200) to (130, 170): 30 of
        // the 50 units toward Home on each axis, 60% of the gap.
        At(joystick, new Vector2(130, 170), new Vector2(130, 170));
    }

    [Fact]
    public void ModeClickPicksTheButtonsModeAndMovesTheMarker()
    {
        var joystick = Joystick(null);
        var picker = Scenes.ModePicker(joystick);
        picker.ModeClick(picker.ListModes[3]);
        Assert.Equal(JoytickMode.Dynamic3, joystick.JoytickMode);
        // ListModes[3] sits at (0, -180); the marker takes its y and keeps x at -100.
        Assert.Equal(new Vector2(-100, -180), picker.SelectObject.anchoredPosition);
        Assert.Equal(Vector3.one, picker.SelectObject.localScale);
    }
}
