using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MoreGameTests
{
    static readonly string Root = Path.Combine(AppContext.BaseDirectory, "www");
    const string Ad = "https://play.moregames.example/ad";

    /// <summary>
    /// xUnit builds a new instance for each fact, so this constructor clears the shared static
    /// state (opened URLs, saved prefs, the MoreGame singleton) that one test would otherwise leave
    /// behind for the next.
    /// </summary>
    public MoreGameTests()
    {
        Environment.SetEnvironmentVariable("WWW_ROOT", Root);
        Application.openedURLs.Clear();
        PlayerPrefs.DeleteAll();
        MoreGame.Instance = null;
    }

    /// <summary>
    /// Steps the host loop count times so queued work such as feed downloads can finish before the
    /// asserts.
    /// </summary>
    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Host.Frame();
    }

    [Fact]
    public void XmlFeedFillsTheItemsAndATapOpensItsLink()
    {
        Scenes.MoreGamePrefab();
        MoreGame.ShowMoreGame();
        Frames(3);
        Assert.True(MoreGame.Instance.IsDone);
        var items = MoreGame.Instance.Moregames;
        // The game name is held only in a private field, so reflection reads it.
        var gameName = typeof(MoreGameItem).GetField("_gameName", BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.Equal(new object[] { "Stack Tower", "Color Lines" }, items.Select(gameName.GetValue));
        // Item sizes come from the feed per entry: the first is 120 by 80 and the second 100 by
        // 100.
        Assert.Equal(new Vector2(120, 80), ((RectTransform)items[0].transform).sizeDelta);
        Assert.Equal(new Vector2(100, 100), ((RectTransform)items[1].transform).sizeDelta);
        Assert.All(items, item => Assert.Equal((Color.white, Vector3.one), (item.color, item.transform.localScale)));
        // Tapping item 1, Color Lines, must open only its own link.
        items[1].OnPointerClick(null);
        Assert.Equal(new[] { "https://play.moregames.example/color-lines" }, Application.openedURLs);

        // Hiding disables every item, and showing again must re-enable them with white colour.
        MoreGame.Instance.HideMoreGame();
        Assert.All(items, item => Assert.False(item.enabled));
        MoreGame.ShowMoreGame();
        Assert.All(items, item => Assert.Equal((true, Color.white), (item.enabled, item.color)));
    }

    [Fact]
    public void MissingXmlFeedHidesThePanel()
    {
        // Pointing the root at a folder that does not exist makes the feed fail to load.
        Environment.SetEnvironmentVariable("WWW_ROOT", Path.Combine(Root, "missing"));
        var prefab = Scenes.MoreGamePrefab();
        MoreGame.ShowMoreGame();
        Frames(2);
        Assert.False(prefab.activeSelf);
        Assert.False(MoreGame.Instance.IsDone);
    }

    [Fact]
    public void JsonFeedShowsThreeImagesAndATapOpensItsLink()
    {
        var panel = Scenes.MoreGame2Panel();
        panel.gameObject.SetActive(true);
        // Quitting before any frame has run, then reopening, must still end with the full feed
        // loaded.
        panel.OnButtonQuitClick();
        Frames(2);
        panel.gameObject.SetActive(true);
        Frames(2);
        // Ad + 3 joins the number onto the string, so this checks that the text saved under
        // "moregame" holds the third ad link.
        Assert.Contains(Ad + 3, PlayerPrefs.GetString("moregame"));
        Assert.Equal(new[] { Ad + 1, Ad + 2, Ad + 3 }, panel.MoregameInfor);
        // Sprite widths must follow feed order: 300, 280 and 260.
        Assert.Equal(new[] { 300f, 280f, 260f }, panel.MoreGameItemsUi.Select(image => image.sprite.rect.width));
        panel.MoreGameItemsUi[1].GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new[] { Ad + 2 }, Application.openedURLs);
        panel.OnButtonQuitClick();
        Assert.False(panel.gameObject.activeSelf);
    }

    [Fact]
    public void JsonFeedRetriesAfterAFailedDownloadAndOneTapOpensOneLink()
    {
        Environment.SetEnvironmentVariable("WWW_ROOT", Path.Combine(Root, "missing"));
        var panel = Scenes.MoreGame2Panel();
        panel.gameObject.SetActive(true);
        Frames(2);
        // A failed download leaves no links, so the retry below starts from nothing.
        Assert.Empty(panel.MoregameInfor);
        panel.OnButtonQuitClick();
        Environment.SetEnvironmentVariable("WWW_ROOT", Root);
        panel.gameObject.SetActive(true);
        Frames(2);
        // One tap must add exactly one URL, even though the panel was opened twice.
        panel.MoreGameItemsUi[0].GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new[] { Ad + 1 }, Application.openedURLs);
    }
}
