// What the scenes and the MoreGame prefab would hold, built in code in the smallest form that the
// scripts read.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Objects start active; with active false, SetActive hides the object before components are
    /// added, so they are not woken until it or a parent turns on. A null parent leaves it at the
    /// root.
    /// </summary>
    public static GameObject Make(string name, Component parent = null, bool active = true)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent?.transform);
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// The cast holds because every object here is built with a RectTransform.
    /// </summary>
    public static RectTransform MakeRect(string name, Component parent, Vector2 anchoredPosition, Vector2 size)
    {
        var rect = (RectTransform)Make(name, parent).transform;
        rect.anchoredPosition = anchoredPosition;
        rect.sizeDelta = size;
        return rect;
    }

    /// <summary>
    /// A 64x64 sprite; only its rect and name are read.
    /// </summary>
    public static Sprite Blank(string name)
    {
        var sprite = Sprite.Create(new Texture2D(64, 64), new Rect(0, 0, 64, 64), Vector2.zero);
        sprite.name = name;
        return sprite;
    }

    // The first child holds the boards, each board its level buttons.
    public static SettingLevel LevelMenu(params int[] levelsPerBoard)
    {
        var menu = Make("LevelMenu");
        var boards = Make("Boards", menu.transform);
        foreach (var count in levelsPerBoard)
        {
            var board = Make("Board", boards.transform);
            for (int i = 0; i < count; i++)
            {
                var level = Make("Level", board.transform);
                level.AddComponent<Button>();
                level.AddComponent<ItemLevel>().TxtLevel = Make("Text", level.transform).AddComponent<Text>();
            }
        }
        // Added last, so when the active menu wakes it, the boards and buttons already exist.
        return menu.AddComponent<SettingLevel>();
    }

    public static SoundController Sound()
    {
        var sound = Make("Sound");
        var controller = sound.AddComponent<SoundController>();
        // The object is active, so SoundController is woken on adding and its Awake sets Intance
        // before AudioStartGame is assigned.
        controller.AudioStartGame = sound.AddComponent<AudioSource>();
        return controller;
    }

    public static ManagerController Board(int rows, int colls)
    {
        // Awake sets Instance as soon as the component is added; the sprites and grid are filled
        // in after.
        var manager = Make("Manager").AddComponent<ManagerController>();
        manager.ImgsBlock = new[] { Blank("Block1"), Blank("Block2"), Blank("Block3") };
        manager.Blocks = new Block[rows, colls];
        for (int row = 0; row < rows; row++)
        {
            for (int coll = 0; coll < colls; coll++)
            {
                // Blocks are root objects, not children of the manager; each gets its
                // SpriteRenderer before Block is added.
                var block = Make("Block");
                block.AddComponent<SpriteRenderer>();
                manager.Blocks[row, coll] = block.AddComponent<Block>();
            }
        }
        return manager;
    }

    public static ButtonControl PressButton(bool scaleWhenPress)
    {
        var button = Make("Button");
        // The look lives on a child named Animation, which callers find by that name.
        Make("Animation", button.transform).AddComponent<Image>();
        // Added while active, so its Awake and OnEnable run before the sprites and colours below
        // are set; Start waits for the next frame.
        var control = button.AddComponent<ButtonControl>();
        control.NormalSprite = Blank("Normal");
        control.PressSprite = Blank("Press");
        control.NormalColor = Color.white;
        control.PressColor = new Color(0.7f, 0.7f, 0.7f, 1);
        control.ScaleWhenPress = scaleWhenPress;
        return control;
    }

    // An 800x600 overlay canvas whose left half is the joystick's touch area.
    public static JoytickControl Joystick()
    {
        var canvas = Make("Canvas");
        canvas.AddComponent<Canvas>();
        var canvasRect = (RectTransform)canvas.transform;
        canvasRect.sizeDelta = new Vector2(800, 600);
        // RectangleContainsScreenPoint treats position as the centre, so the area at (200, 300)
        // with size 400x600 covers x 0 to 400 and y 0 to 600.
        canvasRect.position = new Vector3(400, 300);
        var area = MakeRect("TouchArea", canvas.transform, Vector2.zero, new Vector2(400, 600));
        area.position = new Vector3(200, 300);
        // Awake and OnEnable run here, before Joytick and Thumb are assigned; callers run a frame
        // so that Start sees both.
        var joystick = area.gameObject.AddComponent<JoytickControl>();
        // Base and thumb both start at (150, 150), which the tests call Home.
        joystick.Joytick = MakeRect("Joytick", area, new Vector2(150, 150), new Vector2(200, 200));
        joystick.Thumb = MakeRect("Thumb", area, new Vector2(150, 150), new Vector2(80, 80));
        return joystick;
    }

    public static JoytickModeControl ModePicker(JoytickControl joystick)
    {
        var picker = Make("ModePicker").AddComponent<JoytickModeControl>();
        picker.Joytick = joystick;
        // The marker starts at x -100; the picker test expects that x to be kept after a click.
        picker.SelectObject = MakeRect("Marker", picker, new Vector2(-100, 0), new Vector2(40, 40));
        picker.ListModes = new List<RectTransform>();
        for (int i = 0; i < 4; i++)
        {
            // Buttons step 60 down, so Mode3 sits at y -180.
            picker.ListModes.Add(MakeRect("Mode" + i, picker, new Vector2(0, -60 * i), new Vector2(160, 50)));
        }
        return picker;
    }

    // The "MoreGame" prefab, built inactive and registered in Resources.
    public static GameObject MoreGamePrefab()
    {
        // Inactive from the start, so neither MoreGame nor the items under it wake until the
        // prefab is activated.
        var prefab = Make("MoreGame", null, false);
        prefab.AddComponent<MoreGame>().Moregames = new[]
        {
            Make("Game1", prefab.transform).AddComponent<MoreGameItem>(),
            Make("Game2", prefab.transform).AddComponent<MoreGameItem>()
        };
        Resources.Add("MoreGame", prefab);
        return prefab;
    }

    // Built inactive: enabling it starts the download.
    public static MoreGame2 MoreGame2Panel()
    {
        var gameObject = Make("MoreGame2", null, false);
        var panel = gameObject.AddComponent<MoreGame2>();
        panel.MoreGameItemsUi = new List<Image>();
        panel.MoregameInfor = new List<string>();
        for (int i = 0; i < 3; i++)
        {
            // Three images, Image0 to Image2, each clickable through its own Button.
            var image = Make("Image" + i, gameObject.transform);
            image.AddComponent<Button>();
            panel.MoreGameItemsUi.Add(image.AddComponent<Image>());
        }
        // The quit button is a child named Quit, which the caller finds by name.
        Make("Quit", gameObject.transform).AddComponent<Button>().onClick.AddListener(panel.OnButtonQuitClick);
        return panel;
    }
}
